/*
 * A small topmost tool window that shows one server message. On Load it applies the shared window
 * look. When Tag holds a message id, it calls LoadMsg, which requests innermsg with the user's
 * session cookies and copies the title and text into the label and read-only box.
 */
using System.Drawing;
using System.Windows.Forms;
using System.BOI.Common;

namespace System.BOI.Program
{
    /// <summary>
    /// 站内消息窗口.
    /// </summary>
    public class FormInnerMsg : System.BOI.Forms.Form
    {
        private readonly System.BOI.Forms.Label lab_title = new System.BOI.Forms.Label();
        private readonly System.BOI.Forms.TextBox txt_msg = new System.BOI.Forms.TextBox();

        public FormInnerMsg()
        {
            lab_title.Dock = DockStyle.Top;
            lab_title.Height = 28;
            lab_title.Font = new Font("宋体", 10.5F, FontStyle.Bold);
            lab_title.TextAlign = ContentAlignment.MiddleLeft;
            txt_msg.Dock = DockStyle.Fill;
            txt_msg.Multiline = true;
            txt_msg.ReadOnly = true;
            txt_msg.BackColor = Color.White;
            Controls.Add(txt_msg);
            // The label is added last so it docks at the top and the text box fills the rest.
            Controls.Add(lab_title);
            ClientSize = new Size(300, 180);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            TopMost = true;
            // Manual placement leaves positioning to whoever opens the window.
            StartPosition = FormStartPosition.Manual;
            Text = "站内消息";
            Load += (sender, e) =>
            {
                UserForm.ChangeUI(this);
                if (Tag != null) LoadMsg(CommonFunction.tInt32(Tag));
            };
        }

        /// <summary>
        /// 向后台读取消息并显示，有消息返回true.
        /// </summary>
        public bool LoadMsg(int id)
        {
            JSON json = new JSON();
            // On failure the previous text stays and the reason is in PD.AjaxFuncMsg.
            if (!UserForm.RequestFunc("innermsg", "id=" + id, null, ref json)) return false;
            lab_title.Text = CommonFunction.tString(json.c_hs["title"]);
            txt_msg.Text = CommonFunction.tString(json.c_hs["msg"]);
            return true;
        }
    }
}
