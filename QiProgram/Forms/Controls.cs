/*
 * Defines the program's form base class, a label with adjustable line spacing, and empty
 * subclasses of the standard controls. The Form subclass offers a virtual CallFunction hook that
 * returns null unless overridden. It reorders the closing events of MDI children so FormClosed
 * handlers run while the form is still intact. It also attaches non-modal windows to the main
 * window as MDI children just before they first become visible. The Label subclass draws its own
 * text only when isLineDistance is set.
 */
using System.Drawing;
using System.Windows.Forms;

namespace System.BOI.Forms
{
    /// <summary>
    /// 程序窗口的基类，主窗口通过CallFunction接收各窗口和网页的调用.
    /// </summary>
    public class Form : System.Windows.Forms.Form
    {
        /// <summary>
        /// Callers dispatch by the func name with free arguments; the base class defines no
        /// functions.
        /// </summary>
        public virtual object CallFunction(string func, params object[] objs)
        {
            return null;
        }

        /// <summary>
        /// Remembered from FormClosing so that a FormClosed raised early from OnClosed reports the
        /// same reason.
        /// </summary>
        private CloseReason closeReason = CloseReason.None;
        /// <summary>
        /// Set once FormClosed has been raised early, so the later call through OnFormClosed does
        /// not raise it a second time.
        /// </summary>
        private bool formClosedRaised;

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            closeReason = e.CloseReason;
            base.OnFormClosing(e);
        }

        /// <summary>
        /// Mono在MDI子窗口的Closed事件中即释放窗口，所以先触发FormClosed，使其处理程序仍能读取窗口内容（同.NET的顺序）.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            if (IsMdiChild && !formClosedRaised)
            {
                formClosedRaised = true;
                // Calls base.OnFormClosed directly, because this class's own override skips it
                // once the flag is set.
                base.OnFormClosed(new FormClosedEventArgs(closeReason));
            }
            base.OnClosed(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // For forms that are not MDI children, or when OnClosed did not raise it first,
            // FormClosed is raised here as usual.
            if (!formClosedRaised) base.OnFormClosed(e);
        }

        /// <summary>
        /// 在Load中关闭的MDI子窗口已被释放，Mono随后仍会通知位置变化，此时不再处理.
        /// </summary>
        protected override void OnLocationChanged(EventArgs e)
        {
            if (!IsDisposed) base.OnLocationChanged(e);
        }

        /// <summary>
        /// 非模式打开的窗口（置顶窗口除外）作为主窗口的MDI子窗口，在建立窗口句柄之前设置.
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            System.Windows.Forms.Form main = System.BOI.Program.PD.frmMain;
            // Only the first show before the handle exists is redirected. Modal dialogs, topmost
            // windows, owned forms, the main window itself and forms that already have a parent
            // keep their normal behaviour.
            if (value && !IsHandleCreated && !Modal && !TopMost && Owner == null && main != null && main != this && main.IsMdiContainer && MdiParent == null)
                MdiParent = main;
            base.SetVisibleCore(value);
        }
    }

    /// <summary>
    /// 标签：isLineDistance为true时逐行绘制文字，行间多出LineDistance像素（负数为更紧凑）.
    /// </summary>
    public class Label : System.Windows.Forms.Label
    {
        public bool isLineDistance { get; set; }

        public int LineDistance { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (!isLineDistance)
            {
                base.OnPaint(e);
                return;
            }
            // Example: with a font height of 12 and a LineDistance of 4, lines start 16 pixels
            // apart; a LineDistance of -2 gives 10.
            int lineHeight = Font.Height + LineDistance;
            int width = ClientSize.Width - Padding.Horizontal;
            int y = Padding.Top;
            using (Brush brush = new SolidBrush(ForeColor))
            {
                // Each line break starts a new paragraph, and carriage returns are dropped so CRLF
                // and LF behave alike.
                foreach (string paragraph in Text.Replace("\r", "").Split('\n'))
                {
                    string line = "";
                    foreach (char c in paragraph)
                    {
                        // Wraps by character, not by word. A character that would push the line
                        // past the client width minus padding starts a new line, but each line
                        // keeps at least one character.
                        if (line.Length > 0 && e.Graphics.MeasureString(line + c, Font).Width > width)
                        {
                            e.Graphics.DrawString(line, Font, brush, Padding.Left, y);
                            y += lineHeight;
                            line = "";
                        }
                        line += c;
                    }
                    // Empty paragraphs still advance one line height, so blank lines are kept.
                    e.Graphics.DrawString(line, Font, brush, Padding.Left, y);
                    y += lineHeight;
                }
            }
        }
    }

    /// <summary>
    /// Thin subclasses of the standard controls with no added behaviour.
    /// </summary>
    public class Button : System.Windows.Forms.Button { }

    public class TextBox : System.Windows.Forms.TextBox { }

    public class CheckBox : System.Windows.Forms.CheckBox { }

    public class LinkLabel : System.Windows.Forms.LinkLabel { }

    public class ComboBox : System.Windows.Forms.ComboBox { }

    public class NumericUpDown : System.Windows.Forms.NumericUpDown { }

    public class RadioButton : System.Windows.Forms.RadioButton { }

    public class PictureBox : System.Windows.Forms.PictureBox { }

    public class Panel : System.Windows.Forms.Panel { }

    public class FlowLayoutPanel : System.Windows.Forms.FlowLayoutPanel { }

    public class GroupBox : System.Windows.Forms.GroupBox { }

    public class MenuStrip : System.Windows.Forms.MenuStrip { }

    public class ToolStripMenuItem : System.Windows.Forms.ToolStripMenuItem { }

    public class StatusStrip : System.Windows.Forms.StatusStrip { }

    public class ToolStripStatusLabel : System.Windows.Forms.ToolStripStatusLabel { }

    public class ToolStripProgressBar : System.Windows.Forms.ToolStripProgressBar { }
}
