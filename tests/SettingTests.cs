/*
 * Covers the settings form, the loading overlay and the inner message form. The timeout test runs
 * Ui.Run twice. The first run saves a web timeout, and then PD.Timeout_Web is overwritten so that
 * the second run, which starts with the login dialog, can show that the value was read back from
 * the INI. Raise calls Form's protected event methods by reflection where nothing else would
 * trigger them.
 */
using System.IO;
using System.Windows.Forms;
using System.BOI.Common;
using System.BOI.Program;
using Xunit;

namespace RenreNor.Tests
{
    public class SettingTests
    {
        private static void Raise(Form form, string method)
        {
            // Looks up a non-public instance method of Form by name and invokes it with
            // EventArgs.Empty, so it suits only methods that take a single EventArgs.
            typeof(Form).GetMethod(method, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(form, new object[] { System.EventArgs.Empty });
        }

        [Fact]
        public void Web_timeout_is_kept_and_read_at_the_next_start_and_reset_deletes_the_settings()
        {
            Ui.StartServer();
            FormSetting0 form = null;
            Ui.Run(
                Ui.Login("demo", "demo123"),
                Ui.Do(() =>
                {
                    form = Ui.Open<FormSetting0>();
                    Assert.Equal(5000, Ui.Ctl<NumericUpDown>(form, "nd_1").Value);
                    Ui.Ctl<NumericUpDown>(form, "nd_1").Value = 7000;
                    // Submitting disposes the form, and the browser timeout is stored as twice the
                    // web timeout, 14000 for 7000.
                    Ui.Ctl<Button>(form, "btn_submit").PerformClick();
                    Assert.True(form.IsDisposed);
                    Assert.Equal(7000, PD.Timeout_Web);
                    Assert.Equal(14000, PD.Timeout_WebBrowser);
                    Assert.Equal("7000", INI.Load("CommonSet", "Timeout_Web", ""));
                    Assert.Equal("14000", INI.Load("CommonSet", "Timeout_WebBrowser", ""));
                }));
            // This is overwritten so that 7000 in the next run can only have come from the saved
            // setting.
            PD.Timeout_Web = 1;
            Ui.Run(
                () => Ui.Find<FormLoginNew>() != null,
                Ui.Do(() => Ui.Find<FormLoginNew>().Close()),
                () => Ui.Find<FormLoginNew>() == null,
                Ui.Do(() =>
                {
                    Assert.Equal(7000, PD.Timeout_Web);
                    // A settings XML is written so that the reset can be shown to delete it
                    // together with Application.ini.
                    File.WriteAllText(Ui.StartupFile("Setting_Main.xml"), "<Setting />");
                    Ui.Ctl<Button>(Ui.Open<FormSetting0>(), "btn_reset").PerformClick();
                    Assert.False(File.Exists(Ui.StartupFile("Application.ini")));
                    Assert.False(File.Exists(Ui.StartupFile("Setting_Main.xml")));
                }));
        }

        [Fact]
        public void Loading_overlay_covers_the_main_window_and_cycles_its_dots_while_active()
        {
            Ui.StartServer();
            FormLoading form = null;
            string text = null;
            Ui.Run(
                Ui.Login("demo", "demo123"),
                Ui.Do(() =>
                {
                    form = Ui.Open<FormLoading>();
                    // Xvfb runs no window manager, which would report the activation.
                    Raise(form, "OnActivated");
                }),
                () => Ui.Ctl<Label>(form, "lab_msg").Text == "正在处理, 请等待 ...",
                () => Ui.Ctl<Label>(form, "lab_msg").Text == "正在处理, 请等待 .....",
                () => Ui.Ctl<Label>(form, "lab_msg").Text == "正在处理, 请等待 .",
                Ui.Do(() =>
                {
                    // The overlay takes the main window's location and size.
                    Assert.Equal(Ui.Main.Location, form.Location);
                    Assert.Equal(Ui.Main.Size, form.Size);
                    Raise(form, "OnDeactivate");
                }),
                Ui.Wait(300),
                Ui.Do(() => text = Ui.Ctl<Label>(form, "lab_msg").Text),
                Ui.Wait(2500),
                Ui.Do(() => Assert.Equal(text, Ui.Ctl<Label>(form, "lab_msg").Text)));
        }

        [Fact]
        public void Inner_message_opened_by_name_shows_a_message_and_answers_false_for_none()
        {
            Ui.StartServer();
            Ui.Run(
                Ui.Login("demo", "demo123"),
                Ui.Do(() =>
                {
                    FormInnerMsg msg = Ui.Open<FormInnerMsg>();
                    // LoadMsg fills the title and text and returns true for a message the server
                    // has, and returns false for an unknown ID such as 99.
                    Assert.True(msg.LoadMsg(1));
                    Assert.Equal("欢迎使用", Ui.Field<Label>(msg, "lab_title").Text);
                    Assert.Equal("欢迎使用关键词批量生成软件，如有问题请联系客服。", Ui.Field<TextBox>(msg, "txt_msg").Text);
                    Assert.False(msg.LoadMsg(99));
                }));
        }
    }
}
