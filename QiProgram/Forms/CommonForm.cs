/*
 * Windows Forms helpers: message boxes titled after the main window, clamped numeric input, and
 * two ways to run work off the UI thread. ThreadFormLoadTimer starts work after a delay and
 * returns at once. ThreadWork blocks its caller but keeps pumping messages under a wait label from
 * CreateWaitCtl until the work ends or time runs out.
 */
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.BOI.Program;

namespace System.BOI.Forms
{
    /// <summary>
    /// 窗口常用操作：提示框、数值框、后台线程.
    /// </summary>
    public static class CommonForm
    {
        public static DialogResult ShowMessage(string text)
        {
            return ShowMessage(text, MessageBoxButtons.OK);
        }

        /// <summary>
        /// 以程序名为标题弹出提示.
        /// </summary>
        public static DialogResult ShowMessage(string text, MessageBoxButtons buttons)
        {
            // The main window's title is used when that window exists and its title is not empty;
            // otherwise the product name is used.
            string caption = PD.frmMain != null && PD.frmMain.Text.Length > 0 ? PD.frmMain.Text : Application.ProductName;
            // Yes/No prompts get a question icon; every other button set gets an information icon.
            return MessageBox.Show(text, caption, buttons, buttons == MessageBoxButtons.YesNo ? MessageBoxIcon.Question : MessageBoxIcon.Information);
        }

        /// <summary>
        /// 设置数值框，超出范围时取最小或最大值.
        /// </summary>
        public static void SetNumericUpDown(System.Windows.Forms.NumericUpDown nud, decimal value)
        {
            // Example: with a range of 1 to 100, 250 sets 100 and -3 sets 1, which avoids the
            // exception Value throws for out-of-range input.
            nud.Value = Math.Max(nud.Minimum, Math.Min(nud.Maximum, value));
        }

        /// <summary>
        /// ms毫秒后在后台线程执行work(param)，窗口加载时用以延后耗时操作.
        /// </summary>
        public static void ThreadFormLoadTimer(ParameterizedThreadStart work, object param, int ms)
        {
            Thread thread = new Thread(() =>
            {
                // work runs on this background thread, so any control access inside it must be
                // marshalled back to the UI thread. The thread does not keep the process alive.
                Thread.Sleep(ms);
                work(param);
            });
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// 在线程中执行work(param)，同时在owner上显示等待提示并保持界面响应，直到完成或超时；完成返回true.
        /// </summary>
        public static bool ThreadWork(Control owner, ParameterizedThreadStart work, object param, int timeoutMs)
        {
            // Centres a label of about 200 by 30 pixels in the owner's client area, clamped to 0
            // when the owner is smaller.
            Control wait = CreateWaitCtl(owner, "", Math.Max(0, (owner.ClientSize.Width - 200) / 2), Math.Max(0, (owner.ClientSize.Height - 30) / 2));
            try
            {
                Thread thread = new Thread(work);
                thread.IsBackground = true;
                thread.Start(param);
                DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
                // DoEvents keeps the window painting and responding while the caller waits, and
                // the 20 ms sleep stops the loop from spinning.
                while (thread.IsAlive && DateTime.Now < end)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
                // A false result means the timeout passed; the thread is left running, not
                // stopped.
                return !thread.IsAlive;
            }
            finally
            {
                // The finally block removes the label even if starting the thread throws.
                owner.Controls.Remove(wait);
                wait.Dispose();
            }
        }

        /// <summary>
        /// 在parent上添加等待提示控件并返回它，由调用者移除.
        /// </summary>
        public static Control CreateWaitCtl(Control parent, string text, int x, int y)
        {
            System.Windows.Forms.Label wait = new System.Windows.Forms.Label();
            wait.Text = string.IsNullOrEmpty(text) ? "正在处理, 请等待..." : text;
            wait.AutoSize = true;
            wait.Padding = new Padding(8);
            wait.BackColor = Color.FromArgb(218, 241, 255);
            wait.BorderStyle = BorderStyle.FixedSingle;
            wait.Location = new Point(x, y);
            // The label is added and refreshed at once so it is painted before the caller starts
            // blocking work.
            parent.Controls.Add(wait);
            wait.BringToFront();
            wait.Refresh();
            return wait;
        }
    }
}
