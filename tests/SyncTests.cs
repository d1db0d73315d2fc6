/*
 * Exercises the file sync form: access by member level, the checks on each source and target pair,
 * the copy with its statistics, log file and server report, and saving, clearing and reopening
 * tasks. The form is held in a static field that Open sets and that Ctl and AddPair read, so Open
 * must come before them in each sequence. Dir gives each test an empty folder under the temp path.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace RenreNor.Tests
{
    public class SyncTests
    {
        /// <summary>
        /// This is null until the Open step runs, and it is replaced on each open.
        /// </summary>
        private static Form_SyncFile form;

        private static T Ctl<T>(string name) where T : Control
        {
            return Ui.Ctl<T>(form, name);
        }

        private static Func<bool> Open()
        {
            return Ui.Do(() =>
            {
                form = Ui.Open<Form_SyncFile>();
            });
        }

        /// <summary>
        /// Deletes the folder with its contents and creates it again, so each run starts empty.
        /// </summary>
        private static string Dir(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "renrenor-sync", name);
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
            Directory.CreateDirectory(dir);
            return dir;
        }

        private static Func<bool> AddPair(string source, string target)
        {
            return Ui.Do(() =>
            {
                Ctl<TextBox>("txt_path1").Text = source;
                Ctl<TextBox>("txt_path2").Text = target;
                // The click is deferred with Ui.Later because a refused pair raises a message box
                // that the next Expect step answers.
                Ui.Later(() => Ctl<Button>("btn_selsub").PerformClick());
            });
        }

        [Fact]
        public void File_sync_is_refused_below_the_professional_level()
        {
            Ui.StartServer();
            // The lee account is below the professional level, so opening the form by name shows
            // the refusal and leaves no form open.
            Ui.Run(
                Ui.Login("lee", "lee123"),
                Ui.Post(() => Ui.Page("FormOpen", "Form_SyncFile|1")),
                Ui.Expect("您不是专业版会员，不能使用该功能。请联系客服升级会员权限。"),
                () => Ui.Find<Form_SyncFile>() == null);
        }

        [Fact]
        public void File_sync_copies_new_resized_and_retimed_files_and_skips_the_rest()
        {
            Ui.StartServer();
            string src = Dir("src"), dest = Dir("dest"), log = Ui.StartupFile("copy.txt");
            File.Delete(log);
            DateTime old = new DateTime(2026, 1, 1, 8, 0, 0);
            // a.txt exists only in the source; b.txt differs in size; c.txt has the same
            // nine-character length but an older source time; d.txt is an identical copy with
            // equal times; and f.log and the skip folder are excluded further down.
            foreach (string name in new[] { "a.txt", "b.txt", "c.txt", "d.txt", "f.log" }) File.WriteAllText(Path.Combine(src, name), "new " + name);
            Directory.CreateDirectory(Path.Combine(src, "skip"));
            File.WriteAllText(Path.Combine(src, "skip", "e.txt"), "skip");
            File.WriteAllText(Path.Combine(dest, "b.txt"), "old, longer b.txt");
            File.WriteAllText(Path.Combine(dest, "c.txt"), "old c.txt");
            File.Copy(Path.Combine(src, "d.txt"), Path.Combine(dest, "d.txt"));
            foreach (string name in new[] { "c.txt", "d.txt" }) File.SetLastWriteTime(Path.Combine(src, name), old);
            File.SetLastWriteTime(Path.Combine(dest, "d.txt"), old);
            Ui.Run(
                Ui.Login("pro", "pro123"),
                Open(),
                AddPair(src, ""),
                Ui.Expect("请添加目标文件夹"),
                AddPair(src, src),
                Ui.Expect("源文件夹和目标文件夹不能相同"),
                AddPair(src + "-missing", dest),
                Ui.Expect("源文件夹不存在"),
                AddPair("", dest),
                Ui.Expect("源文件夹不存在"),
                AddPair(src, Path.Combine(src, "inner")),
                Ui.Expect("目标文件夹不能在源文件夹内"),
                AddPair(src, dest),
                Ui.Do(() =>
                {
                    // With both checks on, b.txt is copied for its size and c.txt for its time,
                    // while d.txt counts as consistent and is not copied.
                    Ctl<CheckBox>("chk_upsize").Checked = true;
                    Ctl<CheckBox>("chk_update").Checked = true;
                    Ctl<TextBox>("txt_sub").Text = Path.Combine(src, "skip") + Environment.NewLine + Path.Combine(src, "f.log");
                    Ctl<Button>("btn_start").PerformClick();
                    string total = ((ToolStripStatusLabel)Ctl<StatusStrip>("statusStrip1").Items["lab_total"]).Text;
                    Assert.StartsWith("执行完成", total);
                    Assert.EndsWith("统计: 文件一致[1],新建[1],大小不一致[1],时间不一致[1],拷贝失败[0]", total);
                    foreach (string name in new[] { "a.txt", "b.txt", "c.txt", "d.txt" })
                        Assert.Equal("new " + name, File.ReadAllText(Path.Combine(dest, name)));
                    // d.txt was not rewritten, so its old write time is kept.
                    Assert.Equal(old, File.GetLastWriteTime(Path.Combine(dest, "d.txt")));
                    Assert.False(File.Exists(Path.Combine(dest, "f.log")));
                    Assert.False(Directory.Exists(Path.Combine(dest, "skip")));
                    // copy.txt holds one line for each copied file: a, b and c.
                    Assert.Equal(3, File.ReadAllLines(log).Length);
                    Assert.Contains(Path.Combine(src, "a.txt"), File.ReadAllText(log));
                    var report = Ui.Server.SyncReports.Single();
                    // The server report counts one consistent file, three copies and one pair, and
                    // names the pair as source➤target.
                    Assert.Equal(new[] { "1", "3", "1", src + "➤" + dest }, new[] { report["nofile"], report["cpfile"], report["pathcnt"], report["path"] });

                    ListBox lines = Ctl<ListBox>("lb_log");
                    // Selecting the log line for a.txt lets the context menu copy that line and
                    // append its path to the exclusion list.
                    lines.SelectedIndex = lines.Items.Cast<string>().ToList().FindIndex(l => l.EndsWith("a.txt|已新建."));
                    Ui.Field<ToolStripMenuItem>(form, "ToolStripMenuItem_copy").PerformClick();
                    Assert.Equal(src + "\\a.txt|已新建.", Clipboard.GetText());
                    Ui.Field<ToolStripMenuItem>(form, "ToolStripMenuItem_copyadd").PerformClick();
                    Assert.EndsWith(Environment.NewLine + src + "\\a.txt", Ctl<TextBox>("txt_sub").Text);
                }));
        }

        [Fact]
        public void Sync_tasks_are_saved_opened_and_cleared()
        {
            Ui.StartServer();
            string src = Dir("src"), dest = Dir("dest"), task = Path.Combine(Dir("task"), "backup.task");
            Ui.Run(
                Ui.Login("pro", "pro123"),
                Open(),
                AddPair(src, dest),
                AddPair(dest, src),
                Ui.Do(() =>
                {
                    Ctl<CheckBox>("chk_update").Checked = true;
                    Ctl<TextBox>("txt_sub").Text = "/tmp/a" + Environment.NewLine + "/tmp/b";
                    ListBox pairs = Ctl<ListBox>("lb_path");
                    pairs.SelectedIndex = 1;
                    // Deleting the selected second pair leaves only src➤dest.
                    Ui.Field<ToolStripMenuItem>(form, "toolStripMenuItem1_delpath").PerformClick();
                    Assert.Equal(new[] { src + "➤" + dest }, pairs.Items.Cast<string>());
                }),
                Ui.Post(() => Ui.Field<ToolStripMenuItem>(form, "ToolStripMenuItem_save").PerformClick()),
                Ui.ChooseFile(task),
                () => File.Exists(task),
                Ui.Post(() => Ui.Field<ToolStripMenuItem>(form, "ToolStripMenuItem_new").PerformClick()),
                Ui.Expect("是否新建任务？", DialogResult.Yes),
                Ui.Do(() =>
                {
                    Assert.Empty(Ctl<ListBox>("lb_path").Items);
                    Assert.Equal("", Ctl<TextBox>("txt_sub").Text);
                    Assert.False(Ctl<CheckBox>("chk_update").Checked);
                }),
                Ui.Post(() => Ui.Field<ToolStripMenuItem>(form, "ToolStripMenuItem_open").PerformClick()),
                Ui.ChooseFile(task),
                () => Ctl<ListBox>("lb_path").Items.Count == 1,
                Ui.Do(() =>
                {
                    Assert.Equal(src + "➤" + dest, Ctl<ListBox>("lb_path").Items[0]);
                    Assert.Equal("/tmp/a" + Environment.NewLine + "/tmp/b", Ctl<TextBox>("txt_sub").Text);
                    Assert.True(Ctl<CheckBox>("chk_update").Checked);
                    Assert.False(Ctl<CheckBox>("chk_upsize").Checked);
                }));
        }
    }
}
