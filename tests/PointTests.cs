/*
 * Buys and moves points through FormPointBuy and FormPointMove against the test server. It checks
 * how amounts round down to whole thousands, the price or fee shown with its colour, and the
 * balances on the client and the server afterwards. Ui.Submit is given the security password and
 * whether to fill the image code, and each refusal is matched by the message it raises.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.BOI.Forms;
using System.BOI.Program;
using Xunit;
using Button = System.BOI.Forms.Button;
using Label = System.BOI.Forms.Label;
using NumericUpDown = System.BOI.Forms.NumericUpDown;
using TextBox = System.BOI.Forms.TextBox;

namespace RenreNor.Tests
{
    public class PointTests
    {
        /// <summary>
        /// Reads the balance straight from the server, so a refused transaction can be shown to
        /// leave the stored points unchanged.
        /// </summary>
        private static int Points(int id)
        {
            return Convert.ToInt32(Ui.Server.User(id)["Points"]);
        }


        [Fact]
        public void Buying_points_prices_whole_thousands_and_pays_from_the_funds()
        {
            Ui.StartServer();
            FormPointBuy form = null;
            Ui.Run(
                Ui.Login("demo", "demo123"),
                Ui.Do(() =>
                {
                    form = Ui.Open<FormPointBuy>();
                    // 2500 rounds down to 2000, and at 1.0 per thousand points the price is 2.0,
                    // shown in green because the funds cover it.
                    Ui.Ctl<NumericUpDown>(form, "nd_point").Value = 2500;
                    Assert.Equal(2000, Ui.Ctl<NumericUpDown>(form, "nd_point").Value);
                    Assert.Equal("售价:2.0元", Ui.Ctl<Label>(form, "lab_money").Text);
                    Assert.Equal(Color.Green, Ui.Ctl<Label>(form, "lab_money").ForeColor);
                }),
                Ui.Submit(() => form, "8888", true),
                Ui.Expect("积分购买成功"),
                () => PD.User.Points == 102000,
                Ui.Do(() =>
                {
                    Assert.Equal(998m, PD.User.Funds);
                    Assert.Equal(998m, Convert.ToDecimal(Ui.Server.User(1001)["Funds"]));
                }));
        }

        [Fact]
        public void Buying_points_refuses_a_wrong_code_a_short_or_wrong_security_password_and_short_funds()
        {
            Ui.StartServer();
            FormPointBuy form = null;
            Ui.Run(
                Ui.Login("demo", "demo123"),
                Ui.Do(() =>
                {
                    form = Ui.Open<FormPointBuy>();
                }),
                Ui.Submit(() => form, "8888", false),
                Ui.Expect("请输入验证码"),
                Ui.Submit(() => form, "8", true),
                Ui.Expect("请输入正确的安全密码(注意：不是登录密码)"),
                Ui.Submit(() => form, "1234", true),
                Ui.Expect("安全密码错误"),
                Ui.Do(() =>
                {
                    // 2,000,000 points cost 2000.0, which is more than the funds, so the price
                    // turns red and the purchase is refused with the points still at 100000.
                    Ui.Ctl<NumericUpDown>(form, "nd_point").Value = 2000000;
                    Assert.Equal("售价:2000.0元", Ui.Ctl<Label>(form, "lab_money").Text);
                    Assert.Equal(Color.Red, Ui.Ctl<Label>(form, "lab_money").ForeColor);
                }),
                Ui.Submit(() => form, "8888", true),
                Ui.Expect("您账户余额不足"),
                Ui.Do(() => Assert.Equal(100000, Points(1001))));
        }

        [Fact]
        public void Moving_points_charges_the_fee_and_the_simple_input_sends_the_kept_hash()
        {
            Ui.StartServer();
            FormPointMove form = null;
            Action open = () =>
            {
                form = Ui.Open<FormPointMove>();
                // The recipient is entered as the account code of user 1002.
                Ui.Ctl<TextBox>(form, "txt_clientcode").Text = CommonApplication.UpUserEncrypt(1002);
            };
            Ui.Run(
                Ui.Login("demo", "demo123"),
                Ui.Do(() =>
                {
                    open();
                    // 1005 rounds down to 1000, and the fee is 80 percent of the amount, 800 here,
                    // so the sender pays 1800: 100000 becomes 98200 and user 1002 goes from 20000
                    // to 21000.
                    Ui.Ctl<NumericUpDown>(form, "nd_point").Value = 1005;
                    Assert.Equal(1000, Ui.Ctl<NumericUpDown>(form, "nd_point").Value);
                    Assert.Equal("扣除:800个", Ui.Ctl<Label>(form, "lab_money").Text);
                    Assert.Equal(Color.Green, Ui.Ctl<Label>(form, "lab_money").ForeColor);
                    // The simple-input choice is remembered, so after reopening the form the
                    // security password box and the image code are hidden.
                    Ui.Ctl<System.BOI.Forms.CheckBox>(form, "chk_less").Checked = true;
                }),
                Ui.Submit(() => form, "8888", true),
                Ui.Expect("积分转移成功"),
                Ui.Do(() =>
                {
                    Assert.Equal(98200, Points(1001));
                    Assert.Equal(21000, Points(1002));
                    form.Close();
                    open();
                    Assert.False(Ui.Ctl<TextBox>(form, "txt_pass2").Visible);
                    Assert.False(Ui.Ctl<UC_ImgCode>(form, "uC_ImgCode").Visible);
                    Ui.Ctl<NumericUpDown>(form, "nd_point").Value = 100;
                    // The click is deferred with Ui.Later because it raises the message box that
                    // the next step expects.
                    Ui.Later(() => Ui.Ctl<Button>(form, "btn_submit").PerformClick());
                }),
                Ui.Expect("积分转移成功"),
                Ui.Do(() =>
                {
                    // 100 points plus an 80 fee: 98200 - 180 = 98020, and 21000 + 100 = 21100.
                    Assert.Equal(98020, Points(1001));
                    Assert.Equal(21100, Points(1002));
                }));
        }

        [Fact]
        public void Moving_points_is_free_for_an_agent_and_refuses_a_wrong_code_and_a_low_balance()
        {
            Ui.StartServer();
            FormPointMove form = null;
            Ui.Run(
                Ui.Login("pro", "pro123"),
                Ui.Do(() =>
                {
                    form = Ui.Open<FormPointMove>();
                    // The pro account pays no fee, so the label shows 代理商免费 instead of a fee.
                    Assert.Equal("代理商免费", Ui.Ctl<Label>(form, "lab_money").Text);
                    Ui.Ctl<TextBox>(form, "txt_clientcode").Text = "ZZZZ";
                }),
                Ui.Submit(() => form, "8888", true),
                Ui.Expect("账号代码错误"),
                Ui.Do(() =>
                {
                    Ui.Ctl<TextBox>(form, "txt_clientcode").Text = CommonApplication.UpUserEncrypt(1001);
                    // 15010 rounds down to 15000, which the pro account cannot cover, so the
                    // transfer is refused and user 1002 keeps 20000.
                    Ui.Ctl<NumericUpDown>(form, "nd_point").Value = 15010;
                }),
                Ui.Submit(() => form, "8888", true),
                Ui.Expect("您账户积分不足"),
                Ui.Do(() => Assert.Equal(20000, Points(1002))));
        }
    }
}
