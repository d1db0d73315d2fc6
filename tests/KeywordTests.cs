/*
 * Tests the batch keyword dialog, opened from the main menu after the login form is closed. The
 * dialog joins word groups in the letter orders given by pattern lines, can drop each group's
 * first line as a title, and refuses a pattern that names an empty group. The test also opens the
 * dialog through a tag string and reads back the value handed over when it closes with OK.
 */
using System.Windows.Forms;
using Xunit;

namespace RenreNor.Tests
{
    public class KeywordTests
    {
        [Fact]
        public void Keyword_menu_combines_groups_by_pattern_and_refuses_an_empty_group()
        {
            Ui.StartServer();
            Form_Keyword dlg = null;
            object tag = null;
            Ui.Run(
                () => Ui.Find<FormLoginNew>() != null,
                Ui.Do(() => Ui.Find<FormLoginNew>().Close()),
                Ui.Post(() => Ui.Menu("关键词批量生成").PerformClick()),
                () => (dlg = Ui.Find<Form_Keyword>()) != null,
                Ui.Do(() =>
                {
                    // Pattern AB gives 2 × 2 = 4 words. The lowercase line acb gives A, C, B for 2
                    // × 1 × 2 = 4 more, so the letters are case-insensitive. The trailing line
                    // break in group B adds no empty word, giving 8 in all.
                    Ui.Ctl<TextBox>(dlg, "txt_keya").Text = "红色\r\n蓝色";
                    Ui.Ctl<TextBox>(dlg, "txt_keyb").Text = "衬衫\r\n裤子\r\n";
                    Ui.Ctl<TextBox>(dlg, "txt_keyc").Text = "男款";
                    Ui.Ctl<TextBox>(dlg, "txt_scfs").Text = "AB\r\nacb";
                    Ui.Ctl<Button>(dlg, "btn_create").PerformClick();
                    Assert.Equal(new[] { "红色衬衫", "红色裤子", "蓝色衬衫", "蓝色裤子", "红色男款衬衫", "红色男款裤子", "蓝色男款衬衫", "蓝色男款裤子" },
                        Ui.Ctl<TextBox>(dlg, "txt_result").Lines);
                    Assert.Equal("共生成8个关键词", Ui.Ctl<Label>(dlg, "lab_total").Text);

                    // First lines as titles, and no pattern: every group that has words, in order.
                    Ui.Ctl<TextBox>(dlg, "txt_keya").Text = "颜色\r\n红色\r\n蓝色";
                    Ui.Ctl<TextBox>(dlg, "txt_keyb").Text = "款式\r\n衬衫";
                    Ui.Ctl<TextBox>(dlg, "txt_keyc").Text = "";
                    Ui.Ctl<TextBox>(dlg, "txt_scfs").Text = "";
                    // With titles on, 颜色 and 款式 are dropped, leaving 2 × 1 = 2 words.
                    Ui.Ctl<CheckBox>(dlg, "chk_title").Checked = true;
                    Ui.Ctl<Button>(dlg, "btn_create").PerformClick();
                    Assert.Equal(new[] { "红色衬衫", "蓝色衬衫" }, Ui.Ctl<TextBox>(dlg, "txt_result").Lines);
                    Assert.Equal("共生成2个关键词", Ui.Ctl<Label>(dlg, "lab_total").Text);
                    // Group D is empty, so AD is refused and the earlier result stays, as the
                    // unchanged total of 2 shows.
                    Ui.Ctl<TextBox>(dlg, "txt_scfs").Text = "AD";
                }),
                Ui.Post(() => Ui.Ctl<Button>(dlg, "btn_create").PerformClick()),
                Ui.Expect("生成方式AD用到的D组没有关键词"),
                Ui.Do(() =>
                {
                    Assert.Equal("共生成2个关键词", Ui.Ctl<Label>(dlg, "lab_total").Text);
                    // The dialog is closed first so that the next lookup can only find the one the
                    // tag opens.
                    dlg.Close();
                }),
                () => Ui.Find<Form_Keyword>() == null,
                // A dialog opened by a tag that closes with OK hands back its Tag.
                Ui.Post(() => tag = Ui.Main.ExecuteTag("FormDialog|Form_Keyword|红色")),
                () => (dlg = Ui.Find<Form_Keyword>()) != null,
                Ui.Do(() => dlg.DialogResult = DialogResult.OK),
                () => tag != null,
                Ui.Do(() => Assert.Equal("红色", tag)));
        }
    }
}
