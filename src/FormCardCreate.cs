/*
 * Lets the user create recharge cards and browse the cards stored in the local W_Card table.
 * Form_Load fills the face-value and status combo tables, restores column widths and sort order
 * from the INI-backed parameter string in data, binds the grid, and then passes RefreshData to
 * CommonForm.ThreadFormLoadTimer. RefreshData asks the server for "card_list" rows newer than the
 * latest local CashAddtimes, merges them into W_Card, and reloads dtView. The grid then shows a
 * sorted copy through dtSource. btn_submit_Click sends "card_add" and refreshes afterwards,
 * btn_filter_Click narrows dtView with a RowFilter, and Form_FormClosed writes the sort and widths
 * back to the INI file.
 */
using System;
using System.BOI;
using Program = System.BOI.Program;
using System.BOI.Common;
using System.BOI.Forms;
using System.Data;
using System.Threading;
using System.Web.Security;
using System.Windows.Forms;

namespace RenreNor {
    public partial class FormCardCreate : System.BOI.Forms.Form {
        /// <summary>
        /// Key/value settings for this form, loaded from and saved to the INI section "FormData"
        /// under the form's Name; it carries "sort" and one "F_&lt;column&gt;" width entry per
        /// visible column.
        /// </summary>
        System.BOI.Common.StrParam data = new System.BOI.Common.StrParam();
        /// <summary>
        /// Face-value rows (text, value); the filter combo later gets a copy that also has an extra
        /// -1 row.
        /// </summary>
        DataTable dtListBoxmoney = new DataTable();
        DataTable dtListBoxstatus = new DataTable();
        /// <summary>
        /// Backing table for the grid, reloaded from W_Card on every refresh; its DefaultView
        /// carries the sort and the filter.
        /// </summary>
        DataTable dtView = new DataTable();

        /// <summary>
        /// Defines which W_Card columns are selected (through ColumnStyles.GetNames) and each
        /// column's caption, default width and alignment; the same Name values are used to look up
        /// grid columns in Form_Load.
        /// </summary>
        System.BOI.Forms.ColumnStyles[] columnStyle = new System.BOI.Forms.ColumnStyles[] { 
            new System.BOI.Forms.ColumnStyles("Money", "面额", 50, Alignment: DataGridViewContentAlignment.MiddleCenter), 
            new System.BOI.Forms.ColumnStyles("ID", "充值卡号", 100, Alignment: DataGridViewContentAlignment.MiddleCenter), 
            new System.BOI.Forms.ColumnStyles("CardPass", "密码", 81, Alignment: DataGridViewContentAlignment.MiddleCenter), 
            new System.BOI.Forms.ColumnStyles("Status", "状态", 50, Alignment: DataGridViewContentAlignment.MiddleCenter), 
            new System.BOI.Forms.ColumnStyles("CashUserID", "充值账号代码", 100, Alignment: DataGridViewContentAlignment.MiddleCenter), 
            new System.BOI.Forms.ColumnStyles("CashAddtimes", "充值时间", 100, Alignment: DataGridViewContentAlignment.MiddleLeft), 
            new System.BOI.Forms.ColumnStyles("CashIP", "充值IP", 81, Alignment: DataGridViewContentAlignment.MiddleLeft), 
            new System.BOI.Forms.ColumnStyles("Addtimes", "加卡日期", 100, Alignment: DataGridViewContentAlignment.MiddleLeft), 
            new System.BOI.Forms.ColumnStyles("IP", "加卡IP", 81, Alignment: DataGridViewContentAlignment.MiddleLeft)
        };

        public FormCardCreate() {
            this.InitializeComponent();
        }

