/*
 * Checks the state right after start. The login dialog appears only after more than 900 ms, and by
 * then the main window has its title, icon and background, only the logged-out menus and server
 * status, and no Error.log.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace RenreNor.Tests
{
    public class StartTests
    {
        [Fact]
        public void Start_shows_the_product_and_opens_the_login_dialog_a_second_later()
        {
            Ui.StartServer();
            DateTime started = DateTime.Now;
            Ui.Run(
                () => Ui.Find<FormLoginNew>() != null,
                Ui.Do(() =>
                {
                    Assert.True(DateTime.Now - started > TimeSpan.FromMilliseconds(900));
                    Assert.Equal("关键词批量生成软件 V2.1", Ui.Main.Text);
                    Assert.NotNull(Ui.Main.Icon);
                    Assert.NotNull(Ui.Main.BackgroundImage);
                    MenuStrip menu = Ui.Field<MenuStrip>(Ui.Main, "menuStrip_Main");
                    // Only these three menu items may be available, in this order.
                    Assert.Equal(new[] { "用户登录", "注册新用户", "关键词批量生成" }, menu.Items.Cast<ToolStripItem>().Where(m => m.Available).Select(m => m.Text));
                    Assert.Equal("服务器: 未登录", Ui.Main.status_server.Text);
                    Assert.False(File.Exists(Ui.StartupFile("Error.log")));
                }));
        }
    }
}
