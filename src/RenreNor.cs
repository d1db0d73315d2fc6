/*
 * A Windows Forms dialog for applying for or renewing a paid membership level. On load it selects
 * the user's current level in the combo box and then pulls user and extended user data from the
 * server to show the level and its expiry. Choosing a level rewrites the five duration captions
 * with that level's prices. Submitting checks the image code and chosen duration, asks for
 * confirmation when the level changes, reads the amount from the caption and the month count from
 * the control name, then sends the request and refreshes. A timer makes one link blink.
 */
using System;
using System.BOI.Common;
using System.BOI.Forms;
using System.BOI.Program;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Resources;
using System.Threading;
using System.Web.Security;
using System.Windows.Forms;
using Button = System.BOI.Forms.Button;
using ComboBox = System.BOI.Forms.ComboBox;
using Form = System.BOI.Forms.Form;
using Label = System.BOI.Forms.Label;
using LinkLabel = System.BOI.Forms.LinkLabel;
using PictureBox = System.BOI.Forms.PictureBox;
using RadioButton = System.BOI.Forms.RadioButton;
using TextBox = System.BOI.Forms.TextBox;

namespace RenreNor
{
	/// <summary>
	/// Plain data holder; its constructor creates both lists, so Keys and Scfs are never null on a
	/// new instance.
	/// </summary>
	public class pkeyword
	{
		public int Total;

		public int useTitle;

		public List<string[]> Keys;

		public List<string> Scfs;

		public pkeyword()
		{
			Keys = new List<string[]>();
			Scfs = new List<string>();
		}
	}

	public class FormUserVIP : Form
	{
		private IContainer components = null;

		private ComboBox cmb_vip;

		private Label label12;

		private UC_ImgCode uC_ImgCode;

		private Label label3;

		private Label label1;

		private Button btn_submit;

		private TextBox txt_pass2;

		private Label label5;

		private Label label6;

		private RadioButton rb_m12;

		private RadioButton rb_m6;

		private Label label7;

		private RadioButton rb_m3;

		private RadioButton rb_m1;

		private RadioButton rb_m24;

		private Label lab_vip;

		private System.Windows.Forms.Timer timer_cclor;

		private PictureBox pictureBox21;

		private LinkLabel linkbtn_active;

		private LinkLabel linkbtn_more;

