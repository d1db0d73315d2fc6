/*
 * Runs the login window: it fills the fields from saved INI settings, can start a countdown that
 * submits by itself, and on submit sends a salted, randomised password hash to the server through
 * UserForm.RequestFuncPHP. A successful reply stores the session values in PD, saves the login
 * choices back to the INI file and asks the main form to go on. JsEvent passes commands from
 * another thread onto the main form's UI thread.
 */
using System;
using System.BOI.Forms;
using System.BOI.Common;
using System.BOI.Program;
using System.Drawing;
using System.Windows.Forms;

namespace RenreNor
{
	public class FormLoginNew : System.BOI.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.BOI.Forms.Label label1;
		private System.BOI.Forms.Label label2;
		private System.BOI.Forms.Button btn_submit;
		private System.BOI.Forms.LinkLabel lab_btn_register;
		private System.BOI.Forms.CheckBox chk_saveuser;
		private System.BOI.Forms.CheckBox chk_autologin;
		private System.Windows.Forms.Timer timer_auto;
		public System.BOI.Forms.TextBox txt_user;
		public System.BOI.Forms.TextBox txt_pass;
		private System.BOI.Forms.LinkLabel linkbtn_cancel;

		public FormLoginNew()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();

		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		System.BOI.Forms.Form frmparent = null;
		String loginParam = "";
		/// <summary>
		/// Seconds left in the auto-login countdown; the cancel link sets it back to 4.
		/// </summary>
		private int autoSec = 4;

