/*
 * Checks the purchase record list, whose rows come from the server's W_Pay_OrderbyID table ten to
 * a page with the highest ID first. IDs are shown encrypted with a P prefix and status codes are
 * shown as text. The paging links move between pages and reload the data. Closing the form saves
 * the column widths and the page size under FormData/FormPayList in the INI, and the next open
 * reads them back. The open action replaces the captured form and grid each time it runs.
 */
using System.Linq;
using System.Windows.Forms;
using System.BOI.Common;
using System.BOI.Forms;
using System.BOI.Program;
using Xunit;

namespace RenreNor.Tests
{
    public class PayListTests
    {
        [Fact]
        public void Purchase_records_come_page_by_page_and_keep_page_rows_and_widths()
        {
            Ui.StartServer();
            FormPayList form = null;
            DataGridView grid = null;
            System.Action open = () =>
            {
                form = Ui.Open<FormPayList>();
                grid = Ui.Grid(form);
            };
            // Reads each row's Status cell as it is displayed, so the codes appear already
            // converted to text.
            System.Func<string[]> column = () => Enumerable.Range(0, grid.Rows.Count).Select(i => Ui.Shown(grid, i, "Status")).ToArray();
            Ui.Run(
                Ui.Login("demo", "demo123"),
                Ui.Do(() =>
                {
                    open();
                    Assert.Equal("P" + CommonApplication.IDEncrypt(5012), Ui.Shown(grid, 0, "ID"));
                    Assert.Equal(new[] { "充值成功", "充值成功", "充值成功", "已提交", "充值成功", "代码:7", "充值成功", "充值成功", "未找到支付订单号", "金额错误" }, column());
                    Assert.Equal("套餐", grid.Columns["Title"].HeaderText);
                    Assert.False(grid.Columns["UserID"].Visible);
                    Ui.ClickLink(form, "下一页");
                    // Page two holds only the two remaining records, 5002 and 5001.
                    Assert.Equal(2, Ui.Field<UC_DataView>(form, "uC_DataView1").DBPageno);
                    Assert.Equal(new[] { "P" + CommonApplication.IDEncrypt(5002), "P" + CommonApplication.IDEncrypt(5001) }, new[] { Ui.Shown(grid, 0, "ID"), Ui.Shown(grid, 1, "ID") });
                    Ui.ClickLink(form, "首页");
                    Assert.Equal(10, grid.Rows.Count);
                    // Changing the stored row and then pressing 刷新 proves that the list queries
                    // the server again instead of reusing the rows it already loaded.
                    Ui.Server.Table("W_Pay_OrderbyID").Single(r => (int)r["ID"] == 5012)["Status"] = 0;
                    Ui.ClickLink(form, "刷新");
                    Assert.Equal("已提交", Ui.Shown(grid, 0, "Status"));

                    grid.Columns["Title"].Width = 200;
                    form.Close();
                    StrParam data = new StrParam();
                    data.String = INI.Load("FormData", "FormPayList", "");
                    // A column width is stored under F_ plus the column name, with a trailing
                    // comma.
                    Assert.Equal("200,", data.GetParam("F_Title", ""));
                    // PageRows is edited in the saved string, so the reopened grid must show five
                    // rows and keep the 200 width.
                    data.SetParam("PageRows", 5);
                    INI.Save("FormData", "FormPayList", data.String, true);
                    open();
                    Assert.Equal(5, grid.Rows.Count);
                    Assert.Equal(200, grid.Columns["Title"].Width);
                }));
        }
    }
}
