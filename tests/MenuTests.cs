/*
 * Runs the main window's menus through a logged-in session and checks the web view address that
 * each menu or page command leaves. It then checks that the exit menu ends the session on the
 * server, hides the logged-in menus, closes every MDI child and brings back the login dialog. The
 * user's ID, online ID and SID are captured on the UI thread while logged in. After the second
 * login the same three values are captured again and checked once Ui.Run has returned.
 */
using System.Linq;
using System.Windows.Forms;
using CefSharp.WinForms;
using System.BOI.Program;
using Xunit;

namespace RenreNor.Tests
{
    public class MenuTests
    {
        [Fact]
        public void Menus_load_pages_and_exit_logs_out_and_closes_the_windows()
        {
            Ui.StartServer();
            // These are kept outside the lambdas so that later steps and the final assertion can
            // ask the server about a session after PD.User has been logged out.
            int uid = 0, oid = 0;
            string sid = null;
            WebView web = null;
            Ui.Run(
                Ui.Login("demo", "demo123"),
                Ui.Do(() =>
                {
                    web = Ui.Field<WebView>(Ui.Main, "webView1");
                    uid = PD.User.ID;
                    oid = PD.User.OnlineID;
                    sid = PD.User.SID;
                    Ui.Menu("修改密码").PerformClick();
                    // The password page carries the user ID in its query, which is 1001 for the
                    // demo account.
                    Assert.Equal(Ui.Server.BaseUrl + "password.php?uid=1001", web.Address);
                    Ui.Menu("首页").PerformClick();
                    Assert.Equal(Ui.Server.BaseUrl + "index.php", web.Address);
                    // FormOpen opens the form named before the | as an MDI child, and exiting the
                    // system later has to close it.
                    Ui.Page("FormOpen", "FormSetting0|1");
                    Assert.Single(Ui.Main.MdiChildren.OfType<FormSetting0>());
                }),
                Ui.Post(() => Ui.Menu("升级软件").PerformClick()),
                Ui.Expect("已经是最新版本"),
                Ui.Post(() => Ui.Menu("退出系统").PerformClick()),
                () => Ui.Find<FormLoginNew>() != null,
                Ui.Do(() =>
                {
                    Assert.False(PD.User.Logined);
                    // The old session must also be dead on the server, not only flagged as logged
                    // out on the client.
                    Assert.False(Ui.SessionAlive(uid, oid, sid));
                    Assert.True(Ui.Menu("用户登录").Available);
                    Assert.False(Ui.Menu("首页").Available);
                    Assert.Empty(Ui.Main.MdiChildren);
                    Ui.ClickLink(Ui.Find<FormLoginNew>(), "新用户注册");
                    Assert.Equal(Ui.Server.BaseUrl + "register.php?hyid=1", web.Address);
                    // Loading index.php between the two register actions keeps the second URL
                    // check from passing on the address left by the registration link.
                    Ui.Page("Web", "index.php");
                    Ui.Menu("注册新用户").PerformClick();
                    Assert.Equal(Ui.Server.BaseUrl + "register.php?hyid=1", web.Address);
                }),
                () => Ui.Find<FormLoginNew>() == null,
                Ui.Post(() => Ui.Menu("用户登录").PerformClick()),
                Ui.Login("demo", "demo123"),
                Ui.Do(() =>
                {
                    uid = PD.User.ID;
                    oid = PD.User.OnlineID;
                    sid = PD.User.SID;
                }));
            // This runs after Ui.Run returns, and the session from the second login is expected to
            // be gone as well.
            Assert.False(Ui.SessionAlive(uid, oid, sid));
        }
    }
}
