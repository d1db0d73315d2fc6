/*
 * Tests login through FormLoginNew against the stub server. A successful login loads the member's
 * funds, points, powers and VIP date into the client and writes the login to the INI file. Short
 * input and a wrong password are refused. A saved auto-login counts down and then either logs in
 * or is cancelled. AssertMenus checks the menu state a login switches: the login and reg items are
 * available only while logged out, and the main and yhzx items only while logged in.
 */
using System;
using System.Windows.Forms;
using CefSharp.WinForms;
using System.BOI.Common;
using System.BOI.Program;
using Xunit;

namespace RenreNor.Tests
{
    public class LoginTests
    {
        private static void AssertMenus(bool logined)
        {
            Assert.Equal(!logined, Ui.Field<ToolStripMenuItem>(Ui.Main, "ToolStripMenuItem_login").Available);
            Assert.Equal(!logined, Ui.Field<ToolStripMenuItem>(Ui.Main, "ToolStripMenuItem_reg").Available);
            Assert.Equal(logined, Ui.Field<ToolStripMenuItem>(Ui.Main, "ToolStripMenuItem_main").Available);
            Assert.Equal(logined, Ui.Field<ToolStripMenuItem>(Ui.Main, "ToolStripMenuItem_yhzx").Available);
        }

        [Fact]
        public void Login_loads_the_member_and_keeps_the_login_in_the_ini()
        {
            Ui.StartServer();
            Ui.Run(
                () => Ui.Find<FormLoginNew>() != null,
                Ui.Do(() => Ui.Ctl<CheckBox>(Ui.Find<FormLoginNew>(), "chk_autologin").Checked = true),
                Ui.Login("pro", "pro123"),
                Ui.Do(() =>
                {
                    AssertMenus(true);
                    Assert.Equal("已成功登录.", Ui.Main.status_text.Text);
                    Assert.Equal("服务器: 官网服务器", Ui.Main.status_server.Text);
                    // ID 1002 is the uid from the login reply. Funds 500, 20000 points, userpower
                    // 3 and agentpower 1 come from the server's record for pro through getuserinfo
                    // and getuserinfoext.
                    Assert.Equal(1002, PD.User.ID);
                    Assert.True(Ui.SessionAlive(PD.User.ID, PD.User.OnlineID, PD.User.SID));
                    Assert.Equal(500m, PD.User.Funds);
                    Assert.Equal(20000, PD.User.Points);
                    Assert.Equal(3, PD.User.Attrib.userpower);
                    Assert.Equal(1, PD.User.Attrib.agentpower);
                    Assert.Equal(new DateTime(2027, 12, 31), PD.User.VIPExpDate);
                    // Only auto-login was checked, yet saveuser is also stored as true. The
                    // password is kept as the 32-character string below, not as the typed pro123.
                    Assert.Equal("pro", INI.Load("Login", "Username", ""));
                    Assert.Equal("24cbdac1d570bd4489758ccb9b8c23c8", INI.Load("Login", "Password", ""));
                    Assert.True(INI.Load("Login", "saveuser", false));
                    Assert.True(INI.Load("Login", "autologin", false));
                    WebView web = Ui.Field<WebView>(Ui.Main, "webView1");
                    Assert.True(web.Visible);
                    // The web view opens index.php under the server's base URL, the /hy/ path on
                    // the stub's port.
                    Assert.Equal(Ui.Server.BaseUrl + "index.php", web.Address);
                }));
        }

        [Fact]
        public void Login_refuses_short_input_and_a_wrong_password_and_keeps_the_password_only_when_asked()
        {
            Ui.StartServer();
            FormLoginNew login = null;
            // Each submit step fills both boxes and schedules the click, so a refused attempt can
            // be followed by another with new values.
            Func<string, string, Func<bool>> submit = (user, pass) => Ui.Do(() =>
            {
                login.txt_user.Text = user;
                login.txt_pass.Text = pass;
                Ui.Later(() => Ui.Ctl<Button>(login, "btn_submit").PerformClick());
            });
            // Neither de nor demo1 is empty, yet both are refused: two characters are too few for
            // a user name and five too few for a password. Only wrong-pass reaches the server,
            // whose failed MD5 check returns 用户名或密码错误 (wrong user name or password).
            Ui.Run(
                () => (login = Ui.Find<FormLoginNew>()) != null,
                submit("de", "demo123"),
                Ui.Expect("请输入用户名"),
                submit("demo", "demo1"),
                Ui.Expect("请输入密码"),
                submit("demo", "wrong-pass"),
                Ui.Expect("用户名或密码错误"),
                Ui.Do(() =>
                {
                    // A failed login leaves the same form open and the menus in the logged-out
                    // state.
                    Assert.False(PD.User.Logined);
                    Assert.Same(login, Ui.Find<FormLoginNew>());
                    AssertMenus(false);
                    login.Close();
                }),
                () => Ui.Find<FormLoginNew>() == null,
                Ui.Do(() => Assert.Equal("请登录或注册新用户.", Ui.Main.status_text.Text)),
                Ui.Post(() => Ui.Menu("用户登录").PerformClick()),
                Ui.Login("demo", "demo123"),
                Ui.Do(() =>
                {
                    // Logging in without the save options keeps the user name but writes an empty
                    // password and saveuser false.
                    Assert.Equal("demo", INI.Load("Login", "Username", ""));
                    Assert.Equal("", INI.Load("Login", "Password", ""));
                    Assert.False(INI.Load("Login", "saveuser", false));
                }));
        }

        [Fact]
        public void Saved_auto_login_counts_down_and_logs_in_and_cancel_stops_it()
        {
            Ui.StartServer();
            // The INI is seeded with a saved user, a stored password and both flags on, so the
            // login form counts down from three seconds and logs in as 1001 without a click.
            INI.Save("Login", "Username", "demo", true);
            INI.Save("Login", "Password", "6094021642dd1cb74b274bde461d6ec3", true);
            INI.Save("Login", "saveuser", true);
            INI.Save("Login", "autologin", true);
            Ui.Run(
                () => Ui.Find<FormLoginNew>() != null && Ui.Ctl<Button>(Ui.Find<FormLoginNew>(), "btn_submit").Text == "3秒后自动登录",
                () => PD.User.Logined && Ui.Find<FormLoginNew>() == null,
                Ui.Do(() => Assert.Equal(1001, PD.User.ID)));
            FormLoginNew login = null;
            // The form comes back with its countdown and is cancelled through the 取消 (cancel)
            // link. The 4000 ms wait outlasts the three-second countdown, so a login would have
            // happened by then had the cancel not stopped it. The button then reads 登  录 again.
            Ui.Run(
                () => (login = Ui.Find<FormLoginNew>()) != null && Ui.Ctl<Button>(login, "btn_submit").Text == "3秒后自动登录",
                Ui.Do(() => Ui.ClickLink(login, "取消")),
                Ui.Wait(4000),
                Ui.Do(() =>
                {
                    Assert.False(PD.User.Logined);
                    Assert.Equal("登  录", Ui.Ctl<Button>(login, "btn_submit").Text);
                }));
        }
    }
}