        /// <summary>
        /// 窗口加载事件
        /// </summary>
        private void Form_Load(object sender, EventArgs e) {
            Program.UserForm.ChangeUI(this);
            // Must run before the column loop below, which reads saved widths from data.
            this.data.String = System.BOI.Common.INI.Load("FormData", this.Name, "");

            this.dtListBoxmoney.Columns.Add("text");
            this.dtListBoxmoney.Columns.Add("value");
            this.dtListBoxmoney.Rows.Add(new object[] { "10元", 10 });
            this.dtListBoxmoney.Rows.Add(new object[] { "20元", 20 });
            this.dtListBoxmoney.Rows.Add(new object[] { "50元", 50 });

            this.dtListBoxmoney.Rows.Add(new object[] { "100元", 100 });
            this.dtListBoxmoney.Rows.Add(new object[] { "200元", 200 });
            this.dtListBoxmoney.Rows.Add(new object[] { "500元", 500 });

            this.dtListBoxmoney.Rows.Add(new object[] { "1000元", 1000 });
            this.dtListBoxmoney.Rows.Add(new object[] { "2000元", 2000 });
            this.dtListBoxmoney.Rows.Add(new object[] { "5000元", 5000 });

            // The creation combo gets its copy before the -1 row is inserted below, so only real
            // face values can be chosen for new cards.
            this.cmb_money.DataSource = dtListBoxmoney.Copy();
            this.cmb_money.DisplayMember = "text";
            this.cmb_money.SelectedIndex = 0;

            DataRow newDr = this.dtListBoxmoney.NewRow();
            newDr["text"] = "全部";
            newDr["value"] = -1;
            // The -1 row goes in at index 0, so SelectedIndex 0 on the filter combo means no money
            // filter; btn_filter_Click skips any value that is not above 0.
            this.dtListBoxmoney.Rows.InsertAt(newDr, 0);

            this.cmb_filter_money.DataSource = dtListBoxmoney.Copy();
            this.cmb_filter_money.DisplayMember = "text";
            this.cmb_filter_money.SelectedIndex = 0;

            this.dtListBoxstatus.Columns.Add("text");
            this.dtListBoxstatus.Columns.Add("value");
            this.dtListBoxstatus.Rows.Add(new object[] { "全部", -1 });
            this.dtListBoxstatus.Rows.Add(new object[] { "未使用", 0 });
            // Status values 0, 10 and 100 are matched directly against the Status column when
            // filtering; -1 is the no-filter entry.
            this.dtListBoxstatus.Rows.Add(new object[] { "已使用", 10 });
            this.dtListBoxstatus.Rows.Add(new object[] { "已废弃", 100 });
            this.cmb_filter_status.DataSource = dtListBoxstatus;
            this.cmb_filter_status.DisplayMember = "text";
            this.cmb_filter_status.SelectedIndex = 0;
            
            this.data.GetParam("column", "");
            this.uC_DataView1.dataGridView_DB.CellFormatting += new DataGridViewCellFormattingEventHandler(this.dataGridView_DB_CellFormatting);
            this.uC_DataView1.RefreshClick += new LinkLabelLinkClickedEventHandler(this.link_button_LinkClicked);

            // An initial load, so that the grid has its columns by name before the styling loop
            // below runs.
            Program.PD.db.GetData("select " + System.BOI.Forms.ColumnStyles.GetNames(columnStyle) + " from W_Card", ref this.dtView);

            this.uC_DataView1.DataSource = dtView;
            foreach (System.BOI.Forms.ColumnStyles style in columnStyle) {
                if (style.Visible) {
                    // Saved widths use the form "width," as written by Form_FormClosed, so "120,"
                    // splits to ["120",""], length 2, and the width becomes 120. A missing entry
                    // "" splits to length 1, and the default width stays.
                    string[] strArray2 = this.data.GetParam("F_" + style.Name, "").Split(',');
                    if (strArray2.Length > 1) {
                        style.Width = CommonFunction.tInt32(strArray2[0]);
                    }
                    this.uC_DataView1.dataGridView_DB.Columns[style.Name].Frozen = style.Frozen;
                    this.uC_DataView1.dataGridView_DB.Columns[style.Name].HeaderText = style.Caption;
                    this.uC_DataView1.dataGridView_DB.Columns[style.Name].Width = style.Width;
                    // The minimum width grows with the caption: for the two-character caption of
                    // Money, 0x21 + 2 * 12 = 57.
                    this.uC_DataView1.dataGridView_DB.Columns[style.Name].MinimumWidth = 0x21 + (style.Caption.Length * 12);
                    this.uC_DataView1.dataGridView_DB.Columns[style.Name].DefaultCellStyle.Alignment = style.Alignment;
                } else {
                    this.uC_DataView1.dataGridView_DB.Columns[style.Name].Visible = false;
                }
            }
            this.uC_DataView1.SetSort(this.data.GetParam("sort", ""));
            // The first data fetch is handed to CommonForm.ThreadFormLoadTimer, with this form as
            // the argument that RefreshData later uses for BeginInvoke.
            CommonForm.ThreadFormLoadTimer(new ParameterizedThreadStart(this.RefreshData), this, 50);
        }

