namespace RenreNor
{
    partial class FormPointMove
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.label12 = new System.BOI.Forms.Label();
            this.label3 = new System.BOI.Forms.Label();
            this.txt_clientcode = new System.BOI.Forms.TextBox();
            this.label1 = new System.BOI.Forms.Label();
            this.btn_submit = new System.BOI.Forms.Button();
            this.label7 = new System.BOI.Forms.Label();
            this.label6 = new System.BOI.Forms.Label();
            this.txt_pass2 = new System.BOI.Forms.TextBox();
            this.label4 = new System.BOI.Forms.Label();
            this.lab_money = new System.BOI.Forms.Label();
            this.nd_point = new System.BOI.Forms.NumericUpDown();
            this.chk_less = new System.BOI.Forms.CheckBox();
            this.uC_ImgCode = new System.BOI.Forms.UC_ImgCode();
            ((System.ComponentModel.ISupportInitialize)(this.nd_point)).BeginInit();
            this.SuspendLayout();
            // 
            // label12
            // 
            this.label12.BackColor = System.Drawing.Color.LawnGreen;
            this.label12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label12.ForeColor = System.Drawing.Color.Black;
            this.label12.isLineDistance = true;
            this.label12.LineDistance = 3;
            this.label12.Location = new System.Drawing.Point(235, 15);
            this.label12.Name = "label12";
            this.label12.Padding = new System.Windows.Forms.Padding(5);
            this.label12.Size = new System.Drawing.Size(272, 173);
            this.label12.TabIndex = 59;
            this.label12.Text = "转移积分：\r\n请正确输入账号代码。\r\n客户登录软件后，在软件页面可以找到账号代码\r\n账号代码与推荐代码相同。\r\n最少转移10个积分\r\n转移积分将多扣除80%的积分，不足按1个积分计算。\r\n您也可以卖出积分，1000积分1元人民币。\r\n转移积分后，需要保证账户内至少有5000积分。";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.isLineDistance = true;
            this.label3.LineDistance = -2;
            this.label3.Location = new System.Drawing.Point(16, 97);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(58, 12);
            this.label3.TabIndex = 57;
            this.label3.Text = "* 验证码";
            // 
            // txt_clientcode
            // 
            this.txt_clientcode.Location = new System.Drawing.Point(90, 12);
            this.txt_clientcode.Name = "txt_clientcode";
            this.txt_clientcode.Size = new System.Drawing.Size(127, 21);
            this.txt_clientcode.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.isLineDistance = true;
            this.label1.LineDistance = -2;
            this.label1.Location = new System.Drawing.Point(13, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 12);
            this.label1.TabIndex = 53;
            this.label1.Text = "* 账号代码";
            // 
            // btn_submit
            // 
            this.btn_submit.BackColor = System.Drawing.Color.RoyalBlue;
            this.btn_submit.ForeColor = System.Drawing.Color.White;
            this.btn_submit.Location = new System.Drawing.Point(103, 179);
            this.btn_submit.Name = "btn_submit";
            this.btn_submit.Size = new System.Drawing.Size(75, 23);
            this.btn_submit.TabIndex = 40;
            this.btn_submit.Text = "提  交";
            this.btn_submit.UseVisualStyleBackColor = false;
            this.btn_submit.Click += new System.EventHandler(this.btn_submit_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.isLineDistance = true;
            this.label7.LineDistance = -2;
            this.label7.Location = new System.Drawing.Point(171, 42);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(17, 12);
            this.label7.TabIndex = 75;
            this.label7.Text = "个";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label6.isLineDistance = true;
            this.label6.LineDistance = -2;
            this.label6.Location = new System.Drawing.Point(13, 42);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(71, 12);
            this.label6.TabIndex = 73;
            this.label6.Text = "* 转移数量";
            // 
            // txt_pass2
            // 
            this.txt_pass2.Location = new System.Drawing.Point(90, 66);
            this.txt_pass2.Name = "txt_pass2";
            this.txt_pass2.PasswordChar = '*';
            this.txt_pass2.Size = new System.Drawing.Size(127, 21);
            this.txt_pass2.TabIndex = 20;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.isLineDistance = true;
            this.label4.LineDistance = -2;
            this.label4.Location = new System.Drawing.Point(13, 69);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(71, 12);
            this.label4.TabIndex = 71;
            this.label4.Text = "* 安全密码";
            // 
            // lab_money
            // 
            this.lab_money.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lab_money.ForeColor = System.Drawing.Color.RoyalBlue;
            this.lab_money.isLineDistance = true;
            this.lab_money.LineDistance = -2;
            this.lab_money.Location = new System.Drawing.Point(-1, 184);
            this.lab_money.Name = "lab_money";
            this.lab_money.Size = new System.Drawing.Size(98, 23);
            this.lab_money.TabIndex = 88;
            this.lab_money.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // nd_point
            // 
            this.nd_point.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nd_point.Location = new System.Drawing.Point(90, 39);
            this.nd_point.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.nd_point.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nd_point.Name = "nd_point";
            this.nd_point.Size = new System.Drawing.Size(75, 21);
            this.nd_point.TabIndex = 10;
            this.nd_point.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nd_point.ValueChanged += new System.EventHandler(this.nd_point_ValueChanged);
            // 
            // chk_less
            // 
            this.chk_less.AutoSize = true;
            this.chk_less.Location = new System.Drawing.Point(12, 145);
            this.chk_less.Name = "chk_less";
            this.chk_less.Size = new System.Drawing.Size(72, 16);
            this.chk_less.TabIndex = 1001;
            this.chk_less.Text = "简化输入";
            this.chk_less.UseVisualStyleBackColor = true;
            this.chk_less.CheckedChanged += new System.EventHandler(this.chk_less_CheckedChanged);
            // 
            // uC_ImgCode
            // 
            this.uC_ImgCode.Length = 5;
            this.uC_ImgCode.Location = new System.Drawing.Point(90, 93);
            this.uC_ImgCode.Name = "uC_ImgCode";
            this.uC_ImgCode.Size = new System.Drawing.Size(139, 80);
            this.uC_ImgCode.TabIndex = 30;
            // 
            // FormPointMove
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(522, 221);
            this.Controls.Add(this.chk_less);
            this.Controls.Add(this.nd_point);
            this.Controls.Add(this.lab_money);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.txt_pass2);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.uC_ImgCode);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txt_clientcode);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btn_submit);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormPointMove";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "转移积分";
            this.Load += new System.EventHandler(this.Form_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nd_point)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.BOI.Forms.Label label12;
        private System.BOI.Forms.UC_ImgCode uC_ImgCode;
        private System.BOI.Forms.Label label3;
        private System.BOI.Forms.TextBox txt_clientcode;
        private System.BOI.Forms.Label label1;
        private System.BOI.Forms.Button btn_submit;
        private System.BOI.Forms.Label label7;
        private System.BOI.Forms.Label label6;
        private System.BOI.Forms.TextBox txt_pass2;
        private System.BOI.Forms.Label label4;
        private System.BOI.Forms.Label lab_money;
        private System.BOI.Forms.NumericUpDown nd_point;
        private System.BOI.Forms.CheckBox chk_less;

    }
}
