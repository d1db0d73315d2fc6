namespace RenreNor {
    partial class FormCardCreate {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.BOI.Forms.Label label12;
        private System.BOI.Forms.UC_DataView uC_DataView1;
        private System.BOI.Forms.TextBox txt_pass2;
        private System.BOI.Forms.Label label4;
        private System.BOI.Forms.UC_ImgCode uC_ImgCode;
        private System.BOI.Forms.Label label3;
        private System.BOI.Forms.Label label2;
        private System.BOI.Forms.Button btn_submit;
        private System.BOI.Forms.Label label1;
        private System.BOI.Forms.ComboBox cmb_money;
        private System.BOI.Forms.NumericUpDown nd_num;
        private System.BOI.Forms.Label label8;
        private System.BOI.Forms.Panel panel1;
        private System.BOI.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.BOI.Forms.Panel panel5;
        private System.BOI.Forms.Label label5;
        private System.BOI.Forms.ComboBox cmb_filter_money;
        private System.BOI.Forms.Panel panel8;
        private System.BOI.Forms.ComboBox cmb_filter_status;
        private System.BOI.Forms.Label label6;
        private System.BOI.Forms.Panel panel3;
        private System.BOI.Forms.Label label7;
        private System.BOI.Forms.Panel panel2;
        private System.BOI.Forms.Button btn_filter;
        private System.BOI.Forms.TextBox txt_filter_clintid;
        private System.BOI.Forms.GroupBox groupBox1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.label12 = new System.BOI.Forms.Label();
            this.txt_pass2 = new System.BOI.Forms.TextBox();
            this.label4 = new System.BOI.Forms.Label();
            this.label3 = new System.BOI.Forms.Label();
            this.label2 = new System.BOI.Forms.Label();
            this.btn_submit = new System.BOI.Forms.Button();
            this.label1 = new System.BOI.Forms.Label();
            this.cmb_money = new System.BOI.Forms.ComboBox();
            this.nd_num = new System.BOI.Forms.NumericUpDown();
            this.label8 = new System.BOI.Forms.Label();
            this.panel1 = new System.BOI.Forms.Panel();
            this.flowLayoutPanel1 = new System.BOI.Forms.FlowLayoutPanel();
            this.panel5 = new System.BOI.Forms.Panel();
            this.label5 = new System.BOI.Forms.Label();
            this.cmb_filter_money = new System.BOI.Forms.ComboBox();
            this.panel8 = new System.BOI.Forms.Panel();
            this.cmb_filter_status = new System.BOI.Forms.ComboBox();
            this.label6 = new System.BOI.Forms.Label();
            this.panel3 = new System.BOI.Forms.Panel();
            this.txt_filter_clintid = new System.BOI.Forms.TextBox();
            this.label7 = new System.BOI.Forms.Label();
            this.panel2 = new System.BOI.Forms.Panel();
            this.btn_filter = new System.BOI.Forms.Button();
            this.uC_ImgCode = new System.BOI.Forms.UC_ImgCode();
            this.uC_DataView1 = new System.BOI.Forms.UC_DataView();
            this.groupBox1 = new System.BOI.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.nd_num)).BeginInit();
            this.panel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel8.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label12
            // 
            this.label12.BackColor = System.Drawing.Color.LawnGreen;
            this.label12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label12.ForeColor = System.Drawing.Color.Black;
            this.label12.Location = new System.Drawing.Point(12, 231);
            this.label12.Name = "label12";
            this.label12.Padding = new System.Windows.Forms.Padding(5);
            this.label12.Size = new System.Drawing.Size(213, 108);
            this.label12.TabIndex = 59;
            this.label12.Text = "注意：\r\n\r\n生成充值卡，将从账户内扣除余额。\r\n\r\n充值卡生成后，不能取消。\r\n\r\n请勿批发充值卡。";
            // 
            // txt_pass2
            // 
            this.txt_pass2.Location = new System.Drawing.Point(92, 68);
            this.txt_pass2.Name = "txt_pass2";
            this.txt_pass2.PasswordChar = '*';
            this.txt_pass2.Size = new System.Drawing.Size(127, 21);
            this.txt_pass2.TabIndex = 20;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.Location = new System.Drawing.Point(15, 71);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(71, 12);
            this.label4.TabIndex = 77;
            this.label4.Text = "* 安全密码";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.Location = new System.Drawing.Point(28, 99);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(58, 12);
            this.label3.TabIndex = 74;
            this.label3.Text = "* 验证码";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new System.Drawing.Point(15, 44);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(71, 12);
            this.label2.TabIndex = 72;
            this.label2.Text = "* 生成数量";
            // 
            // btn_submit
            // 
            this.btn_submit.BackColor = System.Drawing.Color.RoyalBlue;
            this.btn_submit.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.btn_submit.Location = new System.Drawing.Point(76, 181);
            this.btn_submit.Name = "btn_submit";
            this.btn_submit.Size = new System.Drawing.Size(75, 23);
            this.btn_submit.TabIndex = 40;
            this.btn_submit.Text = "生成充值卡";
            this.btn_submit.UseVisualStyleBackColor = false;
            this.btn_submit.Click += new System.EventHandler(this.btn_submit_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(15, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 12);
            this.label1.TabIndex = 76;
            this.label1.Text = "* 生成面额";
            // 
            // cmb_money
            // 
            this.cmb_money.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_money.FormattingEnabled = true;
            this.cmb_money.Location = new System.Drawing.Point(92, 14);
            this.cmb_money.Name = "cmb_money";
            this.cmb_money.Size = new System.Drawing.Size(127, 20);
            this.cmb_money.TabIndex = 0;
            // 
            // nd_num
            // 
            this.nd_num.Location = new System.Drawing.Point(92, 40);
            this.nd_num.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.nd_num.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nd_num.Name = "nd_num";
            this.nd_num.Size = new System.Drawing.Size(46, 21);
            this.nd_num.TabIndex = 10;
            this.nd_num.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(144, 44);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(17, 12);
            this.label8.TabIndex = 88;
            this.label8.Text = "张";
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.flowLayoutPanel1);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Location = new System.Drawing.Point(251, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(489, 35);
            this.panel1.TabIndex = 89;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.panel5);
            this.flowLayoutPanel1.Controls.Add(this.panel8);
            this.flowLayoutPanel1.Controls.Add(this.panel3);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(404, 35);
            this.flowLayoutPanel1.TabIndex = 24;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.label5);
            this.panel5.Controls.Add(this.cmb_filter_money);
            this.panel5.Location = new System.Drawing.Point(3, 3);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(137, 26);
            this.panel5.TabIndex = 20;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(3, 7);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 12);
            this.label5.TabIndex = 1;
            this.label5.Text = "充值面额";
            // 
            // cmb_filter_money
            // 
            this.cmb_filter_money.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_filter_money.FormattingEnabled = true;
            this.cmb_filter_money.Location = new System.Drawing.Point(62, 4);
            this.cmb_filter_money.Name = "cmb_filter_money";
            this.cmb_filter_money.Size = new System.Drawing.Size(72, 20);
            this.cmb_filter_money.TabIndex = 100;
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.cmb_filter_status);
            this.panel8.Controls.Add(this.label6);
            this.panel8.Location = new System.Drawing.Point(146, 3);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(108, 26);
            this.panel8.TabIndex = 23;
            // 
            // cmb_filter_status
            // 
            this.cmb_filter_status.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_filter_status.FormattingEnabled = true;
            this.cmb_filter_status.Location = new System.Drawing.Point(38, 3);
            this.cmb_filter_status.Name = "cmb_filter_status";
            this.cmb_filter_status.Size = new System.Drawing.Size(67, 20);
            this.cmb_filter_status.TabIndex = 110;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(3, 7);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(29, 12);
            this.label6.TabIndex = 1;
            this.label6.Text = "状态";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.txt_filter_clintid);
            this.panel3.Controls.Add(this.label7);
            this.panel3.Location = new System.Drawing.Point(260, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(128, 26);
            this.panel3.TabIndex = 24;
            // 
            // txt_filter_clintid
            // 
            this.txt_filter_clintid.Location = new System.Drawing.Point(62, 4);
            this.txt_filter_clintid.Name = "txt_filter_clintid";
            this.txt_filter_clintid.Size = new System.Drawing.Size(63, 21);
            this.txt_filter_clintid.TabIndex = 120;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(3, 7);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(53, 12);
            this.label7.TabIndex = 1;
            this.label7.Text = "账号代码";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btn_filter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.Location = new System.Drawing.Point(404, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(85, 35);
            this.panel2.TabIndex = 23;
            // 
            // btn_filter
            // 
            this.btn_filter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_filter.Location = new System.Drawing.Point(3, 5);
            this.btn_filter.Name = "btn_filter";
            this.btn_filter.Size = new System.Drawing.Size(75, 23);
            this.btn_filter.TabIndex = 200;
            this.btn_filter.Text = "筛  选";
            this.btn_filter.UseVisualStyleBackColor = false;
            this.btn_filter.Click += new System.EventHandler(this.btn_filter_Click);
            // 
            // uC_ImgCode
            // 
            this.uC_ImgCode.Length = 5;
            this.uC_ImgCode.Location = new System.Drawing.Point(92, 95);
            this.uC_ImgCode.Name = "uC_ImgCode";
            this.uC_ImgCode.Size = new System.Drawing.Size(139, 80);
            this.uC_ImgCode.TabIndex = 30;
            // 
            // uC_DataView1
            // 
            this.uC_DataView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uC_DataView1.ItemContextMenu = null;
            this.uC_DataView1.Location = new System.Drawing.Point(251, 36);
            this.uC_DataView1.Name = "uC_DataView1";
            this.uC_DataView1.Padding = new System.Windows.Forms.Padding(2);
            this.uC_DataView1.Size = new System.Drawing.Size(489, 365);
            this.uC_DataView1.TabIndex = 60;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.btn_submit);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.nd_num);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.cmb_money);
            this.groupBox1.Controls.Add(this.uC_ImgCode);
            this.groupBox1.Controls.Add(this.txt_pass2);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Location = new System.Drawing.Point(6, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(239, 355);
            this.groupBox1.TabIndex = 90;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "生成充值卡";
            // 
            // FormCardCreate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(740, 399);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.uC_DataView1);
            this.MinimumSize = new System.Drawing.Size(748, 426);
            this.Name = "FormCardCreate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "充值卡管理";
            this.Load += new System.EventHandler(this.Form_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.nd_num)).EndInit();
            this.panel1.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel8.ResumeLayout(false);
            this.panel8.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
