/*
 * UI tests of the VIP window. Each test starts a fresh stub server, logs in and opens FormUserVIP
 * through Ui.Open inside Ui.Run. The first test checks that the period texts change with the
 * selected level, and that a submit is refused for a missing period, a missing code and a wrong
 * security password, in that order. It then checks the label and the server-side user record. The
 * second test answers Yes to one prompt and No to the next, checks the stored user, and then uses
 * the activity link twice; the second use is refused.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.BOI.Forms;
using System.BOI.Program;
using Xunit;
using Label = System.BOI.Forms.Label;
using RadioButton = System.BOI.Forms.RadioButton;
using TextBox = System.BOI.Forms.TextBox;

namespace RenreNor.Tests
{
    public class VipTests
    {
        /// <summary>
        /// Set by the Open step and read by later steps of the same run. Test parallelization is
        /// disabled, so the static field is never shared between running tests.
        /// </summary>
        private static FormUserVIP form;


        private static Func<bool> Open()
        {
            // Wrapped in Do so the window opens when the step runs, after login has finished.
            return Ui.Do(() =>
            {
                form = Ui.Open<FormUserVIP>();
            });
        }

        private static string Level()
        {
            return Ui.Ctl<Label>(form, "lab_vip").Text;
        }

        [Fact]
        public void Applying_for_vip_sets_level_and_expiry_and_refuses_missing_period_code_and_password()
        {
            Ui.StartServer();
            Ui.Run(
                Ui.Login("demo", "demo123"),
                Open(),
                Ui.Do(() =>
                {
                    Assert.Equal("当前会员级别: 免费会员", Level());
                    Assert.Equal("5元 1个月", Ui.Ctl<RadioButton>(form, "rb_m1").Text);
                    // Choosing index 1 must rewrite all five period texts, which the next
                    // assertion checks.
                    Ui.Ctl<System.BOI.Forms.ComboBox>(form, "cmb_vip").SelectedIndex = 1;
                    Assert.Equal(new[] { "10元 1个月", "24元 3个月", "44元 6个月", "80元 1年", "150元 2年" },
                        new[] { "rb_m1", "rb_m3", "rb_m6", "rb_m12", "rb_m24" }.Select(n => Ui.Ctl<RadioButton>(form, n).Text));
                }),
                Ui.Submit(() => form, "8888", true),
                Ui.Expect("请选择申请期限"),
                Ui.Do(() => Ui.Ctl<RadioButton>(form, "rb_m3").Checked = true),
                Ui.Submit(() => form, "8888", false),
                Ui.Expect("请输入验证码"),
                Ui.Submit(() => form, "8", true),
                Ui.Expect("请输入正确的安全密码(注意：不是登录密码)"),
                Ui.Submit(() => form, "8888", true),
                Ui.Expect("恭喜！申请成功"),
                Ui.Do(() =>
                {
                    // The expected expiry is three months from today, matching rb_m3, formatted
                    // without leading zeros.
                    string expiry = DateTime.Today.AddMonths(3).ToString("yyyy年M月d日");
                    Assert.Equal("当前会员级别: 个人标准版会员 到期日: " + expiry, Level());
                    // Reads the stub server's stored record for the logged-in user after the
                    // successful submit.
                    Assert.Equal(2, Convert.ToInt32(Ui.Server.User(1001)["userpower"]));
                    Assert.Equal(976m, Convert.ToDecimal(Ui.Server.User(1001)["Funds"]));
                }));
        }

        [Fact]
        public void A_lower_level_asks_first_and_the_free_activity_works_once()
        {
            Ui.StartServer();
            Ui.Run(
                Ui.Login("pro", "pro123"),
                Open(),
                Ui.Do(() =>
                {
                    Assert.Equal("当前会员级别: 个人高级版会员 到期日: 2027年12月31日", Level());
                    Ui.Ctl<System.BOI.Forms.ComboBox>(form, "cmb_vip").SelectedIndex = 1;
                    Ui.Ctl<RadioButton>(form, "rb_m1").Checked = true;
                }),
                Ui.Submit(() => form, "8888", true),
                Ui.Expect("您已经是更高级别会员，继续将会降低用户级别，是否继续？", DialogResult.Yes),
                Ui.Expect("您续费后，此前的VIP期限将作废，是否继续？", DialogResult.No),
                Ui.Do(() => Assert.Equal(3, Convert.ToInt32(Ui.Server.User(1002)["userpower"]))),
                Ui.Post(() => Ui.Click(Ui.Ctl<System.BOI.Forms.LinkLabel>(form, "linkbtn_active"))),
                Ui.Expect("恭喜！兑换成功"),
                Ui.Do(() => Assert.Equal("当前会员级别: 个人高级版会员 到期日: 2028年1月31日", Level())),
                Ui.Post(() => Ui.Click(Ui.Ctl<System.BOI.Forms.LinkLabel>(form, "linkbtn_active"))),
                Ui.Expect("您已经参加过该活动"));
        }
    }
}