		/// <summary>
		/// Index into the two-colour array used by timer_cclor_Tick; it cycles 0, 1, 0, …
		/// </summary>
		private int iColor;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new Container();
			cmb_vip = new ComboBox();
			label12 = new Label();
			label3 = new Label();
			label1 = new Label();
			btn_submit = new Button();
			txt_pass2 = new TextBox();
			label5 = new Label();
			label6 = new Label();
			rb_m1 = new RadioButton();
			rb_m3 = new RadioButton();
			label7 = new Label();
			rb_m6 = new RadioButton();
			rb_m12 = new RadioButton();
			rb_m24 = new RadioButton();
			lab_vip = new Label();
			timer_cclor = new System.Windows.Forms.Timer(components);
			linkbtn_active = new LinkLabel();
			linkbtn_more = new LinkLabel();
			pictureBox21 = new PictureBox();
			uC_ImgCode = new UC_ImgCode();
			((ISupportInitialize)pictureBox21).BeginInit();
			SuspendLayout();
			cmb_vip.DropDownStyle = ComboBoxStyle.DropDownList;
			cmb_vip.FormattingEnabled = true;
			cmb_vip.Items.AddRange(new object[3] { "个人基本版", "个人标准版", "个人高级版" });
			cmb_vip.Location = new Point(94, 47);
			cmb_vip.Name = "cmb_vip";
			cmb_vip.Size = new Size(121, 20);
			cmb_vip.TabIndex = 0;
			cmb_vip.SelectedIndexChanged += cmb_vip_SelectedIndexChanged;
			label12.BackColor = Color.LawnGreen;
			label12.BorderStyle = BorderStyle.FixedSingle;
			label12.ForeColor = Color.Black;
			label12.Location = new Point(238, 47);
			label12.Name = "label12";
			label12.Padding = new Padding(5);
			label12.Size = new Size(216, 209);
			label12.TabIndex = 64;
			label12.Text = "VIP会员申请办法：\r\n\r\n1、VIP会员按月收费。\r\n\r\n2、VIP会员一经申请，不退费。\r\n\r\n3、由于机房、服务器、黑客等原因，导致服务短时间中断，需达成谅解。\r\n\r\n4、因不可抗力因素，导致服务不能延续，平台不承担退款责任。\r\n\r\n基础资费：\r\n个人基本版   5元/月\r\n个人标准版  10元/月\r\n个人高级版  20元/月";
			label3.AutoSize = true;
			label3.Font = new Font("宋体", 9f, FontStyle.Bold, GraphicsUnit.Point, 134);
			label3.Location = new Point(29, 196);
			label3.Name = "label3";
			label3.Size = new Size(58, 12);
			label3.TabIndex = 62;
			label3.Text = "* 验证码";
			label1.AutoSize = true;
			label1.Font = new Font("宋体", 9f, FontStyle.Bold, GraphicsUnit.Point, 134);
			label1.Location = new Point(17, 50);
			label1.Name = "label1";
			label1.Size = new Size(71, 12);
			label1.TabIndex = 58;
			label1.Text = "* 申请等级";
			btn_submit.BackColor = Color.RoyalBlue;
			btn_submit.ForeColor = SystemColors.ActiveCaptionText;
			btn_submit.Location = new Point(93, 278);
			btn_submit.Name = "btn_submit";
			btn_submit.Size = new Size(75, 23);
			btn_submit.TabIndex = 300;
			btn_submit.Text = "提  交";
			btn_submit.UseVisualStyleBackColor = false;
			btn_submit.Click += btn_submit_Click;
			txt_pass2.Location = new Point(93, 165);
			txt_pass2.Name = "txt_pass2";
			txt_pass2.PasswordChar = '*';
			txt_pass2.Size = new Size(127, 21);
			txt_pass2.TabIndex = 200;
			label5.AutoSize = true;
			label5.Font = new Font("宋体", 9f, FontStyle.Bold, GraphicsUnit.Point, 134);
			label5.Location = new Point(16, 168);
			label5.Name = "label5";
			label5.Size = new Size(71, 12);
			label5.TabIndex = 65;
			label5.Text = "* 安全密码";
			label6.AutoSize = true;
			label6.ForeColor = Color.Red;
			label6.Location = new Point(238, 260);
			label6.Name = "label6";
			label6.Size = new Size(185, 12);
			label6.TabIndex = 68;
			label6.Text = "注意：申请成功后，不接受退款。";
			rb_m1.AutoSize = true;
			rb_m1.Location = new Point(92, 76);
			rb_m1.Name = "rb_m1";
			rb_m1.Size = new Size(77, 16);
			rb_m1.TabIndex = 10;
			rb_m1.TabStop = true;
			rb_m1.Text = "1个月 5元";
			rb_m1.UseVisualStyleBackColor = true;
			rb_m3.AutoSize = true;
			rb_m3.Location = new Point(92, 92);
			rb_m3.Name = "rb_m3";
			rb_m3.Size = new Size(83, 16);
			rb_m3.TabIndex = 20;
			rb_m3.TabStop = true;
			rb_m3.Text = "3个月 12元";
			rb_m3.UseVisualStyleBackColor = true;
			label7.AutoSize = true;
			label7.Font = new Font("宋体", 9f, FontStyle.Bold, GraphicsUnit.Point, 134);
			label7.Location = new Point(17, 78);
			label7.Name = "label7";
			label7.Size = new Size(71, 12);
			label7.TabIndex = 71;
			label7.Text = "* 申请期限";
			rb_m6.AutoSize = true;
			rb_m6.Location = new Point(92, 108);
			rb_m6.Name = "rb_m6";
			rb_m6.Size = new Size(83, 16);
			rb_m6.TabIndex = 30;
			rb_m6.TabStop = true;
			rb_m6.Text = "6个月 20元";
			rb_m6.UseVisualStyleBackColor = true;
			rb_m12.AutoSize = true;
			rb_m12.Location = new Point(92, 125);
			rb_m12.Name = "rb_m12";
			rb_m12.Size = new Size(71, 16);
			rb_m12.TabIndex = 40;
			rb_m12.TabStop = true;
			rb_m12.Text = "1年 20元";
			rb_m12.UseVisualStyleBackColor = true;
			rb_m24.AutoSize = true;
			rb_m24.Location = new Point(92, 142);
			rb_m24.Name = "rb_m24";
			rb_m24.Size = new Size(71, 16);
			rb_m24.TabIndex = 50;
			rb_m24.TabStop = true;
			rb_m24.Text = "2年 20元";
			rb_m24.UseVisualStyleBackColor = true;
			lab_vip.AutoSize = true;
			lab_vip.Font = new Font("宋体", 12f, FontStyle.Bold, GraphicsUnit.Point, 134);
			lab_vip.ForeColor = Color.RoyalBlue;
			lab_vip.Location = new Point(15, 13);
			lab_vip.Name = "lab_vip";
			lab_vip.Size = new Size(196, 16);
			lab_vip.TabIndex = 75;
			lab_vip.Text = "当前会员级别: 免费会员";
			timer_cclor.Enabled = true;
			timer_cclor.Interval = 300;
			timer_cclor.Tick += timer_cclor_Tick;
			linkbtn_active.AutoSize = true;
			linkbtn_active.Font = new Font("微软雅黑", 12f, FontStyle.Bold);
			linkbtn_active.LinkColor = Color.ForestGreen;
			linkbtn_active.Location = new Point(231, 279);
			linkbtn_active.Name = "linkbtn_active";
			linkbtn_active.Size = new Size(223, 22);
			linkbtn_active.TabIndex = 304;
			linkbtn_active.TabStop = true;
			linkbtn_active.Text = "参加活动,免费申请高级会员！";
			linkbtn_active.Click += btn_Click;
			linkbtn_more.AutoSize = true;
			linkbtn_more.Font = new Font("宋体", 12f, FontStyle.Bold);
			linkbtn_more.LinkBehavior = LinkBehavior.HoverUnderline;
			linkbtn_more.Location = new Point(474, 14);
			linkbtn_more.Name = "linkbtn_more";
			linkbtn_more.Size = new Size(178, 48);
			linkbtn_more.TabIndex = 305;
			linkbtn_more.TabStop = true;
			linkbtn_more.Text = "电商、企业、商家用户\r\n请点击这里\r\n获得更高级别权限";
			linkbtn_more.LinkClicked += new LinkLabelLinkClickedEventHandler(linkbtn_more_LinkClicked);
			pictureBox21.Cursor = Cursors.Hand;
			pictureBox21.ImageLocation = "http://m.vendor-portal.example/vip.gif";
			pictureBox21.Location = new Point(477, 72);
			pictureBox21.Name = "pictureBox21";
			pictureBox21.Size = new Size(211, 60);
			pictureBox21.SizeMode = PictureBoxSizeMode.AutoSize;
			pictureBox21.TabIndex = 302;
			pictureBox21.TabStop = false;
			pictureBox21.Click += vipmore_Click;
			uC_ImgCode.Length = 5;
			uC_ImgCode.Location = new Point(93, 192);
			uC_ImgCode.Name = "uC_ImgCode";
			uC_ImgCode.Size = new Size(139, 80);
			uC_ImgCode.TabIndex = 210;
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.None;
			BackColor = Color.WhiteSmoke;
			base.ClientSize = new Size(738, 323);
			base.Controls.Add(linkbtn_more);
			base.Controls.Add(linkbtn_active);
			base.Controls.Add(pictureBox21);
			base.Controls.Add(lab_vip);
			base.Controls.Add(rb_m24);
			base.Controls.Add(rb_m12);
			base.Controls.Add(label1);
			base.Controls.Add(rb_m6);
			base.Controls.Add(uC_ImgCode);
			base.Controls.Add(label7);
			base.Controls.Add(label3);
			base.Controls.Add(rb_m3);
			base.Controls.Add(label5);
			base.Controls.Add(rb_m1);
			base.Controls.Add(btn_submit);
			base.Controls.Add(label6);
			base.Controls.Add(txt_pass2);
			base.Controls.Add(cmb_vip);
			base.Controls.Add(label12);
			base.FormBorderStyle = FormBorderStyle.FixedSingle;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "FormUserVIP";
			base.StartPosition = FormStartPosition.CenterScreen;
			Text = "VIP会员申请及续费";
			base.Load += Form_Load;
			((ISupportInitialize)pictureBox21).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

