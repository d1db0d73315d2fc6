/*
 * Shows the current user's payment records in a paged grid filled by the server's getdatabase
 * function, and keeps grid settings between sessions. On load, saved column widths, sort and page
 * size are read from the INI store under this form's Name into the shared StrParam, the grid's
 * events are hooked, and page 1 is requested. Each refresh or page change goes through
 * RefreshData, which saves settings first, then hands the JSON result and columnStyle to the grid.
 * The grid's SetStyle event then applies captions, widths and alignment, CellFormatting rewrites
 * the ID and Status cells for display, and closing the form saves settings again.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.BOI.Common;
using System.BOI.Forms;
using System.BOI.Program;

namespace RenreNor
{
    public class FormPayList : System.BOI.Forms.Form
    {
        private _Plam thisplam;
        private System.ComponentModel.IContainer components;
        private System.Data.DataTable dtView = new DataTable();
        private System.BOI.Common.StrParam data = new StrParam();
        /// <summary>
        /// table, select, order, group and nofield are concatenated unencoded into the getdatabase
        /// request built by RefreshData.
        /// </summary>
        private String table = "";
        private String select = "";
        private String order = "";
        private String group = "";
        private String nofield = "";
        private System.Data.DataTable dtListBox = new DataTable();
        /// <summary>
        /// Column layout passed to the grid with each page; entries built with only a name have
        /// Visible false and are hidden in SetStyle, while the others supply caption, default width
        /// and alignment.
        /// </summary>
        private ColumnStyles[] columnStyle = new ColumnStyles[]
		{
			new ColumnStyles("ID","充值ID",81,false,	DataGridViewContentAlignment.MiddleCenter),
			new ColumnStyles("Title","套餐",150,false, DataGridViewContentAlignment.MiddleLeft),
			new ColumnStyles("Money","套餐金额",100,false, DataGridViewContentAlignment.MiddleRight),
			new ColumnStyles("Status","充值状态",150,false,DataGridViewContentAlignment.MiddleCenter),
			new ColumnStyles("ChanOrder","支付订单号",300,false,DataGridViewContentAlignment.MiddleLeft),
			new ColumnStyles("ChanMoney","实际付款",100,false, DataGridViewContentAlignment.MiddleRight),
			new ColumnStyles("CreateDate","支付日期",150,false, DataGridViewContentAlignment.MiddleCenter),

			new ColumnStyles("PayID" ),
			new ColumnStyles("UserID"),
			new ColumnStyles("Points"),
			new ColumnStyles("Software"),
			new ColumnStyles("SoftDate"),
			new ColumnStyles("ChanID"),
			new ColumnStyles("BuyDate"),
			new ColumnStyles("BuyInfo")
		};
        private System.BOI.Forms.UC_DataView uC_DataView1;

        public FormPayList()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }


        #region 窗体事件
        /// <summary>
        /// Settings must be loaded and the handlers attached before RefreshData, so that the
        /// SetStyle raised while the first page is bound already sees saved widths.
        /// </summary>
        private void Form_Load(object sender, System.EventArgs e)
        {
            try
            {
                nofield = "";
                order = "ID DESC";
                select = "UserID=" + PD.User.ID;
                // Restores the parameter string saved by SaveParams; an empty string is the
                // default when the form has never been saved.
                data.String = INI.Load("FormData", this.Name, "");
                data.GetParam("column", "");
                // Page size defaults to 10 rows when nothing is saved.
                uC_DataView1.DataViewPageRows = data.GetParam("PageRows", 10);

                //初始化控件
                uC_DataView1.dataGridView_DB.CellFormatting += new DataGridViewCellFormattingEventHandler(dataGridView_DB_CellFormatting);
                uC_DataView1.RefreshClick += link_button_LinkClicked;
                uC_DataView1.SetStyleEvent += dataGridView_DB_SetStyle;
                uC_DataView1.PagingEvent += dataGridView_PagingEvent;

                //一切准备妥当，可以更改界面语言了
                UserForm.ChangeUI(this, null, thisplam);

                table = "W_Pay_OrderbyID";
                this.RefreshData(1); //调入后台数据，也包含调入表头
                // The saved sort is applied after the first page is bound, because SetStyle
                // overwrites the "sort" entry while that page loads.
                uC_DataView1.SetSort(data.GetParam("sort", ""));
            }
            catch (Exception ex)
            {
                CommonFunction.CatchLog(ex);
            }
        }

        /// <summary>
        /// Disables the clicked link for the whole reload so it cannot be triggered again
        /// mid-request; finally re-enables it even when RefreshData throws.
        /// </summary>
        void link_button_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.BOI.Forms.LinkLabel link = (System.BOI.Forms.LinkLabel)sender;
            try
            {
                link.Enabled = false;
                // Only a link whose text is the refresh caption does anything; it reloads the
                // current page rather than page 1.
                switch (link.Text)
                {
                    case "刷新":
                        this.RefreshData(uC_DataView1.DBPageno);
                        break;
                }
            }
            catch(Exception ex )
            {
                CommonFunction.CatchLog(ex);
            }
            finally
            {
                link.Enabled = true;
            }
        }
        #endregion
        #region 界面事件
        void dataGridView_PagingEvent(object sender, PagingEventArgs e)
        {
            this.RefreshData(e.PageNO);
        }
        /// <summary>
        /// Raised by the grid after data is bound; styles visible columns and hides the rest.
        /// </summary>
        void dataGridView_DB_SetStyle(object sender, EventArgs e)
        {
            foreach (ColumnStyles cs in this.columnStyle)//返回以getdatabase传来的数据顺序的直
            {
                if(cs.Visible)
                {
                    ColumnStyles colstyle = cs;
                    // SaveParams stores widths as "width," so a saved value like "120," splits
                    // into two parts and head[0] becomes the width; a missing entry splits into
                    // one empty part and the default width is kept.
                    String[] head = data.GetParam("F_" + colstyle.Name, "").Split(',');
                    if (head.Length > 1)
                    {
                        colstyle.Width = CommonFunction.tInt32(head[0]);
                    }
                    if (uC_DataView1.dataGridView_DB.Columns.Contains(colstyle.Name))
                    {
                        uC_DataView1.dataGridView_DB.Columns[colstyle.Name].Frozen = colstyle.Frozen;
                        uC_DataView1.dataGridView_DB.Columns[colstyle.Name].HeaderText = colstyle.Caption; //取标题名称
                        // Keeps the header text readable: a four-character caption gives 33 + 4 *
                        // 12 = 81 pixels minimum.
                        uC_DataView1.dataGridView_DB.Columns[colstyle.Name].MinimumWidth = 33 + colstyle.Caption.Length * 12;
                        uC_DataView1.dataGridView_DB.Columns[colstyle.Name].Width = colstyle.Width;
                        uC_DataView1.dataGridView_DB.Columns[colstyle.Name].DefaultCellStyle.Alignment = colstyle.Alignment;
                    }
                }
                else
                {
                    uC_DataView1.dataGridView_DB.Columns[cs.Name].Visible = false;
                }
            }
            // Records the grid's current sort column and direction and then reapplies it.
            data.SetParam("sort", uC_DataView1.LastSort[0] + " " + uC_DataView1.LastSort[1]);
            uC_DataView1.SetSort(data.GetParam("sort", ""));
        }

        /// <summary>
        /// Only display text is changed; the bound values in the data source stay as the server
        /// sent them.
        /// </summary>
        void dataGridView_DB_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {

                String PayID = "";
                String col = uC_DataView1.dataGridView_DB.Columns[e.ColumnIndex].Name;
                switch (col)
                {
                    case "ID":
                        PayID = "P";
                        // The numeric record ID is shown as "P" followed by the
                        // CommonApplication.IDEncrypt result.
                        e.Value = PayID+CommonApplication.IDEncrypt(CommonFunction.tInt64(e.Value));
                        break;
                    case "Status":
                        // Status codes 0, 100, 10 and 1 map to fixed labels; any other code is
                        // shown as a prefix plus the number.
                        int statusid = CommonFunction.tInt32(e.Value);
                        if (statusid == 0) { e.Value = "已提交"; }
                        else if (statusid == 100) { e.Value = "充值成功"; }
                        else if (statusid == 10) { e.Value = "金额错误"; }
                        else if (statusid == 1) { e.Value = "未找到支付订单号"; }
                        else  { e.Value = "代码:"+ statusid; }
                        break;
                }
            }
            catch (Exception ex)
            {
                CommonFunction.CatchLog(ex, false);
            }
        }

        #endregion

        #region 基础函数
        /// <summary>
        /// Loads page pageno with DataViewPageRows rows; on success the grid's page number is
        /// updated and the grid is rebound.
        /// </summary>
        public void RefreshData(int pageno) //1、首页， pageno是页索引 , 一次调出N条记录 
        {
            Control wait = null;
            try
            {
                // Saves before reloading so that widths, sort and page size from the current grid
                // persist.
                SaveParams();
                wait = CommonForm.CreateWaitCtl(this, "", 0, 0);
                JSON json = new JSON();
                // Any select without a UserID condition is replaced, so requests stay filtered to
                // the logged-in user.
                if (select.Contains("UserID") == false)
                {
                    select = "UserID=" + PD.User.ID;
                }
                if (UserForm.RequestFunc("getdatabase"
                     , "pageno=" + pageno + "&pagecount=" + uC_DataView1.DataViewPageRows + "&table=" + table
                     + "&select=" + select + "&order=" + order + "&group=" + group + "&nofield=" + nofield
                     , null, ref json, thisplam) == false)
                {
                    // On failure the server message is shown and DBPageno keeps its old value, so
                    // the grid still reflects the last page that loaded.
                    CommonForm.ShowMessage(PD.AjaxFuncMsg);
                    return;
                }
                uC_DataView1.DBPageno = pageno;
                uC_DataView1.SetSource(json, this.columnStyle);
            }
            catch (Exception ex)
            {
                CommonFunction.CatchLog(ex);
            }
            finally
            {
                // The wait control is removed in every case, including early return and
                // exceptions.
                if (wait != null) { this.Controls.Remove(wait); wait.Dispose(); }
            }
        }
        /// <summary>
        /// Writes the sort, each visible column's width and the page size into the StrParam, then
        /// stores it in the INI store under the form's Name.
        /// </summary>
        void SaveParams()
        {
            try
            {
                // The sort is stored only when a sort column exists, so an unsorted grid keeps the
                // previously saved sort.
                if (uC_DataView1.LastSort[0].Length > 0) data.SetParam("sort", uC_DataView1.LastSort[0] + " " + uC_DataView1.LastSort[1]);
                foreach (DataGridViewColumn row in uC_DataView1.dataGridView_DB.Columns)
                {
                    if (row.Visible)
                        data.SetParam("F_" + row.Name, row.Width + ",");
                }
                data.SetParam("PageRows", uC_DataView1.DataViewPageRows);
                INI.Save("FormData", this.Name, data.String, true);
            }
            catch (Exception ex)
            {
                CommonFunction.CatchLog(ex);
            }
        }
        #endregion

        /// <summary>
        /// Saves settings one last time so column resizing after the last refresh is kept.
        /// </summary>
        private void FormAccount_list_FormClosed(object sender, FormClosedEventArgs e)
        {
            SaveParams();
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.uC_DataView1 = new System.BOI.Forms.UC_DataView();
            this.SuspendLayout();
            // 
            // uC_DataView1
            // 
            this.uC_DataView1.BottomButtons = true;
            this.uC_DataView1.DataSource = null;
            this.uC_DataView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uC_DataView1.LoadingStatus = "等待用户操作";
            this.uC_DataView1.Location = new System.Drawing.Point(0, 0);
            this.uC_DataView1.Name = "uC_DataView1";
            this.uC_DataView1.Padding = new System.Windows.Forms.Padding(2);
            this.uC_DataView1.Size = new System.Drawing.Size(648, 332);
            this.uC_DataView1.TabIndex = 2;
            // 
            // FormPayList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(648, 332);
            this.Controls.Add(this.uC_DataView1);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(598, 300);
            this.Name = "FormPayList";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "购买记录";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormAccount_list_FormClosed);
            this.Load += new System.EventHandler(this.Form_Load);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
