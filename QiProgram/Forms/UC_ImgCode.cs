/*
 * Shows a random code drawn in a picture above a text box where the user types it. Init picks a
 * new code, clears the input and invalidates the picture. It runs from the constructor, on a click
 * on the picture and whenever Length is set. The Paint handler redraws noise lines and characters
 * from the current code, and Verify compares the typed text with it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace System.BOI.Forms
{
    /// <summary>
    /// 图片验证码：显示随机字符，下面的输入框填写；Verify为输入与验证码相同（不分大小写）.
    /// </summary>
    public class UC_ImgCode : UserControl
    {
        /// <summary>
        /// 32 characters; I, O, 0 and 1 do not appear in it.
        /// </summary>
        private const string Chars = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
        /// <summary>
        /// Shared by every instance, so Init locks it while drawing characters.
        /// </summary>
        private static readonly Random random = new Random();
        private readonly System.Windows.Forms.PictureBox pic_code = new System.Windows.Forms.PictureBox();
        private readonly System.Windows.Forms.TextBox txt_code = new System.Windows.Forms.TextBox();
        private int length = 4;
        private string code = "";

        public UC_ImgCode()
        {
            pic_code.Dock = DockStyle.Top;
            pic_code.Height = 40;
            pic_code.Cursor = Cursors.Hand;
            pic_code.Click += (sender, e) => Init();
            pic_code.Paint += pic_code_Paint;
            txt_code.Dock = DockStyle.Top;
            // pic_code is added last, so it docks first and takes the top edge, leaving the text
            // box directly under it.
            Controls.Add(txt_code);
            Controls.Add(pic_code);
            Init();
        }

        public int Length
        {
            get { return length; }
            set
            {
                length = value;
                Init();
            }
        }

        /// <summary>
        /// 当前验证码.
        /// </summary>
        public override string Text
        {
            get { return code; }
        }

        public bool Verify
        {
            // An empty code never verifies; otherwise the trimmed input is compared ignoring case,
            // so code "K7XP" accepts " k7xp ".
            get { return code.Length > 0 && string.Equals(txt_code.Text.Trim(), code, StringComparison.OrdinalIgnoreCase); }
        }

        /// <summary>
        /// 生成新的验证码并清空输入.
        /// </summary>
        public void Init()
        {
            char[] chars = new char[length];
            lock (random)
            {
                for (int i = 0; i < length; i++) chars[i] = Chars[random.Next(Chars.Length)];
            }
            code = new string(chars);
            // Clearing the input keeps an answer typed for the old code from being checked against
            // the new one.
            txt_code.Text = "";
            pic_code.Invalidate();
        }

        private void pic_code_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(Color.White);
            // Seeding from the code's hash makes every repaint of the same code draw the same
            // lines and colours, so resizing does not reshuffle the picture.
            Random r = new Random(code.GetHashCode());
            for (int i = 0; i < 6; i++)
            {
                // Line colours come from 150–229 and character colours from 20–119, keeping the
                // noise lighter than the text.
                using (Pen pen = new Pen(Color.FromArgb(r.Next(150, 230), r.Next(150, 230), r.Next(150, 230))))
                    g.DrawLine(pen, r.Next(pic_code.Width), r.Next(pic_code.Height), r.Next(pic_code.Width), r.Next(pic_code.Height));
            }
            // With width 100 and length 4 the step is (100-10)/4 = 22.5, placing characters at x =
            // 5, 27.5, 50 and 72.5; Math.Max avoids dividing by zero when length is 0.
            float step = (pic_code.Width - 10f) / Math.Max(1, length);
            using (Font font = new Font(FontFamily.GenericSansSerif, 16F, FontStyle.Bold))
            {
                for (int i = 0; i < code.Length; i++)
                {
                    using (Brush brush = new SolidBrush(Color.FromArgb(r.Next(20, 120), r.Next(20, 120), r.Next(20, 120))))
                        g.DrawString(code[i].ToString(), font, brush, 5 + i * step, r.Next(2, 12));
                }
            }
            g.DrawRectangle(Pens.Gray, 0, 0, pic_code.Width - 1, pic_code.Height - 1);
        }
    }
}
