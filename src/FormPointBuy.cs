/*
 * Lets the user buy points with account funds: the quantity is held to whole thousands, priced
 * locally, and sent to the server's point_buy function with a hashed security password and the
 * captcha text. CalMoney is the shared step; it runs on load, on each change of the spin box and
 * again just before submitting, and it sets the money field that both the balance check and the
 * request use. After each submit attempt the captcha is reset, and on success the main form is
 * asked to refresh the user.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.BOI.Common;
using System.BOI.Forms;
using System.BOI.Program;
using System.Web.Security;

namespace RenreNor
{
    public class FormPointBuy : System.BOI.Forms.Form
    {
        /// <summary>
        /// Price of the current quantity, set only by CalMoney.
        /// </summary>
        decimal money;
        private System.ComponentModel.IContainer components;

        public FormPointBuy()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        #region 窗体事件
        void Form_Load(object sender, System.EventArgs e)
        {
            //一切准备妥当，可以更改界面语言了
            UserForm.ChangeUI(this);
            this.CalMoney();
        }

        /// <summary>
        /// Checks run in order (captcha, security password length, balance) and each failure shows
        /// a message and returns; the button is disabled throughout.
        /// </summary>
        private void btn_submit_Click(object sender, EventArgs e)
        {
            Control self = (Control)sender;
            try
            {
                self.Enabled = false;
                if (this.uC_ImgCode.Verify == false)
                {
                    CommonForm.ShowMessage("请输入验证码"); return;
                }
                int point = (int)nd_point.Value;
                String pass2 = this.txt_pass2.Text.Trim();
                if (pass2.Length < 2)
                {
                    CommonForm.ShowMessage("请输入正确的安全密码(注意：不是登录密码)");
                    return;
                }
                // Recomputes the price so the balance check and the request use the current
                // quantity.
                CalMoney();
                if (PD.User.Funds < money)
                {
                    CommonForm.ShowMessage("您账户余额不足"); return;
                }
                JSON json = new JSON();
                // The password is combined with the captcha text and hashed with MD5; ToLower
                // turns the uppercase hex from HashPasswordForStoringInConfigFile into lowercase.
                String param="point=" + point; param+="&pass2=" + FormsAuthentication.HashPasswordForStoringInConfigFile(pass2 + this.uC_ImgCode.Text, "md5").ToLower();
                param += "&money=" + money;
                param += "&code=" + this.uC_ImgCode.Text;
                if (UserForm.RequestFunc("point_buy",param,null, ref json) == false)
                {
                    CommonForm.ShowMessage(PD.AjaxFuncMsg);
                    return;
                }
                CommonForm.ShowMessage("积分购买成功");
                // Refreshes the main form's user data so the new balance is shown.
                PD.frmMain.CallFunction("RefreshUser", true);
            }
            catch (Exception ex)
            {
                CommonFunction.CatchLog(ex);
            }
            finally
            {
                self.Enabled = true;
                // A fresh captcha is created after every attempt, successful or not, so each
                // submit needs a new code.
                this.uC_ImgCode.Init();
            }
        }

        /// <summary>
        /// Rounds the quantity down to a multiple of 1000, e.g. 2500 becomes 2000, and prices it by
        /// the user's Attrib; writing nd_point.Value raises ValueChanged, which calls this method
        /// again with the rounded value.
        /// </summary>
        void CalMoney()
        {
            int p = (int)this.nd_point.Value;
            if (p % 1000 > 0)
            {
                p = (p / 1000) * 1000;
                nd_point.Value = p;
            }
            money = CommonApplication.Point2Money(p, PD.User.Attrib);
            this.lab_money.Text = "售价:" + money.ToString("f1") + "元";
            // The price turns green when funds cover it and red otherwise, showing the same
            // condition the submit check uses.
            if (PD.User.Funds >= money)
            {
                this.lab_money.ForeColor = Color.Green;
            }
            else
            {
                lab_money.ForeColor = Color.Red;
            }
        }

        #endregion

        private void nd_point_ValueChanged(object sender, EventArgs e)
        {
            CalMoney();
        }

        /// <summary>
        /// Both links open fixed web pages through the system's default handler.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://m.pointshop.example/html/list_1461.html");
        }

        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://m.pointshop.example/html/list_1436.html");
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// nd_point is limited to 1000 through 10,000,000 in steps of 1000, matching the rounding
        /// in CalMoney.
        /// </summary>
        private void InitializeComponent()
        {
            this.label12 = new System.BOI.Forms.Label();
            this.nd_point = new System.BOI.Forms.NumericUpDown();
            this.label7 = new System.BOI.Forms.Label();
            this.label6 = new System.BOI.Forms.Label();
            this.txt_pass2 = new System.BOI.Forms.TextBox();
            this.label4 = new System.BOI.Forms.Label();
            this.label3 = new System.BOI.Forms.Label();
            this.btn_submit = new System.BOI.Forms.Button();
            this.lab_money = new System.BOI.Forms.Label();
            this.uC_ImgCode = new System.BOI.Forms.UC_ImgCode();
            this.label1 = new System.BOI.Forms.Label();
            this.linkLabel1 = new System.BOI.Forms.LinkLabel();
            this.linkLabel2 = new System.BOI.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.nd_point)).BeginInit();
            this.SuspendLayout();
            // 
            // label12
            // 
            this.label12.BackColor = System.Drawing.Color.LawnGreen;
            this.label12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label12.ForeColor = System.Drawing.Color.Black;
            this.label12.Location = new System.Drawing.Point(241, 9);
            this.label12.Name = "label12";
            this.label12.Padding = new System.Windows.Forms.Padding(5);
            this.label12.Size = new System.Drawing.Size(253, 56);
            this.label12.TabIndex = 67;
            this.label12.Text = "积分最低购买数量：1000个\r\n\r\n批量购买积分，获得更多优惠，请联系客服";
            // 
            // nd_point
            // 
            this.nd_point.Increment = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nd_point.Location = new System.Drawing.Point(96, 17);
            this.nd_point.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.nd_point.Minimum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nd_point.Name = "nd_point";
            this.nd_point.Size = new System.Drawing.Size(75, 21);
            this.nd_point.TabIndex = 0;
            this.nd_point.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nd_point.ValueChanged += new System.EventHandler(this.nd_point_ValueChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(177, 20);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(17, 12);
            this.label7.TabIndex = 85;
            this.label7.Text = "个";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label6.Location = new System.Drawing.Point(19, 20);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(71, 12);
            this.label6.TabIndex = 84;
            this.label6.Text = "* 购买数量";
            // 
            // txt_pass2
            // 
            this.txt_pass2.Location = new System.Drawing.Point(96, 44);
            this.txt_pass2.Name = "txt_pass2";
            this.txt_pass2.PasswordChar = '*';
            this.txt_pass2.Size = new System.Drawing.Size(127, 21);
            this.txt_pass2.TabIndex = 10;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.Location = new System.Drawing.Point(19, 47);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(71, 12);
            this.label4.TabIndex = 82;
            this.label4.Text = "* 安全密码";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.Location = new System.Drawing.Point(22, 75);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(58, 12);
            this.label3.TabIndex = 80;
            this.label3.Text = "* 验证码";
            // 
            // btn_submit
            // 
            this.btn_submit.BackColor = System.Drawing.Color.RoyalBlue;
            this.btn_submit.ForeColor = System.Drawing.Color.White;
            this.btn_submit.Location = new System.Drawing.Point(107, 157);
            this.btn_submit.Name = "btn_submit";
            this.btn_submit.Size = new System.Drawing.Size(75, 23);
            this.btn_submit.TabIndex = 30;
            this.btn_submit.Text = "提  交";
            this.btn_submit.UseVisualStyleBackColor = false;
            this.btn_submit.Click += new System.EventHandler(this.btn_submit_Click);
            // 
            // lab_money
            // 
            this.lab_money.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lab_money.ForeColor = System.Drawing.Color.RoyalBlue;
            this.lab_money.Location = new System.Drawing.Point(3, 162);
            this.lab_money.Name = "lab_money";
            this.lab_money.Size = new System.Drawing.Size(98, 23);
            this.lab_money.TabIndex = 87;
            this.lab_money.Text = "售价:0.0元";
            this.lab_money.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // uC_ImgCode
            // 
            this.uC_ImgCode.Length = 5;
            this.uC_ImgCode.Location = new System.Drawing.Point(96, 71);
            this.uC_ImgCode.Name = "uC_ImgCode";
            this.uC_ImgCode.Size = new System.Drawing.Size(139, 80);
            this.uC_ImgCode.TabIndex = 20;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(256, 87);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 48);
            this.label1.TabIndex = 88;
            this.label1.Text = "积分价格：\r\n\r\n\r\n联系客服：";
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(327, 87);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(53, 12);
            this.linkLabel1.TabIndex = 89;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "点击此处";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // linkLabel2
            // 
            this.linkLabel2.AutoSize = true;
            this.linkLabel2.Location = new System.Drawing.Point(327, 123);
            this.linkLabel2.Name = "linkLabel2";
            this.linkLabel2.Size = new System.Drawing.Size(53, 12);
            this.linkLabel2.TabIndex = 90;
            this.linkLabel2.TabStop = true;
            this.linkLabel2.Text = "点击此处";
            this.linkLabel2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
            // 
            // FormPointBuy
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(512, 199);
            this.Controls.Add(this.linkLabel2);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lab_money);
            this.Controls.Add(this.nd_point);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.txt_pass2);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.uC_ImgCode);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btn_submit);
            this.Controls.Add(this.label12);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormPointBuy";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "购买积分";
            this.Load += new System.EventHandler(this.Form_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nd_point)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.BOI.Forms.Label label12;
        private System.BOI.Forms.NumericUpDown nd_point;
        private System.BOI.Forms.Label label7;
        private System.BOI.Forms.Label label6;
        private System.BOI.Forms.TextBox txt_pass2;
        private System.BOI.Forms.Label label4;
        private System.BOI.Forms.UC_ImgCode uC_ImgCode;
        private System.BOI.Forms.Label label3;
        private System.BOI.Forms.Button btn_submit;
        private System.BOI.Forms.Label lab_money;
        private System.BOI.Forms.Label label1;
        private System.BOI.Forms.LinkLabel linkLabel1;
        private System.BOI.Forms.LinkLabel linkLabel2;

    }
}