		public FormUserVIP()
		{
			InitializeComponent();
		}

		private void Form_Load(object sender, EventArgs e)
		{
			UserForm.ChangeUI(this);
			// Levels run from 1 to the item count and map to combo index level-1, so level 2
			// selects index 1. A level of 0 or one out of range falls back to index 0. Setting
			// SelectedIndex fires cmb_vip_SelectedIndexChanged, which rewrites the captions before
			// RefreshPower runs.
			if (PD.User.Attrib.userpower > 0 && PD.User.Attrib.userpower <= cmb_vip.Items.Count)
			{
				cmb_vip.SelectedIndex = PD.User.Attrib.userpower - 1;
			}
			else
			{
				cmb_vip.SelectedIndex = 0;
			}
			RefreshPower();
		}

		/// <summary>
		/// Makes two requests in sequence and reuses one JSON object. Extended info is fetched only
		/// after the basic user data has been stored. Any failure shows a message and returns
		/// early, leaving lab_vip unchanged.
		/// </summary>
		private void RefreshPower()
		{
			JSON jSON = new JSON();
			if (!UserForm.RequestFunc("getuserinfo", "", null, ref jSON))
			{
				CommonForm.ShowMessage(PD.AjaxFuncMsg);
				return;
			}
			if (!jSON.c_hs.ContainsKey("User"))
			{
				CommonForm.ShowMessage("用户扩展信息同步失败");
				return;
			}
			PD.User.SetUser(jSON.c_hs["User"]);
			if (!UserForm.RequestFunc("getuserinfoext", "", null, ref jSON))
			{
				CommonForm.ShowMessage(PD.AjaxFuncMsg);
				return;
			}
			if (!jSON.c_hs.ContainsKey("User"))
			{
				CommonForm.ShowMessage("用户扩展信息同步失败");
				return;
			}
			PD.User.SetUserInfoExt(jSON.c_hs["User"]);
			lab_vip.Text = "当前会员级别: " + PD.User.Attrib.UserPowerTip(PD.User.Attrib.userpower) + "会员";
			// An expiry date is appended only for paid levels (above 0).
			if (PD.User.Attrib.userpower > 0)
			{
				Label label = lab_vip;
				label.Text = label.Text + " 到期日: " + PD.User.VIPExpDate.ToString("yyyy年M月d日");
			}
		}

