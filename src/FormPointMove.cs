/*
 * A dialog that transfers points to another account named by an account code. On load it restores
 * a saved "less" flag and, when set, hides the security password and captcha inputs. CalMoney
 * keeps the shared needpoint fee and the fee label in step with the amount. Submit validates the
 * input, checks the balance, sends a "point_move" request and, on success, saves the flag and asks
 * the main form to refresh the user.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Web.Security;
using System.BOI.Common;
using System.BOI.Forms;
using System.BOI.Program;

namespace RenreNor
{
    public partial class FormPointMove : System.BOI.Forms.Form
    {
        /// <summary>
        /// Fee in points set by CalMoney: 80% of the amount, or zero for agents; submit reads it in
        /// the balance check and sends it with the request.
        /// </summary>
        private int needpoint;
        /// <summary>
        /// Settings kept in the INI "FormData" section under this form's Name: the "less" flag and,
        /// in simplified mode, a stored password hash.
        /// </summary>
        StrParam data = new StrParam();
        public FormPointMove()
        {
            InitializeComponent();
        }


        private void Form_Load(object sender, EventArgs e)
        {
            UserForm.ChangeUI(this);
            data.String = INI.Load("FormData", Name, "");
            chk_less.Checked = data.GetParam("less", false);
            if (chk_less.Checked)
            {
                txt_pass2.Visible = false;
                uC_ImgCode.Visible = false;
                label3.Visible = false;
                label4.Visible = false;
            }
            CalMoney();
        }

        /// <summary>
        /// The button stays disabled during the request; the finally block re-enables it and resets
        /// the captcha, including after every early return.
        /// </summary>
        private void btn_submit_Click(object sender, EventArgs e)
        {
            try
            {
                ((System.Windows.Forms.Control)sender).Enabled = false;
                if (uC_ImgCode.Visible && !uC_ImgCode.Verify)
                {
                    CommonForm.ShowMessage("请输入验证码"); 
                    return;
                }
                string clientcode = txt_clientcode.Text.Trim();
                long qq = CommonApplication.UpUserDecrypt(clientcode);
                // A zero result from decoding the account code means the code was rejected.
                if (qq == 0)
                {
                    CommonForm.ShowMessage("账号代码错误"); 
                    return;
                }
                int point = (int)nd_point.Value;
                string pass2 = txt_pass2.Text.Trim();
                if (txt_pass2.Visible && pass2.Length < 2)
                {
                    CommonForm.ShowMessage("请输入正确的安全密码(注意：不是登录密码)");
                    return;
                }
                
                point = (int)nd_point.Value;
                if (point % 10 > 0)
                {
                    CommonForm.ShowMessage("积分请输入10的整数倍"); return;
                }
                if (point < 0)
                {
                    CommonForm.ShowMessage("你想干什么！你的行为已经被记录！"); return;
                }
                // Refreshes needpoint so the check below uses the current amount.
                CalMoney();
                // Example: a non-agent moving 1000 pays a fee of 800, so the balance must be at
                // least 1000 + 800 + 5000 = 6800.
                if (PD.User.Points < point+ needpoint+5000)
                {
                    CommonForm.ShowMessage("您账户积分不足"); return;
                }
                JSON j = new JSON();
                
                string para = "point=" + point;
                para += "&needpoint=" + needpoint;
                para += "&clientcode=" + clientcode;
                if (txt_pass2.Visible)
                {
                    // The password is hashed together with the captcha text and sent as lowercase
                    // hex MD5.
                    para += "&pass2=" + FormsAuthentication.HashPasswordForStoringInConfigFile(pass2 + uC_ImgCode.Text, "md5").ToLower();
                    para += "&code=" + uC_ImgCode.Text;
                    if (chk_less.Checked)
                    {
                        // Saves a hash salted with "AAAA" instead, matching the fixed code that
                        // simplified submissions send.
                        data.SetParam("pass2", FormsAuthentication.HashPasswordForStoringInConfigFile(pass2 + "AAAA", "md5").ToLower());
                    }
                }
                else
                {
                    // In simplified mode the stored hash is sent, or an empty value if none was
                    // saved.
                    para += "&pass2=" + data.GetParam("pass2", "");
                    para += "&code=" + "AAAA";
                }
                if (!
                    UserForm.RequestFunc("point_move", para, null, ref j))
                {
                    CommonForm.ShowMessage(PD.AjaxFuncMsg); return;
                }
                // Ticking the flag is persisted only here, after a successful transfer.
                data.SetParam("less", chk_less.Checked);
                INI.Save("FormData", Name, data.String, true);
                CommonForm.ShowMessage("积分转移成功");
                PD.frmMain.CallFunction("RefreshUser", true);
            }
            catch (Exception ex)
            {
                ex.CatchLog(true);
            }
            finally
            {
                ((System.Windows.Forms.Control)sender).Enabled = true;
                uC_ImgCode.Init();
            }
        }

        private void CalMoney()
        {
            int point = (int)nd_point.Value;
            if (point % 10 > 0)
            {
                // Rounds down, e.g. 1005 becomes 1000; setting Value raises ValueChanged again,
                // which now finds a multiple of 10.
                point = (point / 10) * 10;
                nd_point.Value = (decimal)point;
            }
            needpoint = 0;
            if (PD.User.Attrib.agentpower == 0)
            {
                // Integer arithmetic, e.g. 1000 gives 800; the fee is at least 1.
                needpoint = point * 8 / 10;//扣除点数为80%
                if (needpoint == 0) needpoint = 1;
                lab_money.Text = "扣除:" + needpoint + "个";
            }
            else
            {
                lab_money.Text = "代理商免费";
            }
            // The colour compares the balance with amount plus fee only, without the 5000 reserve
            // that submit requires.
            if (PD.User.Points >= needpoint + point)
            {
                lab_money.ForeColor = Color.Green;
            }
            else
            {
                lab_money.ForeColor = Color.Red;
            }
        }

        private void nd_point_ValueChanged(object sender, EventArgs e)
        {
            CalMoney();
        }

        private void chk_less_CheckedChanged(object sender, EventArgs e)
        {
            // Unticking is saved at once, so the next load shows the full inputs.
            if (!chk_less.Checked)
            {
                data.SetParam("less", chk_less.Checked);
                INI.Save("FormData", Name, data.String, true);
            }
        }
    }
}