        /// <summary>
        /// The button is disabled for the whole attempt; the finally block re-enables it even after
        /// the early return when funds are short.
        /// </summary>
        private void btn_submit_Click(object sender, EventArgs e) {
            try {
                ((ButtonBase)sender).Enabled = false;
                if (!this.uC_ImgCode.Verify) {
                    CommonForm.ShowMessage("请输入验证码");
                } else {

                    int num = 0;
                    int num2 = 0;
                    num = (int)this.nd_num.Value;
                    string txt = this.txt_pass2.Text.Trim();
                    if (txt.Length < 2) {
                        CommonForm.ShowMessage("请输入正确的安全密码(注意：不是登录密码)");
                    } else {
                        try {
                            DataRowView selectedValue = (DataRowView)this.cmb_money.SelectedValue;
                            num2 = CommonFunction.tInt32(selectedValue["value"]);
                            // Checks the total cost before asking the server: 3 cards of 50 need
                            // Funds of at least 150.
                            if (Program.PD.User.Funds < (num * num2)) {
                                CommonForm.ShowMessage("您账户余额不足");
                                return;
                            }
                            JSON json = new JSON();
                            string param = "num=" + num;
                            param = param + "&money=" + num2;
                            // The security password is combined with the current captcha text and
                            // sent as a lowercase MD5 hex hash, so the value sent changes with
                            // each captcha.
                            param = param + "&pass2=" + FormsAuthentication.HashPasswordForStoringInConfigFile(txt + this.uC_ImgCode.Text, "md5").ToLower();
                            param = param + "&code=" + this.uC_ImgCode.Text;
                            if (!Program.UserForm.RequestFunc("card_add", param, null, ref json, 0)) {
                                CommonForm.ShowMessage(Program.PD.AjaxFuncMsg);
                            } else {
                                // On success the settings are saved, the list is refreshed
                                // synchronously with this form as the invoke target, the main form
                                // is asked to refresh the user, and the captcha is regenerated for
                                // the next request.
                                System.BOI.Common.INI.Save("FormData", this.Name, this.data.String, true);
                                RefreshData(this);
                                CommonForm.ShowMessage("生成了" + num + "张充值卡");
                                Program.PD.frmMain.CallFunction("RefreshUser", new object[] { true });
                                this.uC_ImgCode.Init();
                            }
                        } catch (Exception exception) {
                            CommonFunction.CatchLog(exception, true);
                        }
                    }
                }
            } finally {
                ((System.Windows.Forms.Control)sender).Enabled = true;
            }
        }

        /// <summary>
        /// Changes only the displayed text; the underlying dtView values stay numeric, so sorting
        /// and RowFilter still work on raw values.
        /// </summary>
        private void dataGridView_DB_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
            try {
                string name;
                switch ((name = this.uC_DataView1.dataGridView_DB.Columns[e.ColumnIndex].Name)) {
                    case "ID": {
                            long num = Convert.ToInt64(e.Value);
                            int num2 = Convert.ToInt32(this.uC_DataView1.dataGridView_DB.Rows[e.RowIndex].Cells["Money"].Value);
                            // The card number shown is the encrypted ID followed by the face value
                            // padded to four digits: ID 7 with Money 50 shows UpUserEncrypt(7) +
                            // "0050".
                            e.Value = Program.CommonApplication.UpUserEncrypt(num) + num2.ToString("D4");
                            break;
                        }
                    case "Status": {
                            e.Value = Program.CommonApplication.Field_Card_Status(Convert.ToInt32(e.Value));
                            break;
                        }
                    // Cards that no account has used have CashUserID ≤ 0 and show an empty cell
                    // instead of an encrypted zero.
                    case "CashUserID": {
                            long num = Convert.ToInt64(e.Value);
                            if (num > 0) {
                                e.Value = Program.CommonApplication.UpUserEncrypt(num);
                            } else {
                                e.Value = "";
                            }
                        }
                        break;

                    case "CashAddtimes": {
                            // The cash time is blanked for the same rows that have no CashUserID,
                            // based on that cell in the same row.
                            long num = Convert.ToInt64(this.uC_DataView1.dataGridView_DB.Rows[e.RowIndex].Cells["CashUserID"].Value);
                            if (num <= 0) {
                                e.Value = "";
                            }
                        }
                        break;
                }
            } catch (Exception exception) {
                // Formatting errors are logged with false, unlike the other handlers, which pass
                // true.
                CommonFunction.CatchLog(exception, false);
            }
        }