		private void btn_Click(object sender, EventArgs e)
		{
			try
			{
				((Control)sender).Enabled = false;
				// The clicked control's Name is sent as the btn parameter, so the server receives
				// the link's own name.
				string name = ((Control)sender).Name;
				JSON jSON = new JSON();
				string requestParams = "btn=" + name;
				if (!UserForm.RequestFunc("active", requestParams, null, ref jSON))
				{
					CommonForm.ShowMessage(PD.AjaxFuncMsg);
				}
				else
				{
					CommonForm.ShowMessage("恭喜！兑换成功");
					RefreshPower();
					PD.frmMain.CallFunction("RefreshUser", true);
				}
			}
			catch (Exception ex)
			{
				CommonFunction.CatchLog(ex, true);
			}
			finally
			{
				((Control)sender).Enabled = true;
			}
		}

		private void cmb_vip_SelectedIndexChanged(object sender, EventArgs e)
		{
			int num = 0;
			int num2 = 0;
			int num3 = 0;
			int num4 = 0;
			int num5 = 0;
			// Each case holds the prices for 1, 3, 6, 12 and 24 months. With no selection (index
			// -1) every value stays 0, so the check below leaves the captions alone.
			switch (cmb_vip.SelectedIndex)
			{
			case 0:
				num = 5;
				num2 = 12;
				num3 = 22;
				num4 = 40;
				num5 = 78;
				break;
			case 1:
				num = 10;
				num2 = 24;
				num3 = 44;
				num4 = 80;
				num5 = 150;
				break;
			case 2:
				num = 20;
				num2 = 48;
				num3 = 88;
				num4 = 160;
				num5 = 300;
				break;
			}
			if (num != 0)
			{
				rb_m1.Text = num + "元 1个月";
				rb_m3.Text = num2 + "元 3个月";
				rb_m6.Text = num3 + "元 6个月";
				rb_m12.Text = num4 + "元 1年";
				rb_m24.Text = num5 + "元 2年";
			}
		}