		#region 窗体布局代码
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormLoginNew));
			this.label1 = new System.BOI.Forms.Label();
			this.txt_user = new System.BOI.Forms.TextBox();
			this.txt_pass = new System.BOI.Forms.TextBox();
			this.label2 = new System.BOI.Forms.Label();
			this.btn_submit = new System.BOI.Forms.Button();
			this.lab_btn_register = new System.BOI.Forms.LinkLabel();
			this.chk_saveuser = new System.BOI.Forms.CheckBox();
			this.chk_autologin = new System.BOI.Forms.CheckBox();
			this.timer_auto = new System.Windows.Forms.Timer(this.components);
			this.linkbtn_cancel = new System.BOI.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.isLineDistance = true;
			this.label1.LineDistance = -2;
			this.label1.Location = new System.Drawing.Point(37, 25);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(62, 24);
			this.label1.TabIndex = 0;
			this.label1.Text = "账  号";
			// 
			// txt_user
			// 
			this.txt_user.Location = new System.Drawing.Point(116, 22);
			this.txt_user.Name = "txt_user";
			this.txt_user.Size = new System.Drawing.Size(192, 25);
			this.txt_user.TabIndex = 1;
			this.txt_user.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_user_KeyDown);
			// 
			// txt_pass
			// 
			this.txt_pass.Location = new System.Drawing.Point(116, 67);
			this.txt_pass.Name = "txt_pass";
			this.txt_pass.PasswordChar = '.';
			this.txt_pass.Size = new System.Drawing.Size(192, 25);
			this.txt_pass.TabIndex = 3;
			this.txt_pass.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_pass_KeyDown);
			// 
			// label2
			// 
			this.label2.isLineDistance = true;
			this.label2.LineDistance = -2;
			this.label2.Location = new System.Drawing.Point(37, 70);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(62, 24);
			this.label2.TabIndex = 2;
			this.label2.Text = "密  码";
			// 
			// btn_submit
			// 
			this.btn_submit.BackColor = System.Drawing.Color.RoyalBlue;
			this.btn_submit.ForeColor = System.Drawing.Color.White;
			this.btn_submit.Location = new System.Drawing.Point(116, 153);
			this.btn_submit.Name = "btn_submit";
			this.btn_submit.Size = new System.Drawing.Size(125, 50);
			this.btn_submit.TabIndex = 12;
			this.btn_submit.Text = "登  录";
			this.btn_submit.UseVisualStyleBackColor = false;
			this.btn_submit.Click += new System.EventHandler(this.btn_submit_Click);
			// 
			// lab_btn_register
			// 
			this.lab_btn_register.AutoSize = true;
			this.lab_btn_register.Location = new System.Drawing.Point(113, 231);
			this.lab_btn_register.Name = "lab_btn_register";
			this.lab_btn_register.Size = new System.Drawing.Size(82, 15);
			this.lab_btn_register.TabIndex = 18;
			this.lab_btn_register.TabStop = true;
			this.lab_btn_register.Text = "新用户注册";
			this.lab_btn_register.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lab_btn_register_LinkClicked);
			// 
			// chk_saveuser
			// 
			this.chk_saveuser.AutoSize = true;
			this.chk_saveuser.Location = new System.Drawing.Point(116, 115);
			this.chk_saveuser.Name = "chk_saveuser";
			this.chk_saveuser.Size = new System.Drawing.Size(89, 19);
			this.chk_saveuser.TabIndex = 8;
			this.chk_saveuser.Text = "记住密码";
			this.chk_saveuser.UseVisualStyleBackColor = true;
			this.chk_saveuser.CheckedChanged += new System.EventHandler(this.chk_saveuser_CheckedChanged);
			// 
			// chk_autologin
			// 
			this.chk_autologin.AutoSize = true;
			this.chk_autologin.Location = new System.Drawing.Point(219, 115);
			this.chk_autologin.Name = "chk_autologin";
			this.chk_autologin.Size = new System.Drawing.Size(89, 19);
			this.chk_autologin.TabIndex = 9;
			this.chk_autologin.Text = "自动登录";
			this.chk_autologin.UseVisualStyleBackColor = true;
			this.chk_autologin.CheckedChanged += new System.EventHandler(this.chk_autologin_CheckedChanged);
			// 
			// timer_auto
			// 
			this.timer_auto.Interval = 1000;
			this.timer_auto.Tick += new System.EventHandler(this.timer_auto_Tick);
			// 
			// linkbtn_cancel
			// 
			this.linkbtn_cancel.AutoSize = true;
			this.linkbtn_cancel.Location = new System.Drawing.Point(247, 191);
			this.linkbtn_cancel.Name = "linkbtn_cancel";
			this.linkbtn_cancel.Size = new System.Drawing.Size(37, 15);
			this.linkbtn_cancel.TabIndex = 20;
			this.linkbtn_cancel.TabStop = true;
			this.linkbtn_cancel.Text = "取消";
			this.linkbtn_cancel.Visible = false;
			this.linkbtn_cancel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkbtn_cancel_LinkClicked);
			// 
			// FormLoginNew
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(350, 289);
			this.Controls.Add(this.linkbtn_cancel);
			this.Controls.Add(this.chk_autologin);
			this.Controls.Add(this.chk_saveuser);
			this.Controls.Add(this.lab_btn_register);
			this.Controls.Add(this.btn_submit);
			this.Controls.Add(this.txt_pass);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txt_user);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormLoginNew";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "用户登录";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormLogin_FormClosed);
			this.Load += new System.EventHandler(this.Form_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void Form_Load(object sender, EventArgs e)
		{
			if (this.Tag!=null)
			{
				loginParam = this.Tag.ToString();
			}
			UserForm.ChangeUI(this);
			PD.frmMain.CallFunction("disweb", null);
			PD.Username = INI.Load("Login", "Username", "");
			PD.Password = INI.Load("Login", "Password", "");
			PD.saveuser = INI.Load("Login", "saveuser", false);
			PD.autologin = INI.Load("Login", "autologin", false);
			txt_user.Text = PD.Username;
			if (PD.Password.Length > 0)
			{
				// The marker prefix tells btn_submit_Click that the rest is the saved hash, so it
				// sends that hash as it is instead of hashing it again.
				if (PD.saveuser) { txt_pass.Text = "=~!~=" + PD.Password; }
				else
				{
					txt_pass.Text = "";
				}
			}
			else
			{
				// Auto-login is turned off when no password was saved, because the form would have
				// nothing to submit.
				PD.autologin = false;
			}
			chk_saveuser.Checked = PD.saveuser;
			chk_autologin.Checked = PD.autologin;
			if (chk_autologin.Checked || PD.bAutoRun)
			{
				// The countdown starts only when the form's Tag said "autologin", even if the
				// option is saved as on.
				if (loginParam.Equals("autologin"))
				{
                    linkbtn_cancel.Visible = true;
                    this.timer_auto.Start();
					// Ticking once at once lowers 4 to 3 so the label shows at once; after three
					// more one-second ticks autoSec reaches 0 and the form submits.
					timer_auto_Tick(timer_auto, null);
				}
			}
		}

		private void txt_user_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				if (txt_user.Text.Trim().Length > 4)
				{
					txt_pass.Focus();

				}
			}
		}

		private void txt_pass_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				// More than 5 characters matches the six-character minimum that btn_submit_Click
				// checks.
				if (txt_pass.Text.Trim().Length > 5)
				{
					btn_submit.PerformClick();
				}
			}
		}

		private void btn_submit_Click(object sender, EventArgs e)
		{
			// Marks how far the login got; when an exception is caught, the value is put in
			// HelpLink for the log.
			string func = "0";
			try
			{
				((Control)sender).Enabled = false;
				btn_submit.Text = "登录中";
				string user = txt_user.Text.Trim();
				string pass = txt_pass.Text;
				// The early returns still run the finally block, which turns the button back on
				// and restores its label.
				if (user.Length < 3)
				{
					CommonForm.ShowMessage("请输入用户名");
					return;
				}
				if (pass.Length < 6)
				{
					CommonForm.ShowMessage("请输入密码");
					return;
				}
				//第一次进行加密
				func = "3";
				if (pass.StartsWith("=~!~="))
				{
					pass = pass.Substring(5);
				}
				else
				{
					// A typed password becomes the lowercase MD5 hex of itself plus a fixed
					// suffix. This is the same form that is saved when "remember" is ticked.
					pass = System.Web.Security.FormsAuthentication.
							HashPasswordForStoringInConfigFile(pass + "ASDHK3KTA", "md5").ToLower();
				}
				//生成源数据
				string auth = "", psw;
				int upd;
				byte[] rb = new byte[4];
				using (System.Security.Cryptography.RNGCryptoServiceProvider rng = new System.Security.Cryptography.RNGCryptoServiceProvider())
				{
					rng.GetBytes(rb);
				}
				// The modulo gives 0..89999999, so r always has eight digits; for example,
				// 4294967295 % 90000000 = 64967295, so r = 74967295.
				int r = 10000000 + (int)(BitConverter.ToUInt32(rb, 0) % 90000000u);
				auth = r.ToString();
				// The stored hash itself is not sent: it is hashed again with the random auth
				// value, and auth is sent beside it.
				psw = System.Web.Security.FormsAuthentication.
						HashPasswordForStoringInConfigFile(pass + auth, "md5").ToLower();
					// The ID stays -1 if the request fails or throws before the reply is read.
					PD.User.ID = -1;
					upd = PD.bUpdate ? 1 : 0;
				func = "5";
				JSON jr = new JSON();
				if (UserForm.RequestFuncPHP("login",
					"hyid=" + PD.HYID + "&user=" + user + "&pass=" + psw + "&auth=" + auth + "&update=" + upd + "&version=V" + Application.ProductVersion,
					null, ref jr))
				{
					//保存登录返回值到UserInfo里
						PD.StartLoginTime = CommonFunction.GetNow();
						PD.AjaxTimeSpan = CommonFunction.tInt32(jr.c_hs["G_AjaxTime"]);
						// The server's Ajax interval is never allowed below 800.
						if (PD.AjaxTimeSpan < 800) PD.AjaxTimeSpan = 800;
						PD.User.Logined = true;
						PD.User.ID = CommonFunction.tInt32(jr.c_hs["uid"]);
						PD.User.OnlineID = CommonFunction.tInt32(jr.c_hs["oid"]);
						PD.User.SID = CommonFunction.tString(jr.c_hs["sid"]);
						PD.User.Global.bCrypt = false;
					func = "7";
					//保存登录信息，方便下次自动填入
					PD.Username = user;
					INI.Save("Login", "Username", PD.Username, true);
					// The saved password is the hash, not the typed text; saving an empty one
					// turns off auto-login at the next load.
					PD.Password = chk_saveuser.Checked ? pass : "";
					INI.Save("Login", "Password", PD.Password, true);
					PD.saveuser = chk_saveuser.Checked;
					INI.Save("Login", "saveuser", PD.saveuser);
					PD.autologin = chk_autologin.Checked;
					INI.Save("Login", "autologin", PD.autologin);
					func = "9";
					PD.frmMain.CallFunction("logined", CommonFunction.tString(jr.c_hs["SVer"]));
					func = "11";
					PD.frmMain.CallFunction("ExecuteTag", "Main");
					func = "13";
					this.Close();
				}
				else
				{
					CommonForm.ShowMessage(PD.AjaxFuncMsg);
				}
			}
			catch (Exception s)
			{
				s.HelpLink = func;
				CommonFunction.CatchLog(s, true);
			}
			finally
			{
				((Control)sender).Enabled = true;
				btn_submit.Text = "登  录";
			}
		}

		private void lab_btn_register_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			PD.frmMain.CallFunction("ExecuteTag", "Register");
			this.Close();
		}

		/// <summary>
		/// Each tick lowers the countdown and shows it on the button; at zero it stops the timer
		/// and hides the cancel link before it submits.
		/// </summary>
		private void timer_auto_Tick(object sender, EventArgs e)
		{
			autoSec--;
			btn_submit.Text = autoSec + "秒后自动登录";
			if (autoSec <= 0)
			{
                linkbtn_cancel.Visible = false;
                this.timer_auto.Stop();
				btn_submit.PerformClick();
			}
		}

		/// <summary>
		/// Auto-login needs a saved password, so ticking it also ticks "remember"; the handler
		/// below unticks it again when "remember" is cleared.
		/// </summary>
		private void chk_autologin_CheckedChanged(object sender, EventArgs e)
		{
			if (chk_autologin.Checked)
			{
				chk_saveuser.Checked = true;
			}
		}

		private void chk_saveuser_CheckedChanged(object sender, EventArgs e)
		{
			if (!chk_saveuser.Checked)
			{
				chk_autologin.Checked = false;
			}
		}

		private void lab_btn_forget_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			PD.frmMain.CallFunction("ExecuteTag", "Web|forgetpass.php");
			this.Close();
		}

		/// <summary>
		/// Stops the countdown and puts the button and the counter back as they were before it
		/// started.
		/// </summary>
		private void linkbtn_cancel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			this.timer_auto.Stop();
			btn_submit.Text = "登  录";
			autoSec = 4;
			linkbtn_cancel.Visible = false;
		}

		private void FormLogin_FormClosed(object sender, FormClosedEventArgs e)
		{
			//登录页面被关闭，若当前用户没有登录，则停住
			if (!PD.User.Logined)
			{
				PD.frmMain.CallFunction("ShowStatus","请登录或注册新用户.");
			}
		}

		private void sl_first_OnClickLink(object sender, LinkLabelLinkClickedEventArgs e)
		{
			StrParam sp = new StrParam("|", false);
			sp.String = e.Link.Description;
			string func = sp.GetParam("func", "");
			switch (func)
			{
				case "HREF":
					System.Diagnostics.Process.Start(sp.GetParam("param", ""));
					break;
			}
		}


	}

    }

namespace RenreNor
{	/// <summary>
	/// 本类做程序与JavaScript的映射
	/// </summary>
	public class JsEvent
	{
		public delegate void MethodCallInvoker(string cmd, string value);
		/// <summary>
		/// When called from another thread, it re-invokes itself on the main form's UI thread;
		/// there, the value is split on '|' into the arguments for CallFunction.
		/// </summary>
		public void CallProgram(string cmd, string value)
		{
			if (PD.frmMain.InvokeRequired)
			{
				MethodCallInvoker invoker = new MethodCallInvoker(CallProgram);
				PD.frmMain.Invoke(invoker, cmd, value);
			}
			else
			{
				string[] values = value.Split('|');
				PD.frmMain.CallFunction(cmd, values);
			}
		}
	}

}
