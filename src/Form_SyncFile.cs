/*
 * Mirrors folder pairs one way: each pair is held as "source➤target" in the path list, and a run
 * walks each source tree, copying files that are missing in the target or, depending on two
 * checkboxes, differ in size or modification time. A shared SyncSetting holds the pairs, the
 * exclusion prefixes and both flags; SetSetting copies the controls into it, FillSetting copies a
 * loaded one back, and the task menu saves or loads it as XML. Run counters in copycnt are reset
 * per run and reported to the status bar and a remote request. Log lines can be copied or turned
 * into exclusions.
 */
using System;
using System.BOI.Common;
using System.BOI.Forms;
using System.BOI.Program;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Web;
using System.Windows.Forms;

namespace RenreNor {
    public partial class Form_SyncFile : System.BOI.Forms.Form {
        /// <summary>
        /// The current task settings; replaced on new and open, and rebuilt from the controls by
        /// SetSetting before every save or run.
        /// </summary>
        private SyncSetting set;
        private _Plam thisplam;
        private StrParam data = new StrParam();

        public Form_SyncFile() {
            InitializeComponent();
        }

        /// <summary>
        /// Reads the saved form data and the Tag value, then closes the form at once when the
        /// user's power level is below 3; otherwise it starts an empty task.
        /// </summary>
        private void Form_Load(object sender, EventArgs e) {
            data.String = INI.Load("FormData", this.Name, "");
            thisplam = (_Plam)Convert.ToInt32(this.Tag);
            data.SetParam("__plam", (int)thisplam);
            UserForm.ChangeUI(this, null, thisplam);
            if (PD.User.Attrib.userpower < 3) {
                CommonForm.ShowMessage("您不是专业版会员，不能使用该功能。请联系客服升级会员权限。");
                Close();
                return;
            }

            // A null EventArgs makes the new-task handler skip its confirmation prompt, so the
            // form opens on a blank task without asking.
            ToolStripMenuItem_new_Click(sender, null);
        }

        private void btn_start_Click(object sender, EventArgs e) {
            // Pulls the current list, exclusions and flags into set first, so the run uses what is
            // on screen even if the task was never saved.
            if (!SetSetting())
                return;
            if (set.Path.Length == 0) {
                ShowMessage("请至少设置一组待同步文件夹");
                return;
            }

            // The button stays disabled for the whole run and is re-enabled in finally even if the
            // walk throws, so clicks processed by DoEvents cannot start a second run inside this
            // one.
            btn_start.Enabled = false;
            lb_log.Visible = true;
            DateTime start = DateTime.Now;
            try {
                lb_log.Items.Clear();
                // Counter slots: 0 unchanged files, 1 newly created, 2 size mismatch, 3 time or
                // hash mismatch, 4 failed copies; a failed file is counted both in its reason slot
                // and in slot 4.
                copycnt[0] = 0;
                copycnt[1] = 0;
                copycnt[2] = 0;
                copycnt[3] = 0;
                copycnt[4] = 0;
                foreach (string path in set.Path) {
                    // Entries that do not split into exactly two non-empty parts are skipped
                    // without a message, for example an entry with no arrow.
                    string[] pathdir = path.Split(new string[] { "➤" }, StringSplitOptions.RemoveEmptyEntries);
                    if (pathdir.Length == 2) {
                        syncdir(pathdir[0], pathdir[1]);
                    }
                }

                var reqstr_ = $"path={HttpUtility.UrlEncode(string.Join(",", set.Path))}";
                var json = new JSON();
                // Reports the run to the remote toolsyncfile function: unchanged files as nofile,
                // the sum of slots 1 to 4 as cpfile, the elapsed seconds and the pair count, with
                // the URL-encoded, comma-joined pair list sent separately.
                UserForm.RequestFuncPHP("toolsyncfile", $"nofile={copycnt[0]}&cpfile={copycnt[1] + copycnt[2] + copycnt[3] + copycnt[4]}&span={(DateTime.Now - start).TotalSeconds}&pathcnt={set.Path.Length}", reqstr_, ref json);
                lab_total.Text = $"执行完成 用时:{CommonFunction.ConvertSec2Text((long)(DateTime.Now - start).TotalSeconds, "瞬间完成")} 统计: 文件一致[{ copycnt[0] }],新建[{ copycnt[1] }],大小不一致[{ copycnt[2] }],时间不一致[{ copycnt[3] }],拷贝失败[{ copycnt[4] }]";
            } catch (Exception ex) {
                // Any exception from the walk, such as access denied on GetFiles or
                // CreateDirectory, ends the whole run here, so later pairs are not processed.
                lab_total.Text = $"出现错误:{ex.Message}";
            } finally {
                btn_start.Enabled = true;
            }
        }