		private void btn_submit_Click(object sender, EventArgs e)
		{
			try
			{
				((Control)sender).Enabled = false;
				if (!uC_ImgCode.Verify)
				{
					CommonForm.ShowMessage("请输入验证码");
					return;
				}
				RadioButton radioButton = null;
				if (rb_m1.Checked)
				{
					radioButton = rb_m1;
				}
				if (rb_m3.Checked)
				{
					radioButton = rb_m3;
				}
				if (rb_m6.Checked)
				{
					radioButton = rb_m6;
				}
				if (rb_m12.Checked)
				{
					radioButton = rb_m12;
				}
				if (rb_m24.Checked)
				{
					radioButton = rb_m24;
				}
				if (radioButton == null)
				{
					CommonForm.ShowMessage("请选择申请期限");
					return;
				}
				// Converts the combo index to the same 1-based scale as userpower.
				int num = cmb_vip.SelectedIndex + 1;
				if (PD.User.Attrib.userpower > num)
				{
					DialogResult dialogResult = CommonForm.ShowMessage("您已经是更高级别会员，继续将会降低用户级别，是否继续？", MessageBoxButtons.YesNo);
					if (dialogResult == DialogResult.No)
					{
						return;
					}
				}
				// Both prompts can appear in turn. For example, with userpower 3 and index 0
				// chosen (num 1), the user first sees the downgrade prompt and then the overwrite
				// prompt, and must answer Yes to both.
				if (PD.User.Attrib.userpower > 0 && PD.User.Attrib.userpower != num)
				{
					DialogResult dialogResult = CommonForm.ShowMessage("您续费后，此前的VIP期限将作废，是否继续？", MessageBoxButtons.YesNo);
					if (dialogResult == DialogResult.No)
					{
						return;
					}
				}
				// The amount is the caption text before "元", so "24元 3个月" gives 24. This relies on
				// the captions written by cmb_vip_SelectedIndexChanged, which put the amount
				// first.
				int num2 = CommonFunction.tInt32(radioButton.Text.Substring(0, radioButton.Text.IndexOf("元")));
				// The month count comes from the name suffix, so rb_m12 gives 12.
				int num3 = CommonFunction.tInt32(radioButton.Name.Substring("rb_m".Length));
				if (num2 == 0)
				{
					CommonForm.ShowMessage("金额错误，请联系管理员");
					return;
				}
				if (num3 == 0)
				{
					CommonForm.ShowMessage("期限错误，请联系管理员");
					return;
				}
				string text = txt_pass2.Text.Trim();
				if (text.Length < 2)
				{
					CommonForm.ShowMessage("请输入正确的安全密码(注意：不是登录密码)");
					return;
				}
				JSON jSON = new JSON();
				string requestParams = "vip=" + num;
				requestParams = requestParams + "&expmonth=" + num3;
				requestParams = requestParams + "&money=" + num2;
				// The security password is joined with the image-code text and hashed to lowercase
				// hex MD5. The code itself is also sent separately.
				requestParams = requestParams + "&pass2=" + FormsAuthentication.HashPasswordForStoringInConfigFile(text + uC_ImgCode.Text, "md5").ToLower();
				requestParams = requestParams + "&code=" + uC_ImgCode.Text;
				if (!UserForm.RequestFunc("user_vip", requestParams, null, ref jSON))
				{
					CommonForm.ShowMessage(PD.AjaxFuncMsg);
					return;
				}
				CommonForm.ShowMessage("恭喜！申请成功");
				RefreshPower();
				PD.frmMain.CallFunction("RefreshUser", false);
			}
			catch (Exception ex)
			{
				CommonFunction.CatchLog(ex, true);
			}
			finally
			{
				// The image code is re-initialised on every exit path, whether that is success, an
				// early validation return or an exception.
				uC_ImgCode.Init();
				((Control)sender).Enabled = true;
			}
		}

		private void vipmore_Click(object sender, EventArgs e)
		{
		}

		private void timer_cclor_Tick(object sender, EventArgs e)
		{
			Color[] array = new Color[2] { Color.DarkGray, Color.Black };
			// With the 300 ms interval, the colour alternates between dark gray and black on each
			// tick.
			if (iColor >= array.Length)
			{
				iColor = 0;
			}
			linkbtn_more.ForeColor = array[iColor];
			linkbtn_more.VisitedLinkColor = array[iColor];
			iColor++;
		}

		private void linkbtn_more_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Opens the address with the system's default handler.
			Process.Start("http://m.vendor-portal.example/html/list_1460.html");
		}
	}
}
