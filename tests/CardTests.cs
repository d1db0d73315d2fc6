/*
 * Exercises the card forms against the stub server while logged in as demo. FormCardCreate lists
 * the user's cards and creates new ones from the account funds, and FormCardList shows the same
 * cards with extra choice and button columns. Each check compares the text the grid displays with
 * the card rows the server holds. Card creation is checked against the server's balance. The
 * filter, sort and refresh tests add extra rows straight into the server's cards table. Later
 * steps use the form and grid that earlier steps stored in locals, so those steps must come first.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.BOI.Common;
using System.BOI.Forms;
using System.BOI.Program;
using Xunit;

namespace RenreNor.Tests
{
    public class CardTests
    {
        /// <summary>
        /// Finds the grid index of the one row whose ID cell holds the given card number. Single
        /// throws if no row or more than one row matches, so the lookup also asserts that the card
        /// appears exactly once.
        /// </summary>
        private static int Row(DataGridView grid, long id)
        {
            return grid.Rows.Cast<DataGridViewRow>().Single(r => Convert.ToInt64(r.Cells["ID"].Value) == id).Index;
        }

        [Fact]
        public void Card_management_syncs_the_cards_and_creates_new_ones_from_the_funds()
        {
            Ui.StartServer();
            FormCardCreate form = null;
            DataGridView grid = null;
            Ui.Run(
                Ui.Login("demo", "demo123"),
                Ui.Do(() =>
                {
                    form = Ui.Open<FormCardCreate>();
                    grid = Ui.Grid(form);
                    Assert.Equal(0, grid.Rows.Count);
                }),
                () => grid.Rows.Count == 2,
                Ui.Do(() =>
                {
                    // Both cards are looked up by number rather than taken as rows 0 and 1,
                    // because the stub returns cards newest first by their later add or redeem
                    // time, so the order follows the data and not the ID.
                    int redeemed = Row(grid, 7001), unused = Row(grid, 7002);
                    Assert.Equal("充值卡号", grid.Columns["ID"].HeaderText);
                    // The ID column does not show the raw 7001: it shows the encrypted card number
                    // followed by 0050.
                    Assert.Equal(CommonApplication.UpUserEncrypt(7001) + "0050", Ui.Shown(grid, redeemed, "ID"));
                    Assert.Equal("已使用", Ui.Shown(grid, redeemed, "Status"));
                    // The redeemed card shows its redeemer as the encrypted code of user 1002. The
                    // unused card below shows empty text in both redeem columns.
                    Assert.Equal(CommonApplication.UpUserEncrypt(1002), Ui.Shown(grid, redeemed, "CashUserID"));
                    Assert.Equal("2026-05-02 14:20:00", Ui.Shown(grid, redeemed, "CashAddtimes"));
                    Assert.Equal("未使用", Ui.Shown(grid, unused, "Status"));
                    Assert.Equal("", Ui.Shown(grid, unused, "CashUserID"));
                    Assert.Equal("", Ui.Shown(grid, unused, "CashAddtimes"));
                    // The amount at index 1 must be 20. Three cards of 20 take the funds from 1000
                    // to 940 (1000 − 3 × 20), matching the num × money that card_add subtracts.
                    Ui.Ctl<System.BOI.Forms.ComboBox>(form, "cmb_money").SelectedIndex = 1;
                    Ui.Ctl<System.BOI.Forms.NumericUpDown>(form, "nd_num").Value = 3;
                    // 8888 is the security password card_add accepts for this user. The refusal
                    // test shows 1234 being rejected.
                    Ui.Ctl<System.BOI.Forms.TextBox>(form, "txt_pass2").Text = "8888";
                    Ui.TypeCode(Ui.Ctl<UC_ImgCode>(form, "uC_ImgCode"));
                }),
                Ui.Post(() => Ui.Ctl<System.BOI.Forms.Button>(form, "btn_submit").PerformClick()),
                Ui.Expect("生成了3张充值卡"),
                () => grid.Rows.Count == 5 && PD.User.Funds == 940m,
                Ui.Do(() =>
                {
                    // The deduction is checked in the server's own user record as well as in the
                    // client's copy.
                    Assert.Equal(940m, Convert.ToDecimal(Ui.Server.User(1001)["Funds"]));
                    // Exactly three cards of Money 20 are expected, so neither of the two synced
                    // cards may be worth 20.
                    Assert.Equal(3, grid.Rows.Cast<DataGridViewRow>().Count(r => Convert.ToInt32(r.Cells["Money"].Value) == 20));
                }));
        }

        [Fact]
        public void Card_creation_refuses_a_wrong_code_short_or_wrong_security_password_and_short_funds()
        {
            Ui.StartServer();
            FormCardCreate form = null;
            // Each call yields a fresh step that fills the password and count, optionally types
            // the image code, and then schedules the submit, so one helper serves every attempt
            // below.
            Func<string, bool, int, Func<bool>> submit = (pass2, typeCode, num) => Ui.Do(() =>
            {
                Ui.Ctl<System.BOI.Forms.TextBox>(form, "txt_pass2").Text = pass2;
                Ui.Ctl<System.BOI.Forms.NumericUpDown>(form, "nd_num").Value = num;
                if (typeCode) Ui.TypeCode(Ui.Ctl<UC_ImgCode>(form, "uC_ImgCode"));
                Ui.Later(() => Ui.Ctl<System.BOI.Forms.Button>(form, "btn_submit").PerformClick());
            });
            // The first three messages are not among the stub's replies, so those refusals happen
            // before any card_add reply. Only the last text, 安全密码错误 (wrong security password), is
            // card_add's own. Every card_add failure returns before the balance changes, so the
            // funds must still be 1000 at the end.
            Ui.Run(
                Ui.Login("demo", "demo123"),
                Ui.Do(() =>
                {
                    form = Ui.Open<FormCardCreate>();
                    // One card at index 8 must cost more than the 1000 in funds to produce the
                    // balance message. Index 0 later lets the request reach the server.
                    Ui.Ctl<System.BOI.Forms.ComboBox>(form, "cmb_money").SelectedIndex = 8;
                }),
                submit("8888", false, 1),
                Ui.Expect("请输入验证码"),
                submit("8", true, 1),
                Ui.Expect("请输入正确的安全密码(注意：不是登录密码)"),
                submit("8888", true, 1),
                Ui.Expect("您账户余额不足"),
                Ui.Do(() => Ui.Ctl<System.BOI.Forms.ComboBox>(form, "cmb_money").SelectedIndex = 0),
                submit("1234", true, 2),
                Ui.Expect("安全密码错误"),
                Ui.Do(() => Assert.Equal(1000m, Convert.ToDecimal(Ui.Server.User(1001)["Funds"]))));
        }

        [Fact]
        public void Card_filters_and_the_kept_column_widths_and_sort()
        {
            Ui.StartServer();
            // Adds a third card for user 1001 with Status 100, which the grid shows as 已废弃
            // (discarded). Its null CashAddtimes is handled by the stub's ?? "" when it picks the
            // later time.
            Ui.Server.Table("cards").Add(new System.Collections.Generic.Dictionary<string, object> {
                { "ID", 7003 }, { "UserID", 1001 }, { "Money", 20 }, { "CardPass", "11112222" }, { "Status", 100 }, { "CashUserID", 0 },
                { "CashAddtimes", null }, { "CashIP", "" }, { "Addtimes", "2026-06-01 08:00:00" }, { "IP", "127.0.0.1" } });
            FormCardCreate form = null;
            DataGridView grid = null;
            Action open = () =>
            {
                form = Ui.Open<FormCardCreate>();
                grid = Ui.Grid(form);
            };
            // Sets all three filters and applies them with one click. Index 0 and an empty code
            // leave a filter off, as the call that brings back all three rows confirms.
            Action<int, int, string> filter = (money, status, code) =>
            {
                Ui.Ctl<System.BOI.Forms.ComboBox>(form, "cmb_filter_money").SelectedIndex = money;
                Ui.Ctl<System.BOI.Forms.ComboBox>(form, "cmb_filter_status").SelectedIndex = status;
                Ui.Ctl<System.BOI.Forms.TextBox>(form, "txt_filter_clintid").Text = code;
                Ui.Ctl<System.BOI.Forms.Button>(form, "btn_filter").PerformClick();
            };
            Ui.Run(
                Ui.Login("demo", "demo123"),
                Ui.Do(open),
                () => grid.Rows.Count == 3,
                Ui.Do(() =>
                {
                    filter(2, 0, "");
                    Assert.Equal(new long[] { 7003 }, grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToInt64(r.Cells["ID"].Value)));
                    Assert.Equal("已废弃", Ui.Shown(grid, 0, "Status"));
                    // Status index 2 keeps only the redeemed card 7001.
                    filter(0, 2, "");
                    Assert.Equal(new long[] { 7001 }, grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToInt64(r.Cells["ID"].Value)));
                    // All three cards belong to 1001, yet the code of 1002 matches only 7001, the
                    // card that 1002 redeemed. This shows the code filter tests the redeeming
                    // user, not the owner.
                    filter(0, 0, CommonApplication.UpUserEncrypt(1002));
                    Assert.Equal(new long[] { 7001 }, grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToInt64(r.Cells["ID"].Value)));
                    filter(0, 0, "");
                    Assert.Equal(3, grid.Rows.Count);
                    Assert.Equal("面额", grid.Columns["Money"].HeaderText);

                    // The sort and a column width are changed before closing, so that reopening
                    // can show both restored from the FormCardCreate entry of the FormData
                    // section.
                    grid.Sort(grid.Columns["Money"], System.ComponentModel.ListSortDirection.Descending);
                    grid.Columns["CardPass"].Width = 130;
                    form.Close();
                    Assert.Contains("sort=Money+DESC", INI.Load("FormData", "FormCardCreate", ""));
                    // After reopening, the width, the data view's LastSort and the row order must
                    // all match. Descending by Money, the three cards give 100, 50, 20.
                    open();
                    Assert.Equal(130, grid.Columns["CardPass"].Width);
                    Assert.Equal(new[] { "Money", "DESC" }, Ui.Field<UC_DataView>(form, "uC_DataView1").LastSort);
                    Assert.Equal(new long[] { 100, 50, 20 }, grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToInt64(r.Cells["Money"].Value)));
                }),
                Ui.Wait(1000));
        }
            [Fact]
        public void Card_list_shows_the_row_index_toggles_the_choice_and_refreshes()
        {
            Ui.StartServer();
            FormCardList form = null;
            DataGridView grid = null;
            // The shown column order is captured before the refresh and compared after it, so a
            // refresh must not reset the column layout.
            string[] order = null;
            // Orders columns by DisplayIndex, the order on screen, rather than by their place in
            // the Columns collection.
            Func<string[]> shownOrder = () => grid.Columns.Cast<DataGridViewColumn>().OrderBy(c => c.DisplayIndex).Select(c => c.Name).ToArray();
            // DataGridView has no public way to click a cell, so this calls the protected
            // OnCellContentClick through reflection. That call raises CellContentClick as a click
            // on the cell content would.
            Action<string, int> click = (column, row) => typeof(DataGridView).GetMethod("OnCellContentClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(grid, new object[] { new DataGridViewCellEventArgs(grid.Columns[column].Index, row) });
            Ui.Run(
                Ui.Login("demo", "demo123"),
                Ui.Do(() =>
                {
                    form = Ui.Open<FormCardList>();
                    grid = Ui.Grid(form);
                }),
                () => grid.Rows.Count == 2,
                Ui.Do(() =>
                {
                    order = shownOrder();
                    Assert.Equal(new[] { "img", "chk", "btn" }, order.Take(3));
                    // The raw Status column is hidden and a separate _Status column headed 状态
                    // (status) is shown.
                    Assert.Equal("状态", grid.Columns["_Status"].HeaderText);
                    Assert.False(grid.Columns["Status"].Visible);
                    Assert.Equal(CommonApplication.UpUserEncrypt(7001) + "0050", Ui.Shown(grid, Row(grid, 7001), "ID"));
                    // Two clicks on the check box cell must give true and then false, so the click
                    // handling flips the stored value each time.
                    click("chk", 0);
                    Assert.Equal(true, grid.Rows[0].Cells["chk"].Value);
                    click("chk", 0);
                    Assert.Equal(false, grid.Rows[0].Cells["chk"].Value);
                }),
                Ui.Post(() => click("btn", 1)),
                Ui.Expect("1"),
                Ui.Do(() =>
                {
                    // The new card is stamped with the current time because the stub's card_list
                    // returns only cards whose later of Addtimes and CashAddtimes is after the
                    // activetimes argument. An older stamp could be left out of the refresh.
                    Ui.Server.Table("cards").Add(new System.Collections.Generic.Dictionary<string, object> {
                        { "ID", 7003 }, { "UserID", 1001 }, { "Money", 20 }, { "CardPass", "11112222" }, { "Status", 0 }, { "CashUserID", 0 },
                        { "CashAddtimes", null }, { "CashIP", "" }, { "Addtimes", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") }, { "IP", "127.0.0.1" } });
                    Ui.ClickLink(form, "刷新");
                }),
                () => grid.Rows.Count == 3,
                Ui.Do(() => Assert.Equal(order, shownOrder())));
        }
    }
}
