/*
 * Shared helpers for loose conversion of database or JSON values, timestamped UTF-8 logging to
 * files beside the program, Chinese duration text, and XML saving and loading of whole objects.
 * CatchLog writes through Log to Error.log. LoadXml sends any read failure through CatchLog
 * without a message box, so a failed load leaves only a log line and a null result.
 */
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace System.BOI.Common
{
    /// <summary>
    /// 常用函数：类型转换、日志、XML存取.
    /// </summary>
    public static class CommonFunction
    {
        /// <summary>
        /// Serializes appends within this process so lines from concurrent Log calls do not
        /// interleave in one file.
        /// </summary>
        private static readonly object logLock = new object();

        public static int tInt32(object obj)
        {
            // Null and DBNull map to 0. Other values try Convert first and then parse the text as
            // decimal and truncate, so "12.7" gives 12 and unparsable text gives 0.
            if (obj == null || obj is DBNull) return 0;
            try { return Convert.ToInt32(obj); }
            catch { }
            decimal d;
            return decimal.TryParse(obj.ToString(), out d) ? (int)d : 0;
        }

        public static long tInt64(object obj)
        {
            // Same fallback chain as tInt32, widened to long.
            if (obj == null || obj is DBNull) return 0;
            try { return Convert.ToInt64(obj); }
            catch { }
            decimal d;
            return decimal.TryParse(obj.ToString(), out d) ? (long)d : 0;
        }

        public static string tString(object obj)
        {
            return obj == null ? "" : obj.ToString();
        }

        /// <summary>
        /// 记录异常（HelpLink为出错的步骤），show为true时同时弹出提示.
        /// </summary>
        public static void CatchLog(this Exception ex, bool show = true)
        {
            // HelpLink carries the failing step, written in brackets before the full exception
            // text with its stack trace.
            Log("Error.log", "[{0}] {1}", ex.HelpLink, ex.ToString());
            if (show) MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// 在程序目录下的文件中追加一行带时间的日志.
        /// </summary>
        public static void Log(string file, string format, params object[] args)
        {
            // Format is applied only when arguments are given, so a message containing braces can
            // be logged as plain text with no args.
            string line = GetNow().ToString("yyyy-MM-dd HH:mm:ss") + " " + (args == null || args.Length == 0 ? format : string.Format(format, args));
            // Leading slashes are trimmed because Path.Combine treats a rooted name as absolute
            // and would drop the startup directory.
            string path = Path.Combine(Application.StartupPath, file.TrimStart('\\', '/'));
            try
            {
                // An IOException, such as the file being held by another process, is swallowed so
                // a failed log write does not reach the caller.
                lock (logLock) File.AppendAllText(path, line + Environment.NewLine, Encoding.UTF8);
            }
            catch (IOException) { }
        }

        /// <summary>
        /// Every log timestamp comes from this one call.
        /// </summary>
        public static DateTime GetNow()
        {
            return DateTime.Now;
        }

        /// <summary>
        /// 秒数转为 1小时2分3秒 的形式，0秒返回zeroText.
        /// </summary>
        public static string ConvertSec2Text(long seconds, string zeroText)
        {
            // Example: 3725 gives 1小时2分5秒 (3725/3600=1, 125/60=2, 3725%60=5). 3600 gives just 1小时
            // because zero parts are skipped.
            if (seconds <= 0) return zeroText;
            string text = "";
            if (seconds >= 3600) text += seconds / 3600 + "小时";
            if (seconds % 3600 >= 60) text += seconds % 3600 / 60 + "分";
            if (seconds % 60 > 0) text += seconds % 60 + "秒";
            return text;
        }

        public static void SaveXml(string file, object obj)
        {
            // Serializes by the runtime type of obj, so LoadXml must be given that same type to
            // read it back. An existing file is overwritten.
            XmlSerializer xs = new XmlSerializer(obj.GetType());
            using (StreamWriter sw = new StreamWriter(file, false, Encoding.UTF8))
            {
                xs.Serialize(sw, obj);
            }
        }

        /// <summary>
        /// 读取XML文件，读取失败时记录日志并返回null.
        /// </summary>
        public static object LoadXml(string file, Type type)
        {
            try
            {
                XmlSerializer xs = new XmlSerializer(type);
                using (StreamReader sr = new StreamReader(file, Encoding.UTF8))
                {
                    return xs.Deserialize(sr);
                }
            }
            catch (Exception ex)
            {
                // Passing false writes the log line without showing a message box.
                ex.CatchLog(false);
                return null;
            }
        }
    }
}
