/*
 * Unit checks of helpers that need no login: JSON parsing, the StrParam key/value string, INI
 * storage, account code encoding, seconds formatted as text, and the column list built from
 * ColumnStyles. Only the INI test touches the disk, and it deletes Application.ini first so that
 * every value it reads was saved in this test.
 */
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.BOI.Common;
using System.BOI.Forms;
using System.BOI.Program;
using Xunit;

namespace RenreNor.Tests
{
    public class RuleTests
    {
        [Fact]
        public void Json_reads_objects_as_hashtables_and_arrays_as_lists()
        {
            JSON json = new JSON();
            // Objects load as Hashtable and arrays as ArrayList, with nesting kept and numbers
            // read as int.
            Assert.True(json.Load("{\"result\":1,\"data\":{\"name\":\"关键词\",\"rows\":[{\"ID\":7},2]}}"));
            Hashtable data = (Hashtable)json.c_hs["data"];
            Assert.Equal("关键词", data["name"]);
            ArrayList rows = (ArrayList)data["rows"];
            Assert.Equal(7, ((Hashtable)rows[0])["ID"]);
            Assert.Equal(2, rows[1]);
            // Text that is not JSON fails and leaves c_hs empty, and a top-level array is refused
            // as well.
            Assert.False(json.Load("<html>502</html>"));
            Assert.Empty(json.c_hs);
            Assert.False(json.Load("[1,2]"));
        }

        [Fact]
        public void StrParam_round_trips_with_both_separators()
        {
            StrParam saved = new StrParam();
            saved.SetParam("F_ID", "120,");
            saved.SetParam("sort", "ID DESC");
            saved.SetParam("less", true);
            saved.SetParam("PageRows", 20);
            // A value that contains ;, = and | must come back unchanged when the string is read
            // into a new StrParam.
            saved.SetParam("odd", "a;b=c|d");
            StrParam read = new StrParam();
            read.String = saved.String;
            Assert.Equal("120,", read.GetParam("F_ID", ""));
            Assert.Equal("ID DESC", read.GetParam("sort", ""));
            Assert.Equal("a;b=c|d", read.GetParam("odd", ""));
            Assert.True(read.GetParam("less", false));
            Assert.Equal(20, read.GetParam("PageRows", 10));
            Assert.Equal(10, read.GetParam("missing", 10));

            // In the | form, an = inside a value after the first one stays part of the value, and
            // the string reads back unchanged.
            StrParam link = new StrParam("|", false);
            link.String = "func=HREF|param=http://a.example/?x=1";
            Assert.Equal("HREF", link.GetParam("func", ""));
            Assert.Equal("http://a.example/?x=1", link.GetParam("param", ""));
            Assert.Equal("func=HREF|param=http://a.example/?x=1", link.String);
        }

        [Fact]
        public void Ini_loads_what_was_saved()
        {
            // With no file at the start, the second Username save replaces the first. Booleans and
            // numbers load through their typed overloads or as text, and missing keys return the
            // default.
            File.Delete(Ui.StartupFile("Application.ini"));
            INI.Save("Login", "Username", "demo", true);
            INI.Save("FormData", "FormPayList", "sort= ;PageRows=10 ", true);
            INI.Save("Login", "autologin", true);
            INI.Save("CommonSet", "Timeout_Web", 7000);
            INI.Save("Login", "Username", "lee", true);
            Assert.Equal("lee", INI.Load("Login", "Username", ""));
            Assert.Equal("sort= ;PageRows=10 ", INI.Load("FormData", "FormPayList", ""));
            Assert.True(INI.Load("Login", "autologin", false));
            Assert.False(INI.Load("Login", "saveuser", false));
            Assert.Equal("7000", INI.Load("CommonSet", "Timeout_Web", "5000"));
            Assert.Equal("x", INI.Load("Web", "UploadPath", "x"));
        }

        [Fact]
        public void Account_codes_round_trip_and_other_text_is_no_account()
        {
            foreach (long id in new long[] { 1, 1001, 987654321 })
                Assert.Equal(id, CommonApplication.UpUserDecrypt(CommonApplication.UpUserEncrypt(id)));
            string code = CommonApplication.UpUserEncrypt(1001);
            // A leading space and lower case are still accepted as the account code.
            Assert.Equal(1001, CommonApplication.UpUserDecrypt(" " + code.ToLower()));
            // Changing only the last character of a valid code makes it decode to 0, the same
            // result as empty text or text that is not a code.
            char wrong = code[code.Length - 1] == '0' ? '1' : '0';
            Assert.Equal(0, CommonApplication.UpUserDecrypt(code.Substring(0, code.Length - 1) + wrong));
            Assert.Equal(0, CommonApplication.UpUserDecrypt(""));
            Assert.Equal(0, CommonApplication.UpUserDecrypt("中文"));
        }

        [Fact]
        public void Seconds_read_as_hours_minutes_seconds()
        {
            // Zero seconds return the given text, and otherwise parts that are zero are left out,
            // so 3600 gives only 1小时.
            Assert.Equal("瞬间完成", CommonFunction.ConvertSec2Text(0, "瞬间完成"));
            Assert.Equal("1小时2分3秒", CommonFunction.ConvertSec2Text(3723, ""));
            Assert.Equal("1分2秒", CommonFunction.ConvertSec2Text(62, ""));
            Assert.Equal("1小时", CommonFunction.ConvertSec2Text(3600, ""));
        }

        [Fact]
        public void Column_names_for_select_leave_out_image_columns()
        {
            ColumnStyles[] styles =
            {
                new ColumnStyles("Money", "面额", 50, false, DataGridViewContentAlignment.MiddleCenter),
                new ColumnStyles("_Status", "状态", 50, false, DataGridViewContentAlignment.MiddleCenter, typeof(Image)),
                new ColumnStyles("Status")
            };
            // The image column _Status is left out of the select list while the plain Status is
            // kept, and a style built from a name alone is hidden.
            Assert.Equal("Money,Status", ColumnStyles.GetNames(styles));
            Assert.False(styles[2].Visible);
        }
    }
}
