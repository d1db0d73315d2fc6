/*
 * Shows card records from the local W_Card table in a grid. On load it binds the table, inserts
 * image, checkbox and button columns, applies the column styles, stored widths and sort, then
 * starts RefreshData. RefreshData asks the server for cards newer than the latest local
 * CashAddtimes and merges the JSON reply into W_Card. It then re-reads the table with the same
 * column list, reapplies the grid's last sort and posts the redraw to the UI thread. The refresh
 * link runs the same path again through CommonForm.ThreadWork, and cell formatting changes only
 * the displayed values of ID, CashUserID and CashAddtimes.
 */
using System;
using System.ComponentModel;

using System.Data;

using System.Drawing;
using System.Linq;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using System.BOI;
using Program = System.BOI.Program;
using System.BOI.Common;
using System.BOI.Forms;

namespace RenreNor
{
	public class FormCardList : System.BOI.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;
		
		private UC_DataView uC_DataView1;
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#region Windows 窗体设计器生成的代码
		void InitializeComponent()
		{
			this.uC_DataView1 = new System.BOI.Forms.UC_DataView();
			this.SuspendLayout();
			// 
			// uC_DataView1
			// 
			this.uC_DataView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.uC_DataView1.ItemContextMenu = null;
			this.uC_DataView1.Location = new System.Drawing.Point(3, 1);
			this.uC_DataView1.Name = "uC_DataView1";
			this.uC_DataView1.Padding = new System.Windows.Forms.Padding(2);
			this.uC_DataView1.Size = new System.Drawing.Size(463, 229);
			this.uC_DataView1.TabIndex = 0;
			// 
			// FormCardList
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(465, 229);
			this.Controls.Add(this.uC_DataView1);
			this.Name = "FormCardList";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "管理";
			this.Load += new System.EventHandler(this.Form_Load);
			this.ResumeLayout(false);

		}
		#endregion
		
		#region 变量
		/// <summary>
		/// Form parameters read by key: "column", "F_" plus a column name for stored widths, and
		/// "sort".
		/// </summary>
		private StrParam data = new StrParam();
		DataTable dtListBoxmoney = new DataTable();
		DataTable dtListBoxstatus = new DataTable();
		DataTable dtView = new DataTable();

		/// <summary>
		/// The same array builds the SELECT column list through ColumnStyles.GetNames and styles
		/// the grid, where entries are matched to grid columns by Name, so every name must exist in
		/// W_Card or be added as a column.
		/// </summary>
		ColumnStyles[] columnStyle = new ColumnStyles[]{
			new ColumnStyles("Money", "面额", 50, false, DataGridViewContentAlignment.MiddleCenter),
			new ColumnStyles("ID", "充值卡号", 100, false, DataGridViewContentAlignment.MiddleCenter),
			new ColumnStyles("CardPass", "密码", 81, false, DataGridViewContentAlignment.MiddleCenter),
			new ColumnStyles("_Status", "状态", 50, false, DataGridViewContentAlignment.MiddleCenter, typeof(Image)),
			new ColumnStyles("CashUserID", "充值账号代码", 100, false, DataGridViewContentAlignment.MiddleCenter),
			new ColumnStyles("CashAddtimes", "充值时间", 100, false, DataGridViewContentAlignment.MiddleLeft),
			new ColumnStyles("CashIP", "充值IP", 81, false, DataGridViewContentAlignment.MiddleLeft),
			new ColumnStyles("Addtimes", "加卡日期", 100, false, DataGridViewContentAlignment.MiddleLeft),
			new ColumnStyles("IP", "加卡IP", 81, false, DataGridViewContentAlignment.MiddleLeft),
			new ColumnStyles("Status")
		};
		#endregion
		
