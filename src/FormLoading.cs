/*
 * A borderless, topmost loading overlay that covers the main form while work runs. Activation
 * copies the main form's bounds, makes the overlay nearly invisible and starts a one-second timer.
 * Each tick raises the opacity to 0.7, cycles the trailing dots in the label and repaints.
 * Deactivation stops the timer.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System;
using System.BOI.Forms;
using System.BOI.Program;
using LocalProgram = System.BOI.Program;

namespace RenreNor
{
    public class FormLoading : System.BOI.Forms.Form
    {

        private int tick;

        private System.ComponentModel.IContainer components;
        private Timer timer_run;
        private System.BOI.Forms.Label lab_msg;

        public FormLoading()
        {
            InitializeComponent();
        }

        private void Form_Load(object sender, EventArgs e)
        {

            LocalProgram.UserForm.ChangeUI(this);
            Console.WriteLine("LoadingForm Load");
        }

        private void Form_Paint(object sender, PaintEventArgs e)
        {
            Rectangle rc = ClientRectangle;
            rc.X += 4;
            rc.Y += 4;
            rc.Width -= 8;
            rc.Height -= 8;
            e.Graphics.FillRectangle(Brushes.White, rc);

            // Example: a 340x54 client gives a 332x46 inset; the width is over 200, so the box is
            // centred at X = (340-200)>>1 = 70. The height of 46 keeps Y at 4.
            if (rc.Width > 200)
            {
                Rectangle r = ClientRectangle;
                rc.X = (r.Width - 200) >> 1;
                rc.Width = 200;
            }
            if (rc.Height > 50)
            {
                rc.Y = (ClientRectangle.Height - 50) >> 1;
                rc.Height = 50;
            }
            using (LinearGradientBrush lgb = new LinearGradientBrush(rc, Color.FromArgb(0xB3, 0xE1, 0xff), Color.FromArgb(218, 241, 255), LinearGradientMode.Vertical))
                e.Graphics.FillRectangle(lgb, rc);
            // Shrinking the rectangle by one pixel keeps the outline's right and bottom edges
            // inside the filled area.
            rc.Width -= 1;
            rc.Height -= 1;
            using (Pen pen = new Pen(Color.Gray, 1)) e.Graphics.DrawRectangle(pen, rc);

        }

        private void timer_run_Tick(object sender, EventArgs e)
        {
            Console.WriteLine("LoadingForm Tick");
            Opacity = 0.7;
            // The count runs 2 to 5, then wraps to 1, so the label shows one to five dots.
            tick++;
            if (tick > 5)
            {
                tick = 1;
            }
            // Padding the empty string to length tick gives exactly tick dots.
            string str = "";
            str = "正在处理, 请等待 " + str.PadRight(tick, '.');
            lab_msg.Text = str;
            Invalidate();
            // Processing pending messages lets the new text and the repaint show even while the UI
            // thread is busy.
            Application.DoEvents();
            Console.WriteLine("LoadingForm Tick End");
        }

        private void FormLoading_Activated(object sender, EventArgs e)
        {
            Location = LocalProgram.PD.frmMain.Location;
            Size = LocalProgram.PD.frmMain.Size;
            tick = 1;
            // The overlay starts almost transparent and only reaches 0.7 on the first tick, about
            // a second later.
            Opacity = 0.01;
            timer_run.Start();
            Console.WriteLine("LoadingForm Activated");
        }

        private void FormLoading_Deactivate(object sender, EventArgs e)
        {
            timer_run.Stop();
            Console.WriteLine("LoadingForm Deactivate");
        }

        private void Form_DoubleClick(object sender, EventArgs e)
        {
        }

        #region Volume Code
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
            this.components = new System.ComponentModel.Container();
            this.timer_run = new System.Windows.Forms.Timer(this.components);
            this.lab_msg = new System.BOI.Forms.Label();
            this.SuspendLayout();
            // 
            // timer_run
            // 
            this.timer_run.Interval = 1000;
            this.timer_run.Tick += new System.EventHandler(this.timer_run_Tick);
            // 
            // lab_msg
            // 
            this.lab_msg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.None)));
            this.lab_msg.AutoSize = true;
            this.lab_msg.BackColor = System.Drawing.Color.Transparent;
            this.lab_msg.Location = new System.Drawing.Point(96, 22);
            this.lab_msg.Name = "lab_msg";
            this.lab_msg.Size = new System.Drawing.Size(119, 12);
            this.lab_msg.TabIndex = 0;
            this.lab_msg.Text = "正在处理, 请等待...";
            this.lab_msg.DoubleClick += new System.EventHandler(this.Form_DoubleClick);
            // 
            // FormLoading
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(340, 54);
            this.Controls.Add(this.lab_msg);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormLoading";
            this.Opacity = 0.7;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "账户信息";
            this.TopMost = true;
            this.Deactivate += new System.EventHandler(this.FormLoading_Deactivate);
            this.Load += new System.EventHandler(this.Form_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Form_Paint);
            this.DoubleClick += new System.EventHandler(this.Form_DoubleClick);
            this.Activated += new System.EventHandler(this.FormLoading_Activated);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