        private void link_button_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            System.BOI.Forms.LinkLabel linkLabel = ((System.BOI.Forms.LinkLabel)sender);
            try {
                ((System.Windows.Forms.Control)linkLabel).Enabled = false;
                string text = linkLabel.Text;
                // Reacts only when the clicked link's text is the refresh caption, and then runs
                // RefreshData through CommonForm.ThreadWork with this form as the argument.
                if ((text != null) && (text == "刷新")) {
                    CommonForm.ThreadWork(this, new ParameterizedThreadStart(this.RefreshData), this, 10000);
                }
            } catch (Exception exception) {
                CommonFunction.CatchLog(exception, true);
            } finally {
                ((System.Windows.Forms.Control)linkLabel).Enabled = true;
            }
        }

        private void ShowDataView() {
            this.uC_DataView1.DBDataView();
        }

        public void RefreshData(object e) {
            try {
                JSON json = new JSON();
                DateTime time;
                // The newest local CashAddtimes is used as the lower bound, so the server is asked
                // only for changes since then; an empty table or an unparsable value falls back to
                // a fixed early date.
                object obj2 = Program.PD.db.ExecuteScalar("select CashAddtimes from W_Card order by CashAddtimes desc");
                if ((obj2 == null) || !DateTime.TryParse(obj2.ToString(), out time)) {
                    time = new DateTime(0x7db, 1, 1);
                }
                if (!Program.UserForm.RequestFunc("card_list", "&toprows=10&activetimes=" + time.ToString("yyyy-MM-dd HH:mm:ss"), null, ref json, 0)) {
                    CommonForm.ShowMessage(Program.PD.AjaxFuncMsg);
                } else {
                    // A reply marked "nodata" skips the merge but still reloads the grid from the
                    // local table.
                    if (!json.c_hs.ContainsKey("nodata")) {
                        Program.PD.db.FillJSONtoDataBase(json, "W_Card");
                    }
                    // GetData returns -1 on a database error; the grid is then left as it was.
                    if (Program.PD.db.GetData("select " + System.BOI.Forms.ColumnStyles.GetNames(columnStyle) + " from W_Card", ref this.dtView) == -1) {
                        CommonForm.ShowMessage("数据库报错:" + Program.PD.db.Error.Message);
                    } else {
                        if (this.uC_DataView1.LastSort[0].Length > 0) {
                            // Re-applies the grid's last sort column and direction to the fresh
                            // view, so ToTable yields rows in that order.
                            this.dtView.DefaultView.Sort = this.uC_DataView1.LastSort[0] + " " + this.uC_DataView1.LastSort[1];
                        }
                        this.uC_DataView1.dtSource = this.dtView.DefaultView.ToTable();
                        // The grid is redrawn through BeginInvoke only when a Control is passed
                        // in, which keeps the UI update on that control's thread.
                        if (e is System.Windows.Forms.Control) {
                            System.Windows.Forms.Control control = (System.Windows.Forms.Control)e;
                            control.BeginInvoke(new ThreadStart(() => {
                                this.uC_DataView1.DBDataView();
                            }));
                        }
                    }
                }
            } catch (Exception exception) {
                CommonFunction.CatchLog(exception, true);
            }
        }
        
        private void Form_FormClosed(object sender, FormClosedEventArgs e) {
            try {
                if (uC_DataView1.LastSort[0].Length > 0) {
                    this.data.SetParam("sort", this.uC_DataView1.LastSort[0] + " " + this.uC_DataView1.LastSort[1]);
                }
                foreach (DataGridViewColumn column in this.uC_DataView1.dataGridView_DB.Columns) {
                    if (column.Visible) {
                        // Writes each width with a trailing comma, the format that Form_Load
                        // splits on.
                        this.data.SetParam("F_" + column.Name, column.Width + ",");
                    }
                }
                System.BOI.Common.INI.Save("FormData", this.Name, this.data.String, true);
            } catch (Exception exception) {
                CommonFunction.CatchLog(exception, true);
            }
        }

        private void btn_filter_Click(object sender, EventArgs e) {
            try {
                ((ButtonBase)sender).Enabled = false;
                // Starts from the always-true "1=1" so that each condition can be appended with "
                // and "; money 50 with status 0 gives "1=1 and Money=50 and Status=0".
                dtView.DefaultView.RowFilter = "1=1";

                DataRowView selectedValue = (DataRowView)this.cmb_filter_money.SelectedValue;
                int money = CommonFunction.tInt32(selectedValue["value"]);
                if (money > 0) {
                    dtView.DefaultView.RowFilter = this.dtView.DefaultView.RowFilter + " and Money=" + money;
                }
                selectedValue = (DataRowView)this.cmb_filter_status.SelectedValue;
                int status = CommonFunction.tInt32(selectedValue["value"]);
                // Uses > -1 rather than > 0, so the status value 0 is still a filter.
                if (status > -1) {
                    dtView.DefaultView.RowFilter = this.dtView.DefaultView.RowFilter + " and Status=" + status;
                }
                if (this.txt_filter_clintid.Text.Trim().Length > 0) {
                    // Typed account codes are decrypted back to the numeric CashUserID stored in
                    // the table before matching.
                    dtView.DefaultView.RowFilter = this.dtView.DefaultView.RowFilter + " and CashUserID=" + Program.CommonApplication.UpUserDecrypt(this.txt_filter_clintid.Text.Trim());
                }
                // The filtered view is copied into dtSource and redrawn; dtView itself keeps all
                // rows.
                this.uC_DataView1.dtSource = dtView.DefaultView.ToTable();
                this.uC_DataView1.DBDataView();
            } catch (Exception exception) {
                CommonFunction.CatchLog(exception, true);
            } finally {
                ((ButtonBase)sender).Enabled = true;
            }
        }
    }
}