		public FormCardList()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}
		
		#region Form事件
		void Form_Load(object sender, System.EventArgs e)
		{
			//窗体美化
			Program.UserForm.ChangeUI(this);
			
			//注册窗体信息
			this.data.GetParam("column", "");

			uC_DataView1.dataGridView_DB.CellFormatting += new DataGridViewCellFormattingEventHandler(dataGridView_DB_CellFormatting);
			uC_DataView1.RefreshClick += new LinkLabelLinkClickedEventHandler(link_button_LinkClicked);

			// The table is read once here so the grid has its data columns before the extra
			// columns are inserted and the styles look them up by name.
			Program.PD.db.GetData("select " + ColumnStyles.GetNames(columnStyle) + " from W_Card", ref dtView);
			uC_DataView1.DataSource = dtView;

			//操作列
			DataGridViewButtonColumn column = new DataGridViewButtonColumn();   //创建列对象
			column.HeaderText = "操作";
			column.Name = "btn";
			column.Width = 30;
			column.DefaultCellStyle.NullValue = "删除";   //设置列的默认值
			// Each Insert at index 0 pushes the earlier ones right, so the final left-to-right
			// order is img, chk, btn, then the data columns.
			uC_DataView1.dataGridView_DB.Columns.Insert(0, column);   //将按钮列添加到DataGridView控件中                                 

			//复选列
			DataGridViewCheckBoxColumn colChk = new DataGridViewCheckBoxColumn();
			colChk.HeaderText = "选择";
			colChk.Name = "chk";
			colChk.Width = 30;
			uC_DataView1.dataGridView_DB.Columns.Insert(0, colChk);   //将复选列添加到DataGridView控件中     

			DataGridViewImageColumn colImg = new DataGridViewImageColumn();
			colImg.HeaderText = "图片";
			colImg.Name = "img";
			colImg.Width = 30;
			uC_DataView1.dataGridView_DB.Columns.Insert(0, colImg);   //将图片列添加到DataGridView控件中 

			//查看明细
			uC_DataView1.dataGridView_DB.CellContentClick += new DataGridViewCellEventHandler(dataGridView1_CellContentClick);

			//初始化 dataGridView_DB
			dataGridView_DB_SetStyle(uC_DataView1, null);

			// Passing the form as the argument is what lets RefreshData post the redraw back with
			// BeginInvoke.
			CommonForm.ThreadFormLoadTimer(RefreshData, this, 50);
		}
		
		#endregion
		#region 表格数据事件
		void dataGridView_DB_SetStyle(object sender, EventArgs e)
		{
			//常规
			string[] aFData;
			ColumnStyles pStyle;

			foreach (ColumnStyles iStyle in columnStyle) {
				if (iStyle.Visible) {
					pStyle = iStyle;

					//宽度
					aFData = data.GetParam("F_" + pStyle.Name, "").Split(',');
					// The stored width is a comma-separated string, and its first part is used
					// only when there are at least two parts: "120,1" gives width 120, while "120"
					// or an empty value keeps the default.
					if (aFData.Length > 1) {
						pStyle.Width = CommonFunction.tInt32(aFData[0]);
					}

					//图片
					if (pStyle.DataType == typeof(Image)) {
						DataGridViewImageColumn imgCol = new DataGridViewImageColumn();
						imgCol.Name = pStyle.Name;
						uC_DataView1.dataGridView_DB.Columns.Add(imgCol);
					}

					//最终附值 
					uC_DataView1.dataGridView_DB.Columns[pStyle.Name].Frozen = pStyle.Frozen;
					uC_DataView1.dataGridView_DB.Columns[pStyle.Name].HeaderText = pStyle.Caption;
					uC_DataView1.dataGridView_DB.Columns[pStyle.Name].Width = pStyle.Width;
					// The minimum width is 33 plus 12 per caption character, so "面额" gives 33 + 2
					// * 12 = 57.
					uC_DataView1.dataGridView_DB.Columns[pStyle.Name].MinimumWidth = 33 + pStyle.Caption.Length * 12;
					uC_DataView1.dataGridView_DB.Columns[pStyle.Name].DefaultCellStyle.Alignment = pStyle.Alignment;

				} else {
					//隐藏字段
					uC_DataView1.dataGridView_DB.Columns[iStyle.Name].Visible = false;
				}
			}
			//排序
			uC_DataView1.SetSort(data.GetParam("sort", ""));
		}

		void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			//明细
			try {
				// A click in the button column only shows the row index.
				if (uC_DataView1.dataGridView_DB.Columns[e.ColumnIndex].GetType() == typeof(DataGridViewButtonColumn)) {
					MessageBox.Show(e.RowIndex.ToString());
				}

				if (uC_DataView1.dataGridView_DB.Columns[e.ColumnIndex].GetType() == typeof(DataGridViewCheckBoxColumn)) {
					//colChk
					object value = uC_DataView1.dataGridView_DB.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
					bool chk = false;
					// A checkbox cell that has never been set holds null and is treated as
					// unchecked, so the first click sets it to true.
					if (value != null) {
						chk = (bool)uC_DataView1.dataGridView_DB.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
					}

					uC_DataView1.dataGridView_DB.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = !chk;
				}
			} catch {
			}
		}

		//格式化表格
		void dataGridView_DB_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			try {
				int i;
				Int64 tmp;
				object tmp2;
				switch (uC_DataView1.dataGridView_DB.Columns[e.ColumnIndex].Name) {
					case "ID":
						#region
						tmp = Convert.ToInt64(e.Value);
						//紧接着面额卡号
						i = Convert.ToInt32(uC_DataView1.dataGridView_DB.Rows[e.RowIndex].Cells["Money"].Value);
						// The displayed ID is the UpUserEncrypt result of the ID followed by the
						// row's Money padded to four digits, so Money 50 appends "0050".
						e.Value = Program.CommonApplication.UpUserEncrypt(tmp) + i.ToString("D4");
						#endregion
						break;
					case "Status":
						#region
						tmp = Convert.ToInt64(e.Value);
						#endregion
						break;
					case "_Status":
						#region
						tmp2 = uC_DataView1.dataGridView_DB.Rows[e.RowIndex].Cells["Status"].Value;
						tmp = Convert.ToInt64(tmp2);
						#endregion
						break;
					case "CashUserID":
						#region
						tmp = Convert.ToInt64(e.Value);
						// A CashUserID of 0 or less is shown blank, and larger values go through
						// UpUserEncrypt.
						if (tmp > 0) {
							e.Value = Program.CommonApplication.UpUserEncrypt(tmp);
						} else {
							e.Value = "";
						}

						#endregion
						break;
					case "CashAddtimes":
						#region
						tmp = Convert.ToInt64(uC_DataView1.dataGridView_DB.Rows[e.RowIndex].Cells["CashUserID"].Value);
						// The time is blanked when the same row has a CashUserID of 0.
						if (tmp == 0) {
							e.Value = "";
						}

						#endregion
						break;
				}
			} catch (Exception ex) {
				CommonFunction.CatchLog(ex, false);
			}
		}
		#endregion
		#region link事件事件，不需要选中表格就可以操作的内容
		void link_button_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			System.BOI.Forms.LinkLabel link = (System.BOI.Forms.LinkLabel)sender;
			try {
				// The link stays disabled while its action runs and is re-enabled in finally, even
				// on error; only the "刷新" text triggers a refresh.
				link.Enabled = false;
				switch (link.Text) {
					case "刷新":
						CommonForm.ThreadWork(this, RefreshData, this, 10000);
						break;
				}
			} catch (Exception ex) {
				CommonFunction.CatchLog(ex);
			} finally {
				link.Enabled = true;
			}
		}
		#endregion
		#region 操作类事件
		//数据刷新
		//e传入windows.forms.contorl才能应用到界面
		public void RefreshData(object e)
		{
			try {
				JSON json = new JSON();

                // Ordering by CashAddtimes descending makes ExecuteScalar return the newest time.
                object tmp = Program.PD.db.ExecuteScalar("select CashAddtimes from W_Card order by CashAddtimes desc");
                DateTime activetimes;
                // A null or unparsable result falls back to 2011-01-01 00:00:00, so the request
                // then asks for everything from that date on.
                if (tmp == null || !DateTime.TryParse(tmp.ToString(), out activetimes))
                {
                    activetimes = new DateTime(2011, 1, 1);
                }


                // On a failed request the server message is shown and the grid keeps its current
                // rows.
                if (Program.UserForm.RequestFunc("card_list", "&toprows=10&activetimes=" + activetimes.ToString("yyyy-MM-dd HH:mm:ss"), null, ref json) == false)
                {
                    CommonForm.ShowMessage(Program.PD.AjaxFuncMsg);
                    return;
                }

                // A "nodata" key in the reply means there is nothing to merge into W_Card.
                if (!json.c_hs.ContainsKey("nodata"))
                {
                    Program.PD.db.FillJSONtoDataBase(json, "W_Card");
                }


                // GetData returns -1 on a database error.
                if (Program.PD.db.GetData("select " + ColumnStyles.GetNames(columnStyle) + " from W_Card", ref dtView) == -1)
                {
                    CommonForm.ShowMessage("数据库报错:" + Program.PD.db.Error.Message);
                    return;
                }

				// LastSort holds the column name in [0] and the direction in [1], and the sorted
				// view is copied so dtSource keeps the user's last order.
				if (uC_DataView1.LastSort[0].Length > 0) {
					dtView.DefaultView.Sort = uC_DataView1.LastSort[0] + " " + uC_DataView1.LastSort[1];
				}
				uC_DataView1.dtSource = dtView.DefaultView.ToTable();

				//Thread中启动才会刷新界面
				if (e is Control) {
					((Control)e).BeginInvoke((ThreadStart)delegate { uC_DataView1.DBDataView(); });
				}
                
			} catch (Exception ex) {
				CommonFunction.CatchLog(ex);
			}
		}
		//刷新
		void ShowData()
		{
			uC_DataView1.DBDataView();
		}
		#endregion
	}
}
