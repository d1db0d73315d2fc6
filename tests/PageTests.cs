/*
 * Sends page commands to the main window through Ui.Page and CallFunction and checks their
 * effects: status text, clipboard, web navigation, hiding and restoring the web view, the version
 * notice, the progress bar, opening forms by name, launching programs, forced re-login, the
 * registration handoff and file upload. Each test starts the test server and logs in before it
 * issues commands. Commands that raise a message box or dialog go through Ui.Post, so that a later
 * Expect or ChooseFile step can answer them. The launch check reads stub-programs.log, which is
 * deleted first so that only lines from this run count.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CefSharp.WinForms;
using System.BOI.Common;
using System.BOI.Program;
using Xunit;

namespace RenreNor.Tests
{
    public class PageTests
    {
        [Fact]
        public void Page_commands_drive_the_main_window_and_open_windows_by_name()
        {
            Ui.StartServer();
            string log = Ui.StartupFile("stub-programs.log");
            File.Delete(log);
            WebView web = null;
            Ui.Run(
                Ui.Login("demo", "demo123"),
                Ui.Post(() => Ui.Page("showmsg", "页面消息")),
                Ui.Expect("页面消息"),
                Ui.Do(() =>
                {
                    web = Ui.Field<WebView>(Ui.Main, "webView1");
                    Ui.Page("Status_Text", "处理中");
                    Assert.Equal("处理中", Ui.Main.status_text.Text);
                    Ui.Page("copy", "复制的内容");
                    Assert.Equal("复制的内容", Clipboard.GetText());
                    Ui.Page("Web", "card.php?id=1");
                    Assert.Equal(Ui.Server.BaseUrl + "card.php?id=1", web.Address);
                    // disweb hides the web view, and ExecuteTag Main shows it again and takes it
                    // back to index.php.
                    Ui.Page("disweb", "");
                    Assert.False(web.Visible);
                    Ui.Page("ExecuteTag", "Main");
                    Assert.True(web.Visible);
                    Assert.Equal(Ui.Server.BaseUrl + "index.php", web.Address);
                    Ui.Page("newversion", "V2.2");
                    Assert.Equal("发现新版本: V2.2", Ui.Main.status_version.Text);
                    Assert.True(Ui.Main.status_version.Available);

                    // WebStatus picks its effect from the event type: Message sets the status
                    // text, and ProgressBar with a nonzero value shows the bar at that value.
                    Ui.Main.CallFunction("WebStatus", WebEventTypeTag.Message, "下载中");
                    Assert.Equal("下载中", Ui.Main.status_text.Text);
                    Ui.Main.CallFunction("WebStatus", WebEventTypeTag.ProgressBar, 40);
                    Assert.True(Ui.Main.status_progress.Available);
                    Assert.Equal(40, Ui.Main.status_progress.Value);
                    // A progress value of zero hides the bar again.
                    Ui.Main.CallFunction("WebStatus", WebEventTypeTag.ProgressBar, 0);
                    Assert.False(Ui.Main.status_progress.Available);

                    // Opening the same form twice must leave one MDI child, the one FormFind
                    // returns, and that child takes the main window's icon.
                    Ui.Page("FormOpen", "FormSetting0|1");
                    Ui.Page("FormOpen", "FormSetting0|1");
                    FormSetting0 setting = (FormSetting0)Ui.Main.CallFunction("FormFind", typeof(FormSetting0));
                    Assert.Same(setting, Ui.Main.MdiChildren.OfType<FormSetting0>().Single());
                    Assert.Same(Ui.Main.Icon, setting.Icon);
                    // The |-separated arguments after the form name reach FormInnerMsg, and here
                    // they make it load the message whose title is checked below.
                    Ui.Page("FormOpen", "FormInnerMsg|1|2");
                    FormInnerMsg msg = Ui.Find<FormInnerMsg>();
                    Assert.Equal("系统维护通知", Ui.Field<System.BOI.Forms.Label>(msg, "lab_title").Text);

                    // office passes the document name to the program seen in the log, and
                    // ExecuteProcess starts QiRunning.exe with -autorun.
                    Ui.Page("office", "合同.doc");
                    Ui.Page("ExecuteProcess", "");
                }),
                () => File.Exists(log) && File.ReadAllText(log).Contains("WINWORD.EXE 合同.doc") && File.ReadAllText(log).Contains("QiRunning.exe -autorun"));
        }

        [Fact]
        public void Relogin_and_regok_bring_back_the_login_dialog()
        {
            Ui.StartServer();
            Ui.Run(
                Ui.Login("demo", "demo123"),
                Ui.Post(() => Ui.Page("relogin", "")),
                () => Ui.Find<FormLoginNew>() != null,
                Ui.Do(() =>
                {
                    // The timeout notice is written to the status bar, and the login menu is shown
                    // again.
                    Assert.Equal("超时退出，请重新登录.", Ui.Main.status_text.Text);
                    Assert.True(Ui.Menu("用户登录").Available);
                    Ui.Find<FormLoginNew>().Close();
                }),
                () => Ui.Find<FormLoginNew>() == null,
                Ui.Post(() => Ui.Page("regok", "newuser|abcdef")),
                () => Ui.Find<FormLoginNew>() != null,
                Ui.Do(() =>
                {
                    Assert.Equal("newuser", INI.Load("Login", "Username", ""));
                    Assert.Equal("abcdef", INI.Load("Login", "Password", ""));
                    Assert.Equal("newuser", Ui.Find<FormLoginNew>().txt_user.Text);
                }));
        }

        [Fact]
        public void Upload_sends_the_chosen_file_with_the_session_returns_its_url_and_refuses_a_reply_outside_upload()
        {
            Ui.StartServer();
            string file = Path.Combine(Path.GetTempPath(), "renrenor-upload.txt");
            File.WriteAllText(file, "附件内容");
            object url = null;
            Ui.Run(
                Ui.Login("demo", "demo123"),
                Ui.Post(() => url = PD.frmMain.CallFunction("upload", "img")),
                Ui.ChooseFile(file),
                () => url != null,
                Ui.Do(() =>
                {
                    // The server stores the upload under upload/ with the user ID and the file
                    // name joined by an underscore.
                    Assert.Equal("upload/1001_renrenor-upload.txt", url);
                    Assert.Equal("附件内容", System.Text.Encoding.UTF8.GetString(Ui.Server.Uploads["upload/1001_renrenor-upload.txt"]));
                    // The chosen file's folder is remembered as UploadPath, with the trailing
                    // slash removed.
                    Assert.Equal(Path.GetTempPath().TrimEnd('/'), INI.Load("Web", "UploadPath", ""));
                }),
                Ui.Post(() => Ui.Page("upload", "img|images/")),
                Ui.ChooseFile(file),
                Ui.Expect("上传失败"));
        }
    }
}
