using System;
using System.BOI.Common;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RenreNor {
    public partial class Form_SyncFile : System.BOI.Forms.Form {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_SyncFile));
            this.txt_sub = new System.Windows.Forms.TextBox();
            this.chk_update = new System.Windows.Forms.CheckBox();
            this.lb_log = new System.Windows.Forms.ListBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItem_copy = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_copyadd = new System.Windows.Forms.ToolStripMenuItem();
            this.chk_upsize = new System.Windows.Forms.CheckBox();
            this.txt_path2 = new System.Windows.Forms.TextBox();
            this.txt_path1 = new System.Windows.Forms.TextBox();
            this.btn_selsub = new System.Windows.Forms.Button();
            this.btn_start = new System.Windows.Forms.Button();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.btn_path1 = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.btn_path2 = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.lb_path = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.label7 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.ToolStripMenuItem_save = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_open = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_new = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.ToolStripMenuItem_saveas = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1_delpath = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.lab_total = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toollab_file = new System.Windows.Forms.ToolStripStatusLabel();
            this.contextMenuStrip1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.contextMenuStrip2.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // txt_sub
            // 
            this.txt_sub.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_sub.Location = new System.Drawing.Point(116, 3);
            this.txt_sub.Multiline = true;
            this.txt_sub.Name = "txt_sub";
            this.txt_sub.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txt_sub.Size = new System.Drawing.Size(1101, 232);
            this.txt_sub.TabIndex = 3;
            // 
            // chk_update
            // 
            this.chk_update.AutoSize = true;
            this.chk_update.Location = new System.Drawing.Point(119, 46);
            this.chk_update.Name = "chk_update";
            this.chk_update.Size = new System.Drawing.Size(104, 19);
            this.chk_update.TabIndex = 5;
            this.chk_update.Text = "按修改时间";
            this.chk_update.UseVisualStyleBackColor = true;
            // 
            // lb_log
            // 
            this.lb_log.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lb_log.BackColor = System.Drawing.SystemColors.Info;
            this.lb_log.FormattingEnabled = true;
            this.lb_log.ItemHeight = 15;
            this.lb_log.Location = new System.Drawing.Point(543, 4);
            this.lb_log.Name = "lb_log";
            this.lb_log.Size = new System.Drawing.Size(674, 19);
            this.lb_log.TabIndex = 18;
            this.lb_log.Visible = false;
            this.lb_log.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lb_log_MouseDown);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem_copy,
            this.ToolStripMenuItem_copyadd});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(154, 52);
            // 
            // ToolStripMenuItem_copy
            // 
            this.ToolStripMenuItem_copy.Name = "ToolStripMenuItem_copy";
            this.ToolStripMenuItem_copy.Size = new System.Drawing.Size(153, 24);
            this.ToolStripMenuItem_copy.Text = "复制";
            this.ToolStripMenuItem_copy.Click += new System.EventHandler(this.ToolStripMenuItem_copy_Click);
            // 
            // ToolStripMenuItem_copyadd
            // 
            this.ToolStripMenuItem_copyadd.Name = "ToolStripMenuItem_copyadd";
            this.ToolStripMenuItem_copyadd.Size = new System.Drawing.Size(153, 24);
            this.ToolStripMenuItem_copyadd.Text = "添加到排除";
            this.ToolStripMenuItem_copyadd.Click += new System.EventHandler(this.ToolStripMenuItem_copyadd_Click);
            // 
            // chk_upsize
            // 
            this.chk_upsize.AutoSize = true;
            this.chk_upsize.Location = new System.Drawing.Point(119, 21);
            this.chk_upsize.Name = "chk_upsize";
            this.chk_upsize.Size = new System.Drawing.Size(104, 19);
            this.chk_upsize.TabIndex = 6;
            this.chk_upsize.Text = "按文件大小";
            this.chk_upsize.UseVisualStyleBackColor = true;
            // 
            // txt_path2
            // 
            this.txt_path2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_path2.Location = new System.Drawing.Point(104, 8);
            this.txt_path2.Name = "txt_path2";
            this.txt_path2.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txt_path2.Size = new System.Drawing.Size(380, 25);
            this.txt_path2.TabIndex = 11;
            // 
            // txt_path1
            // 
            this.txt_path1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_path1.Location = new System.Drawing.Point(3, 8);
            this.txt_path1.Name = "txt_path1";
            this.txt_path1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txt_path1.Size = new System.Drawing.Size(418, 25);
            this.txt_path1.TabIndex = 0;
            // 
            // btn_selsub
            // 
            this.btn_selsub.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_selsub.Location = new System.Drawing.Point(529, 1);
            this.btn_selsub.Name = "btn_selsub";
            this.btn_selsub.Size = new System.Drawing.Size(112, 37);
            this.btn_selsub.TabIndex = 17;
            this.btn_selsub.Text = "添加到列表";
            this.btn_selsub.UseVisualStyleBackColor = true;
            this.btn_selsub.Click += new System.EventHandler(this.btn_selsub_Click);
            // 
            // btn_start
            // 
            this.btn_start.Location = new System.Drawing.Point(239, 7);
            this.btn_start.Name = "btn_start";
            this.btn_start.Size = new System.Drawing.Size(244, 59);
            this.btn_start.TabIndex = 9;
            this.btn_start.Text = "开始执行";
            this.btn_start.UseVisualStyleBackColor = true;
            this.btn_start.Click += new System.EventHandler(this.btn_start_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.Color.LightGray;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Location = new System.Drawing.Point(0, 28);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            this.splitContainer1.Panel1.Controls.Add(this.label5);
            this.splitContainer1.Panel1.Controls.Add(this.lb_path);
            this.splitContainer1.Panel1.Controls.Add(this.label1);
            this.splitContainer1.Panel1MinSize = 200;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer3);
            this.splitContainer1.Size = new System.Drawing.Size(1220, 537);
            this.splitContainer1.SplitterDistance = 215;
            this.splitContainer1.SplitterWidth = 2;
            this.splitContainer1.TabIndex = 22;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer2.Location = new System.Drawing.Point(116, 3);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.txt_path1);
            this.splitContainer2.Panel1.Controls.Add(this.btn_path1);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.label4);
            this.splitContainer2.Panel2.Controls.Add(this.btn_path2);
            this.splitContainer2.Panel2.Controls.Add(this.btn_selsub);
            this.splitContainer2.Panel2.Controls.Add(this.txt_path2);
            this.splitContainer2.Size = new System.Drawing.Size(1101, 38);
            this.splitContainer2.SplitterDistance = 454;
            this.splitContainer2.TabIndex = 27;
            // 
            // btn_path1
            // 
            this.btn_path1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_path1.Location = new System.Drawing.Point(427, 7);
            this.btn_path1.Name = "btn_path1";
            this.btn_path1.Size = new System.Drawing.Size(24, 26);
            this.btn_path1.TabIndex = 25;
            this.btn_path1.Text = "…";
            this.btn_path1.UseVisualStyleBackColor = true;
            this.btn_path1.Click += new System.EventHandler(this.btn_path1_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(16, 13);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(82, 15);
            this.label4.TabIndex = 23;
            this.label4.Text = "目标文件夹";
            // 
            // btn_path2
            // 
            this.btn_path2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_path2.Location = new System.Drawing.Point(490, 7);
            this.btn_path2.Name = "btn_path2";
            this.btn_path2.Size = new System.Drawing.Size(24, 26);
            this.btn_path2.TabIndex = 26;
            this.btn_path2.Text = "…";
            this.btn_path2.UseVisualStyleBackColor = true;
            this.btn_path2.Click += new System.EventHandler(this.btn_path2_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 51);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(112, 15);
            this.label5.TabIndex = 24;
            this.label5.Text = "同步文件夹列表";
            // 
            // lb_path
            // 
            this.lb_path.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lb_path.FormattingEnabled = true;
            this.lb_path.ItemHeight = 15;
            this.lb_path.Location = new System.Drawing.Point(116, 47);
            this.lb_path.Name = "lb_path";
            this.lb_path.Size = new System.Drawing.Size(1101, 124);
            this.lb_path.TabIndex = 22;
            this.lb_path.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lb_path_MouseDown);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(47, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 15);
            this.label1.TabIndex = 2;
            this.label1.Text = "源文件夹";
            // 
            // splitContainer3
            // 
            this.splitContainer3.BackColor = System.Drawing.Color.LightGray;
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.splitContainer3.Panel1.Controls.Add(this.label7);
            this.splitContainer3.Panel1.Controls.Add(this.txt_sub);
            this.splitContainer3.Panel1.Controls.Add(this.label2);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.splitContainer3.Panel2.Controls.Add(this.lb_log);
            this.splitContainer3.Panel2.Controls.Add(this.chk_update);
            this.splitContainer3.Panel2.Controls.Add(this.btn_start);
            this.splitContainer3.Panel2.Controls.Add(this.chk_upsize);
            this.splitContainer3.Panel2.Controls.Add(this.label3);
            this.splitContainer3.Panel2MinSize = 95;
            this.splitContainer3.Size = new System.Drawing.Size(1220, 320);
            this.splitContainer3.SplitterDistance = 223;
            this.splitContainer3.SplitterWidth = 2;
            this.splitContainer3.TabIndex = 0;
            // 
            // label7
            // 
            this.label7.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label7.Location = new System.Drawing.Point(10, 27);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(98, 60);
            this.label7.TabIndex = 6;
            this.label7.Text = "源路径的一些文件(文件夹)被设置成排除文件，则跳过不同步\r\n";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(98, 15);
            this.label2.TabIndex = 4;
            this.label2.Text = "排除文件(夹)";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(15, 35);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(97, 15);
            this.label3.TabIndex = 8;
            this.label3.Text = "差异同步备份";
            // 
            // ToolStripMenuItem_save
            // 
            this.ToolStripMenuItem_save.Name = "ToolStripMenuItem_save";
            this.ToolStripMenuItem_save.Size = new System.Drawing.Size(81, 24);
            this.ToolStripMenuItem_save.Text = "保存任务";
            this.ToolStripMenuItem_save.Click += new System.EventHandler(this.ToolStripMenuItem_save_Click);
            // 
            // ToolStripMenuItem_open
            // 
            this.ToolStripMenuItem_open.Name = "ToolStripMenuItem_open";
            this.ToolStripMenuItem_open.Size = new System.Drawing.Size(81, 24);
            this.ToolStripMenuItem_open.Text = "打开任务";
            this.ToolStripMenuItem_open.Click += new System.EventHandler(this.ToolStripMenuItem_open_Click);
            // 
            // ToolStripMenuItem_new
            // 
            this.ToolStripMenuItem_new.Name = "ToolStripMenuItem_new";
            this.ToolStripMenuItem_new.Size = new System.Drawing.Size(81, 24);
            this.ToolStripMenuItem_new.Text = "新建任务";
            this.ToolStripMenuItem_new.Click += new System.EventHandler(this.ToolStripMenuItem_new_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem_new,
            this.ToolStripMenuItem_open,
            this.ToolStripMenuItem_save,
            this.ToolStripMenuItem_saveas});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1220, 28);
            this.menuStrip1.TabIndex = 20;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // ToolStripMenuItem_saveas
            // 
            this.ToolStripMenuItem_saveas.Name = "ToolStripMenuItem_saveas";
            this.ToolStripMenuItem_saveas.Size = new System.Drawing.Size(81, 24);
            this.ToolStripMenuItem_saveas.Text = "另存任务";
            this.ToolStripMenuItem_saveas.Click += new System.EventHandler(this.ToolStripMenuItem_saveas_Click);
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1_delpath});
            this.contextMenuStrip2.Name = "contextMenuStrip1";
            this.contextMenuStrip2.Size = new System.Drawing.Size(109, 28);
            // 
            // toolStripMenuItem1_delpath
            // 
            this.toolStripMenuItem1_delpath.Name = "toolStripMenuItem1_delpath";
            this.toolStripMenuItem1_delpath.Size = new System.Drawing.Size(108, 24);
            this.toolStripMenuItem1_delpath.Text = "删除";
            this.toolStripMenuItem1_delpath.Click += new System.EventHandler(this.toolStripMenuItem1_delpath_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lab_total,
            this.toolStripStatusLabel1,
            this.toollab_file});
            this.statusStrip1.Location = new System.Drawing.Point(0, 536);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1220, 29);
            this.statusStrip1.TabIndex = 23;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // lab_total
            // 
            this.lab_total.Name = "lab_total";
            this.lab_total.Size = new System.Drawing.Size(0, 24);
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(1162, 24);
            this.toolStripStatusLabel1.Spring = true;
            this.toolStripStatusLabel1.Text = "就绪";
            this.toolStripStatusLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toollab_file
            // 
            this.toollab_file.BorderSides = ToolStripStatusLabelBorderSides.Left;
            this.toollab_file.Name = "toollab_file";
            this.toollab_file.Size = new System.Drawing.Size(43, 24);
            this.toollab_file.Text = "文件";
            // 
            // Form_SyncFile
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(1220, 565);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MinimumSize = new System.Drawing.Size(634, 285);
            this.Name = "Form_SyncFile";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "文件同步备份助手";
            this.Load += new System.EventHandler(this.Form_Load);
            this.contextMenuStrip1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            this.splitContainer2.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel1.PerformLayout();
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.Panel2.PerformLayout();
            this.splitContainer3.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.contextMenuStrip2.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.TextBox txt_sub;
        private System.Windows.Forms.CheckBox chk_update;
        private System.Windows.Forms.ListBox lb_log;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_copy;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_copyadd;
        private System.Windows.Forms.CheckBox chk_upsize;
        private System.Windows.Forms.TextBox txt_path2;
        private System.Windows.Forms.TextBox txt_path1;
        private System.Windows.Forms.Button btn_selsub;
        private System.Windows.Forms.Button btn_start;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_save;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_open;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_new;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_saveas;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ListBox lb_path;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1_delpath;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btn_path2;
        private System.Windows.Forms.Button btn_path1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel lab_total;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel toollab_file;
    }
}