        /// <summary>
        /// Appends one line to the run log, keeping the view pinned to the bottom only if it was
        /// already showing the last rows.
        /// </summary>
        private void ItemAdd(string msg) {
            // Once more than 1000 lines are held, all earlier lines are dropped before adding the
            // new one.
            if (lb_log.Items.Count > 1000) {
                lb_log.Items.Clear();
            }

            bool autoscroll = false;
            // The list counts as scrolled to the end when its top row equals item count minus
            // visible rows; with a 150-pixel height and 15-pixel items (10 rows) and 40 items,
            // that is TopIndex 30.
            if (lb_log.TopIndex == lb_log.Items.Count - lb_log.Height / lb_log.ItemHeight) {
                autoscroll = true;
            }

            lb_log.Items.Add(msg);
            if (autoscroll) {
                lb_log.TopIndex = lb_log.Items.Count - lb_log.Height / lb_log.ItemHeight;
            }

            // The sync runs on the UI thread, so pumping messages here lets the log and status bar
            // repaint between files.
            Application.DoEvents();
        }

        /// <summary>
        /// Returns true when a path begins with any exclusion entry; it is a case-sensitive string
        /// prefix test, so an entry also matches every longer path that starts with the same
        /// characters.
        /// </summary>
        bool chksub(string file) {
            foreach (string sdir in set.Pathsub) {
                if (file.StartsWith(sdir)) {
                    return true;
                }
            }
            return false;
        }
        private int[] copycnt = new int[5];
        /// <summary>
        /// Recursively copies one source directory into dest: files first, then each subdirectory
        /// into the same-named child of dest, and finally logs the source path once its subtree is
        /// done. Missing or excluded sources return before anything is created in the target.
        /// </summary>
        private void syncdir(string source, string dest) {
            DirectoryInfo dir = new DirectoryInfo(source);
            if (!dir.Exists) {
                return;
            }
            DirectoryInfo dirdest = new DirectoryInfo(dest);
            if (chksub(source)) {
                return;
            }

            // CreateDirectory also creates any missing parent folders of dest.
            if (!dirdest.Exists) {
                Directory.CreateDirectory(dest);
            }
            //同步文件 
            FileInfo[] files = dir.GetFiles("*.*");
            //逐个文件处理
            foreach (FileInfo file in files) {
                if (chksub(file.FullName)) {
                    continue;
                }

                // Decision order: a missing target always copies; otherwise a size difference
                // copies only when size checking is on; otherwise, with time checking on, a
                // different last-write time copies. With both checks off, existing targets are
                // never overwritten and count as unchanged.
                bool bcopy = false;
                FileInfo destFile = new FileInfo(dest + "\\" + file.Name);
                //判断文件是否在目标文件夹中存在，如果不存在，则无条件拷过去  
                if (!destFile.Exists) {
                    bcopy = true;
                    copycnt[1]++;
                    ItemAdd($"{source}\\{file.Name}|已新建.");
                } else if (set.Up_size && file.Length != destFile.Length) {
                    //判断文件大小|修改日期，如果不一样，则拷过去 
                    bcopy = true;
                    copycnt[2]++;
                    ItemAdd($"{source}\\{file.Name}|文件大小不一致 已拷贝.");
                } else if (set.Up_date) {
                    bool bcause = false;
                    try {
                        if (file.LastWriteTime != destFile.LastWriteTime) {
                            bcopy = true;
                            copycnt[3]++;
                            ItemAdd($"{source}\\{file.Name}|文件修改时间不一致 已拷贝.");
                        }
                    } catch {
                        bcause = true;
                    }

                    // If reading either timestamp threw, both files are hashed with the default
                    // HashAlgorithm and copied when the hex strings differ; this outcome is
                    // counted in the time-mismatch slot.
                    if (bcause) {
                        HashAlgorithm algorithm = HashAlgorithm.Create();
                        FileStream source_stream = new FileStream(file.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                        byte[] source_hash = algorithm.ComputeHash(source_stream);
                        source_stream.Close();

                        FileStream dest_stream = new FileStream(destFile.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                        byte[] dest_hash = algorithm.ComputeHash(dest_stream);
                        dest_stream.Close();

                        if (BitConverter.ToString(source_hash) != BitConverter.ToString(dest_hash)) {
                            bcopy = true;
                            copycnt[3]++;
                            ItemAdd($"{source}\\{file.Name}|文件哈希不一致 已拷贝.");
                        }
                    }
                }

                if (bcopy) {
                    try {
                        // Overwrites the target; dest is joined with a backslash, so paths assume
                        // Windows separators.
                        File.Copy(file.FullName, dest + "\\" + file.Name, true);
                        CommonFunction.Log("\\copy.txt", file.FullName);
                    } catch (Exception ex) {
                        CommonFunction.Log("\\copy.txt", "拷贝失败:" + file.FullName);
                        ItemAdd(source + "\\" + file.Name + "|文件拷贝失败！！！！！" + ex.Message + ".");
                        copycnt[4]++;
                    }
                } else {
                    copycnt[0]++;
                }

                lab_total.Text = $"统计: 文件一致[{ copycnt[0] }],新建[{ copycnt[1] }],大小不一致[{ copycnt[2] }],时间不一致[{ copycnt[3] }],拷贝失败[{ copycnt[4] }]";
                // Pumps messages only while the unchanged count ends in 5, e.g. 5, 15, 25; copies
                // do not change that count, so every copied file that follows such a value pumps
                // too.
                if (copycnt[0] % 10 == 5) {
                    Application.DoEvents();
                }
            }
            DirectoryInfo[] dirs = dir.GetDirectories();
            //逐个目录同步
            foreach (DirectoryInfo subdir in dirs) {
                syncdir(subdir.FullName, dest + "\\" + subdir.Name);
            }

            // Logged after the subtree, so each directory line appears after the lines of its
            // files and subfolders.
            ItemAdd(source);
        }

        /// <summary>
        /// Resets the task to defaults and clears the list, exclusions and current file name; a
        /// null EventArgs marks a call from code and skips the Yes/No prompt.
        /// </summary>
        private void ToolStripMenuItem_new_Click(object sender, EventArgs e) {
            if (e != null && MessageBox.Show("是否新建任务？", "询问提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
                return;
            }

            set = new SyncSetting();
            syncFile = "";
            lb_path.Items.Clear();
            txt_sub.Text = "";
            chk_update.Checked = set.Up_date;
            chk_upsize.Checked = set.Up_size;
            toollab_file.Text = "[新建]";
        }


        /// <summary>
        /// Loads a task file as XML into a SyncSetting; on failure neither set, syncFile nor the
        /// controls change.
        /// </summary>
        private void ToolStripMenuItem_open_Click(object sender, EventArgs e) {
            OpenFileDialog open = new OpenFileDialog() {
                Filter = "任务文件(*.task)|*.task|所有文件|*.*",
                InitialDirectory = Application.StartupPath,
                ValidateNames = true,
                CheckPathExists = true,
                CheckFileExists = true
            };
            if (open.ShowDialog() == DialogResult.OK) {
                SyncSetting opened = (SyncSetting)CommonFunction.LoadXml(open.FileName, typeof(SyncSetting));
                if (opened == null || !FillSetting(opened)) {
                    lab_total.Text = "文件打开失败";
                    return;
                }
                syncFile = open.FileName;
                set = opened;
                lab_total.Text = "文件已打开";
                toollab_file.Text = syncFile;
            }
        }
        /// <summary>
        /// Rejects a setting with null arrays or no folder pairs before touching any control;
        /// exclusion entries are shown one per line.
        /// </summary>
        private bool FillSetting(SyncSetting set) {
            if (set.Path == null || set.Pathsub == null) {
                return false;
            }

            if (set.Path.Length == 0) {
                return false;
            }

            lb_path.Items.Clear();
            lb_path.Items.AddRange(set.Path);
            txt_sub.Text = string.Join(Environment.NewLine, set.Pathsub);
            chk_update.Checked = set.Up_date;
            chk_upsize.Checked = set.Up_size;
            return true;
        }
        /// <summary>
        /// Rebuilds set from the screen: list items become Path, and the exclusion box is split on
        /// line breaks with blank lines dropped. It returns true in every case here.
        /// </summary>
        private bool SetSetting() {
            if (set == null) {
                set = new SyncSetting();
            }

            set.Path = new string[lb_path.Items.Count];
            lb_path.Items.CopyTo(set.Path, 0);
            set.Pathsub = txt_sub.Text.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            set.Up_date = chk_update.Checked;
            set.Up_size = chk_upsize.Checked;
            return true;
        }
        /// <summary>
        /// Path of the current task file; empty until a task is opened or a save-as location is
        /// chosen.
        /// </summary>
        private string syncFile = "";

        private void ToolStripMenuItem_save_Click(object sender, EventArgs e) {
            // A user click with no existing file diverts to save-as; save-as calls back with null
            // EventArgs, which bypasses this check so the new file gets written.
            if (!File.Exists(syncFile) && e != null) {
                ToolStripMenuItem_saveas_Click(sender, e);
                return;
            }

            if (SetSetting()) {
                CommonFunction.SaveXml(syncFile, set);
                lab_total.Text = "文件已保存";
                toollab_file.Text = syncFile;
            }
        }

        private void ShowMessage(string msg) {
            MessageBox.Show(msg, this.Text);
        }

        private void ToolStripMenuItem_saveas_Click(object sender, EventArgs e) {
            SaveFileDialog save = new SaveFileDialog() {
                Filter = "任务文件(*.task)|*.task|所有文件|*.*",
                InitialDirectory = Application.StartupPath,
                ValidateNames = true,
                CheckPathExists = true
            };
            if (save.ShowDialog() == DialogResult.OK) {
                syncFile = save.FileName;
                ToolStripMenuItem_save_Click(sender, null);
            }

        }

        /// <summary>
        /// Validates and adds one source➤target pair to the list; the same text is split back on
        /// the arrow when a run starts.
        /// </summary>
        private void btn_selsub_Click(object sender, EventArgs e) {
            // Targets shorter than two characters, including an empty box, are refused.
            if (txt_path2.Text.Length < 2) {
                CommonForm.ShowMessage("请添加目标文件夹");
                return;
            }
            if (txt_path1.Text == txt_path2.Text) {
                CommonForm.ShowMessage("源文件夹和目标文件夹不能相同");
                return;
            }
            DirectoryInfo dir = string.IsNullOrWhiteSpace(txt_path1.Text) ? null : new DirectoryInfo(txt_path1.Text);
            if (dir == null || !dir.Exists) {
                CommonForm.ShowMessage("源文件夹不存在");
                return;
            }
            // A target inside the source would be synced into itself again and again.
            if (Path.GetFullPath(txt_path2.Text).StartsWith(dir.FullName.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase)) {
                // Reached, for example, for source C:\a and target C:\a\b; target C:\ab passes
                // because the separator is appended to the source before the prefix test.
                CommonForm.ShowMessage("目标文件夹不能在源文件夹内");
                return;
            }

            // The arrow must be the only separator in the entry, since btn_start splits on it and
            // keeps only two-part results.
            lb_path.Items.Add(txt_path1.Text + "➤" + txt_path2.Text);
        }

        private void btn_path1_Click(object sender, EventArgs e) {
            FolderBrowserDialog fold = new FolderBrowserDialog();
            if (fold.ShowDialog() == DialogResult.OK) {
                txt_path1.Text = fold.SelectedPath;
            }
        }

        private void btn_path2_Click(object sender, EventArgs e) {
            FolderBrowserDialog fold = new FolderBrowserDialog();
            if (fold.ShowDialog() == DialogResult.OK) {
                txt_path2.Text = fold.SelectedPath;
            }
        }

        /// <summary>
        /// Copies the full text of the right-clicked log line to the clipboard.
        /// </summary>
        private void ToolStripMenuItem_copy_Click(object sender, EventArgs e) {
            if (lb_log.SelectedItem == null) {
                return;
            }

            if (string.IsNullOrEmpty(lb_log.SelectedItem.ToString())) {
                return;
            }

            Clipboard.SetDataObject(lb_log.SelectedItem.ToString());
        }

        /// <summary>
        /// Turns a log line into an exclusion entry: lines ending in "." lose everything from the
        /// last "|", so "C:\src\a.txt|已新建." becomes "C:\src\a.txt", while directory lines are added
        /// whole.
        /// </summary>
        private void ToolStripMenuItem_copyadd_Click(object sender, EventArgs e) {
            if (lb_log.SelectedItem == null) {
                return;
            }

            if (string.IsNullOrEmpty(lb_log.SelectedItem.ToString())) {
                return;
            }

            string sitem = lb_log.SelectedItem.ToString();
            if (sitem.EndsWith(".")) {
                sitem = sitem.Substring(0, sitem.LastIndexOf('|'));
            }

            // Starts the entry on its own line so SetSetting later splits it out as a separate
            // prefix.
            if (!txt_sub.Text.EndsWith(Environment.NewLine)) {
                txt_sub.Text += Environment.NewLine;
            }

            txt_sub.Text += sitem;
        }

        private void lb_path_MouseDown(object sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Right) {
                // Select the item our mouse pointer is over
                int index = lb_path.IndexFromPoint(new Point(e.X, e.Y));
                // IndexFromPoint gives a negative value when the pointer is below the last item,
                // so the menu only opens over a real entry and delete always has a selection.
                if (index >= 0 && index < lb_path.Items.Count) {
                    lb_path.SelectedIndex = index;
                    contextMenuStrip2.Show(lb_path, new Point(e.X, e.Y));
                }
            }
        }
        private void lb_log_MouseDown(object sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Right) {
                // Select the item our mouse pointer is over
                int index = lb_log.IndexFromPoint(new Point(e.X, e.Y));
                // Selecting first makes the copy items act on the line under the pointer rather
                // than an earlier selection.
                if (index >= 0 && index < lb_log.Items.Count) {
                    lb_log.SelectedIndex = index;
                    contextMenuStrip1.Show(lb_log, new Point(e.X, e.Y));
                }
            }
        }

        /// <summary>
        /// Removes the selected pair from the list only; the task file changes on the next save.
        /// </summary>
        private void toolStripMenuItem1_delpath_Click(object sender, EventArgs e) {
            if (lb_path.SelectedItem == null) {
                return;
            }

            lb_path.Items.Remove(lb_path.SelectedItem);
        }
    }
}
