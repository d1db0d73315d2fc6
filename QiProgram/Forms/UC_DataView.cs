/*
 * A user control that shows a DataTable in a read-only, full-row-select grid, with a bottom bar
 * holding a refresh link, a status text and optional paging links. The refresh and paging links
 * only raise RefreshClick and PagingEvent. Nothing here changes DBPageno, so the page shown
 * changes only when a handler loads data and sets it. SetSource builds a table from parsed JSON
 * rows, computes the page count the paging links use, binds the table and raises SetStyleEvent.
 * DBDataView rebinds dtSource while keeping the columns' settings and order. LastSort follows both
 * header-click sorting and SetSort.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.BOI.Common;

namespace System.BOI.Forms
{
    public class PagingEventArgs : EventArgs
    {
        /// <summary>
        /// The page the user asked for, already clamped to the range from 1 to the page count.
        /// </summary>
        public int PageNO;

        public PagingEventArgs(int pageNO)
        {
            PageNO = pageNO;
        }
    }

    /// <summary>
    /// 数据表格：绑定、排序、分页，底部有“刷新”和翻页链接.
    /// </summary>
    public class UC_DataView : UserControl
    {
        /// <summary>
        /// Exposed so forms can add their own columns and handlers; DBDataView keeps added columns
        /// that are not data-bound.
        /// </summary>
        public DataGridView dataGridView_DB = new DataGridView();

        /// <summary>
        /// DBDataView显示的数据.
        /// </summary>
        public DataTable dtSource;

        /// <summary>
        /// 最后的排序：列名、ASC|DESC；未排序为空.
        /// </summary>
        public string[] LastSort = { "", "" };

        /// <summary>
        /// Rows per page, used only to turn the total count into a page count; the divisor is held
        /// at 1 or more.
        /// </summary>
        public int DataViewPageRows = 10;
        /// <summary>
        /// The current page, 1-based, shown in the page label and compared against in GoPage;
        /// nothing in this control updates it.
        /// </summary>
        public int DBPageno = 1;
        /// <summary>
        /// Set by SetSource from the total; it bounds GoPage and is the target of the last-page
        /// link.
        /// </summary>
        private int pageCount = 1;

        public event LinkLabelLinkClickedEventHandler RefreshClick;
        public event EventHandler<PagingEventArgs> PagingEvent;
        public event EventHandler SetStyleEvent;

        private readonly System.Windows.Forms.FlowLayoutPanel panel_bottom = new System.Windows.Forms.FlowLayoutPanel();
        private readonly System.Windows.Forms.FlowLayoutPanel panel_paging = new System.Windows.Forms.FlowLayoutPanel();
        private readonly System.Windows.Forms.Label lab_status = new System.Windows.Forms.Label();
        private readonly System.Windows.Forms.Label lab_page = new System.Windows.Forms.Label();

        public UC_DataView()
        {
            dataGridView_DB.Dock = DockStyle.Fill;
            dataGridView_DB.AllowUserToAddRows = false;
            dataGridView_DB.AllowUserToDeleteRows = false;
            dataGridView_DB.ReadOnly = true;
            dataGridView_DB.RowHeadersVisible = false;
            dataGridView_DB.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridView_DB.BackgroundColor = Color.White;
            dataGridView_DB.Sorted += (sender, e) =>
            {
                // A header-click sort records the column name and direction; if no column is
                // sorted, the previous LastSort stays.
                if (dataGridView_DB.SortedColumn != null)
                    LastSort = new string[] { dataGridView_DB.SortedColumn.Name, dataGridView_DB.SortOrder == SortOrder.Descending ? "DESC" : "ASC" };
            };
            panel_bottom.Dock = DockStyle.Bottom;
            panel_bottom.Height = 24;
            panel_bottom.WrapContents = false;
            // The refresh link only forwards the click to RefreshClick, so with no subscriber it
            // does nothing.
            AddLink(panel_bottom, "刷新", (sender, e) => { if (RefreshClick != null) RefreshClick(sender, e); });
            lab_status.AutoSize = true;
            lab_status.Margin = new Padding(8, 5, 3, 0);
            panel_bottom.Controls.Add(lab_status);
            panel_paging.AutoSize = true;
            // Hidden until BottomButtons is set to true.
            panel_paging.Visible = false;
            panel_paging.Margin = Padding.Empty;
            AddLink(panel_paging, "首页", (sender, e) => GoPage(1));
            // Previous and next are computed from DBPageno and clamped by GoPage, so on page 1 the
            // previous link resolves to 1 and raises nothing.
            AddLink(panel_paging, "上一页", (sender, e) => GoPage(DBPageno - 1));
            AddLink(panel_paging, "下一页", (sender, e) => GoPage(DBPageno + 1));
            AddLink(panel_paging, "末页", (sender, e) => GoPage(pageCount));
            lab_page.AutoSize = true;
            lab_page.Margin = new Padding(3, 5, 3, 0);
            panel_paging.Controls.Add(lab_page);
            panel_bottom.Controls.Add(panel_paging);
            // The filling grid is added before the bottom-docked bar, so docking lays out the bar
            // first along the bottom and the grid fills the rest.
            Controls.Add(dataGridView_DB);
            Controls.Add(panel_bottom);
        }

        private static void AddLink(Control parent, string text, LinkLabelLinkClickedEventHandler click)
        {
            LinkLabel link = new LinkLabel();
            link.Text = text;
            link.AutoSize = true;
            link.Margin = new Padding(3, 5, 3, 0);
            link.LinkClicked += click;
            parent.Controls.Add(link);
        }

        private void GoPage(int pageno)
        {
            // Example: with 5 pages, a request for 0 gives 1 and a request for 9 gives 5.
            pageno = Math.Max(1, Math.Min(pageCount, pageno));
            // No event is raised when the clamped page equals the current one, so first on page 1
            // or next on the last page does nothing.
            if (pageno != DBPageno && PagingEvent != null) PagingEvent(this, new PagingEventArgs(pageno));
        }

        /// <summary>
        /// 显示翻页链接和页数.
        /// </summary>
        public bool BottomButtons
        {
            get { return panel_paging.Visible; }
            set { panel_paging.Visible = value; }
        }

        public string LoadingStatus
        {
            get { return lab_status.Text; }
            set { lab_status.Text = value; }
        }

        /// <summary>
        /// 行的右键菜单.
        /// </summary>
        public ContextMenuStrip ItemContextMenu
        {
            get { return dataGridView_DB.ContextMenuStrip; }
            set { dataGridView_DB.ContextMenuStrip = value; }
        }

        /// <summary>
        /// 立即绑定到表格，可随后按列名设置列样式.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataTable DataSource
        {
            get { return dataGridView_DB.DataSource as DataTable; }
            set
            {
                // Also stored in dtSource so that a later DBDataView rebinds the same table.
                dtSource = value;
                dataGridView_DB.DataSource = value;
            }
        }

        /// <summary>
        /// 显示dtSource，保留窗口设置的列标题、宽度、顺序和隐藏列.
        /// </summary>
        public void DBDataView()
        {
            // Columns are captured in display order before rebinding, because binding a source
            // regenerates the data-bound columns.
            List<DataGridViewColumn> saved = new List<DataGridViewColumn>();
            foreach (DataGridViewColumn col in dataGridView_DB.Columns) saved.Add(col);
            saved.Sort((a, b) => a.DisplayIndex.CompareTo(b.DisplayIndex));
            // The form's own (unbound) columns go back in shown order, so the columns stand in the order
            // they are shown: Mono places columns of equal DisplayIndex by that order.
            List<DataGridViewColumn> own = saved.FindAll(c => !c.IsDataBound);
            // Unbound columns are taken out so the rebind cannot shift them, and are put back at
            // their former display positions.
            foreach (DataGridViewColumn col in own) dataGridView_DB.Columns.Remove(col);
            dataGridView_DB.DataSource = dtSource;
            int position = 0;
            // Walks the old order and assigns positions 0, 1, 2 and so on; a column missing from
            // the new table is skipped and takes no position. Example: name, an unbound button and
            // age, with age gone, leaves name at 0 and the button at 1.
            foreach (DataGridViewColumn old in saved)
            {
                if (own.Contains(old)) dataGridView_DB.Columns.Insert(position, old);
                if (!dataGridView_DB.Columns.Contains(old.Name)) continue;
                DataGridViewColumn col = dataGridView_DB.Columns[old.Name];
                // A regenerated column copies the saved caption, widths, visibility, freezing and
                // alignment; a reinserted unbound column is the same object and needs no copying.
                if (col != old)
                {
                    col.HeaderText = old.HeaderText;
                    col.MinimumWidth = old.MinimumWidth;
                    col.Width = old.Width;
                    col.Visible = old.Visible;
                    col.Frozen = old.Frozen;
                    col.DefaultCellStyle.Alignment = old.DefaultCellStyle.Alignment;
                }
                col.DisplayIndex = position++;
            }
        }

        /// <summary>
        /// 按 "列名 ASC|DESC" 排序.
        /// </summary>
        public void SetSort(string sort)
        {
            // Example: "time desc" sorts time descending, while "time" alone or any second word
            // other than DESC sorts ascending. An empty or unknown column name does nothing.
            string[] parts = (sort ?? "").Trim().Split(' ');
            if (parts[0].Length == 0 || !dataGridView_DB.Columns.Contains(parts[0])) return;
            DataGridViewColumn col = dataGridView_DB.Columns[parts[0]];
            bool desc = parts.Length > 1 && parts[1].Equals("DESC", StringComparison.OrdinalIgnoreCase);
            // Unbound columns are not sorted by the grid, but LastSort is still recorded for them.
            if (col.IsDataBound) dataGridView_DB.Sort(col, desc ? ListSortDirection.Descending : ListSortDirection.Ascending);
            LastSort = new string[] { col.Name, desc ? "DESC" : "ASC" };
        }

        /// <summary>
        /// 把json的data各行按列样式建表显示（含全部列），页数由total计算，然后触发SetStyleEvent.
        /// </summary>
        public void SetSource(JSON json, ColumnStyles[] styles)
        {
            DataTable dt = new DataTable();
            // A missing or non-array data field gives an empty table that still has the styled
            // columns.
            ArrayList rows = json.c_hs["data"] as ArrayList ?? new ArrayList();
            foreach (ColumnStyles style in styles)
            {
                Type type = typeof(string);
                // The column type comes from the first row with a non-null value in that column,
                // and the numeric types become decimal so rows holding int and double can mix. A
                // column that is null or absent in every row stays string.
                foreach (object row in rows)
                {
                    object value = ((Hashtable)row)[style.Name];
                    if (value != null)
                    {
                        type = value is int || value is long || value is decimal || value is double ? typeof(decimal) : value.GetType();
                        break;
                    }
                }
                // Every style becomes a column in the order of styles, hidden ones included; JSON
                // fields not named in styles are dropped.
                dt.Columns.Add(style.Name, type);
            }
            foreach (object item in rows)
            {
                Hashtable row = (Hashtable)item;
                DataRow dr = dt.NewRow();
                foreach (DataColumn col in dt.Columns)
                {
                    object value = row[col.ColumnName];
                    // Values are converted to the column type; for example, 5 in a decimal column
                    // becomes 5m.
                    dr[col] = value == null ? DBNull.Value : Convert.ChangeType(value, col.DataType);
                }
                dt.Rows.Add(dr);
            }
            // total is the full row count, not the count of rows on this page. For example, 25
            // with 10 rows per page gives 3 pages, and 0 still gives 1.
            int total = CommonFunction.tInt32(json.c_hs["total"]);
            pageCount = Math.Max(1, (total + DataViewPageRows - 1) / Math.Max(1, DataViewPageRows));
            lab_page.Text = "第" + DBPageno + "/" + pageCount + "页 共" + total + "条";
            // Binding through DataSource also sets dtSource. SetStyleEvent fires afterwards so its
            // handlers can style the newly generated columns.
            DataSource = dt;
            if (SetStyleEvent != null) SetStyleEvent(this, EventArgs.Empty);
        }
    }
}
