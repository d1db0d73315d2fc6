/*
 * Dialog for the web request timeout and a factory reset. On load, nd_1 shows the current
 * Timeout_Web within its designer range of 3000 to 11000000 milliseconds. Submit stores the value,
 * sets the browser timeout to twice that, saves both under CommonSet and closes. Reset deletes
 * Application.ini and Setting_<Type>.xml from the startup folder when they exist.
 */
using System;
using System.ComponentModel;


using System.Drawing;
using System.IO;
using System.Web;
using System.Windows.Forms;
using System.BOI;
using Program = System.BOI.Program;
using System.BOI.Common;
using System.BOI.Forms;

namespace RenreNor
{
	public class FormSetting0 : System.BOI.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;
		
		private System.BOI.Forms.Button btn_submit;
		private System.BOI.Forms.Label label1;
		private System.BOI.Forms.NumericUpDown nd_1;
		private System.BOI.Forms.Label label2;
		private System.BOI.Forms.Label label3;
		private System.BOI.Forms.TextBox txt_system;
		private System.BOI.Forms.Label lab_system;
		private System.BOI.Forms.Button btn_reset;
		private System.BOI.Forms.Label label4;
		private System.BOI.Forms.Label label5;
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#region Windows 窗体设计器生成的代码
		void InitializeComponent()
		{
			this.btn_submit = new System.BOI.Forms.Button();
			this.label1 = new System.BOI.Forms.Label();
			this.nd_1 = new System.BOI.Forms.NumericUpDown();
			this.label2 = new System.BOI.Forms.Label();
			this.label3 = new System.BOI.Forms.Label();
			this.txt_system = new System.BOI.Forms.TextBox();
			this.lab_system = new System.BOI.Forms.Label();
			this.btn_reset = new System.BOI.Forms.Button();
			this.label4 = new System.BOI.Forms.Label();
			this.label5 = new System.BOI.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.nd_1)).BeginInit();
			this.SuspendLayout();
			// 
			// btn_submit
			// 
			this.btn_submit.BackColor = System.Drawing.Color.RoyalBlue;
			this.btn_submit.ForeColor = System.Drawing.Color.White;
			this.btn_submit.Location = new System.Drawing.Point(117, 161);
			this.btn_submit.Name = "btn_submit";
			this.btn_submit.Size = new System.Drawing.Size(75, 23);
			this.btn_submit.TabIndex = 1000;
			this.btn_submit.Text = "提  交";
			this.btn_submit.UseVisualStyleBackColor = false;
			this.btn_submit.Click += new System.EventHandler(this.btn_submit_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.isLineDistance = true;
			this.label1.LineDistance = -2;
			this.label1.Location = new System.Drawing.Point(23, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(101, 12);
			this.label1.TabIndex = 15;
			this.label1.Text = "网页请求最长时间";
			// 
			// nd_1
			// 
			this.nd_1.Location = new System.Drawing.Point(130, 17);
			this.nd_1.Maximum = new decimal(new int[] {
			11000000,
			0,
			0,
			0});
			this.nd_1.Minimum = new decimal(new int[] {
			3000,
			0,
			0,
			0});
			this.nd_1.Name = "nd_1";
			this.nd_1.Size = new System.Drawing.Size(62, 21);
			this.nd_1.TabIndex = 0;
			this.nd_1.Value = new decimal(new int[] {
			5000,
			0,
			0,
			0});
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.isLineDistance = true;
			this.label2.LineDistance = -2;
			this.label2.Location = new System.Drawing.Point(198, 20);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(29, 12);
			this.label2.TabIndex = 17;
			this.label2.Text = "毫秒";
			// 
			// label3
			// 
			this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.label3.ForeColor = System.Drawing.Color.RoyalBlue;
			this.label3.isLineDistance = true;
			this.label3.LineDistance = 3;
			this.label3.Location = new System.Drawing.Point(34, 41);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(272, 31);
			this.label3.TabIndex = 18;
			this.label3.Text = "如果您的网速很慢，请设置到30000毫秒以上，网速快请设置短一些，以求更快的响应。";
			// 
			// txt_system
			// 
			this.txt_system.Location = new System.Drawing.Point(93, 194);
			this.txt_system.Name = "txt_system";
			this.txt_system.Size = new System.Drawing.Size(212, 21);
			this.txt_system.TabIndex = 1001;
			this.txt_system.Visible = false;
			// 
			// lab_system
			// 
			this.lab_system.AutoSize = true;
			this.lab_system.isLineDistance = true;
			this.lab_system.LineDistance = -2;
			this.lab_system.Location = new System.Drawing.Point(10, 197);
			this.lab_system.Name = "lab_system";
			this.lab_system.Size = new System.Drawing.Size(77, 12);
			this.lab_system.TabIndex = 34;
			this.lab_system.Text = "核心系统设置";
			this.lab_system.Visible = false;
			// 
			// btn_reset
			// 
			this.btn_reset.BackColor = System.Drawing.Color.RoyalBlue;
			this.btn_reset.ForeColor = System.Drawing.Color.White;
			this.btn_reset.Location = new System.Drawing.Point(130, 89);
			this.btn_reset.Name = "btn_reset";
			this.btn_reset.Size = new System.Drawing.Size(62, 23);
			this.btn_reset.TabIndex = 1002;
			this.btn_reset.Text = "恢复";
			this.btn_reset.UseVisualStyleBackColor = false;
			this.btn_reset.Click += new System.EventHandler(this.btn_reset_Click);
			// 
			// label4
			// 
			this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.label4.ForeColor = System.Drawing.Color.RoyalBlue;
			this.label4.isLineDistance = true;
			this.label4.LineDistance = 3;
			this.label4.Location = new System.Drawing.Point(33, 115);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(272, 43);
			this.label4.TabIndex = 1004;
			this.label4.Text = "软件升级后，如果出现显示不正常请情况。\r\n请恢复出厂设置。";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.isLineDistance = true;
			this.label5.LineDistance = -2;
			this.label5.Location = new System.Drawing.Point(47, 94);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(77, 12);
			this.label5.TabIndex = 1003;
			this.label5.Text = "恢复出厂设置";
			// 
			// FormSetting0
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(328, 230);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.btn_reset);
			this.Controls.Add(this.lab_system);
			this.Controls.Add(this.txt_system);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.nd_1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btn_submit);
			this.Name = "FormSetting0";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "系统设置";
			this.Load += new System.EventHandler(this.Form_Load);
			((System.ComponentModel.ISupportInitialize)(this.nd_1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
				
		
		public FormSetting0()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}
		
		#region Form事件
		void Form_Load(object sender, System.EventArgs e)
		{
			Program.UserForm.ChangeUI(this);

			// CommonForm.SetNumericUpDown shows the current Timeout_Web in nd_1.
			CommonForm.SetNumericUpDown(nd_1, Program.PD.Timeout_Web);
		}
		
		#endregion
		#region Button事件
		void btn_submit_Click(object sender, System.EventArgs e)
		{
			try {
				((Control)sender).Enabled = false;
				Program.PD.Timeout_Web = (int)nd_1.Value;
                // The browser timeout is always derived as double the web timeout, so 5000 gives
                // 10000.
                Program.PD.Timeout_WebBrowser = Program.PD.Timeout_Web * 2;
				INI.Save("CommonSet", "Timeout_Web", Program.PD.Timeout_Web);
                INI.Save("CommonSet", "Timeout_WebBrowser", Program.PD.Timeout_WebBrowser);
				// The form closes only after both values are saved; if either save throws, the
				// error is logged and the form stays open.
				this.Close();
			} catch (Exception ex) {
				CommonFunction.CatchLog(ex);
			} finally {
				((Control)sender).Enabled = true;
			}
		}
		/// <summary>
		/// Only the files on disk are removed: the settings already loaded in Program.PD stay as
		/// they are, and the form stays open.
		/// </summary>
		void btn_reset_Click(object sender, System.EventArgs e)
		{
            try
            {
                ((Control)sender).Enabled = false;
                //删 除Application.ini
                if (File.Exists(Application.StartupPath + @"\Application.ini"))
                {
                    File.Delete(Application.StartupPath + @"\Application.ini");
                }

                //删除设置文件
                if (File.Exists(Application.StartupPath + @"\Setting_" + Program.PD.Type + ".xml"))
                {
                    File.Delete(Application.StartupPath + @"\Setting_" + Program.PD.Type + ".xml");
                }
            }
            catch (Exception ex)
            {
                CommonFunction.CatchLog(ex);
            }
            finally
            {
                ((Control)sender).Enabled = true;
            }
		}
		#endregion
	}
}
