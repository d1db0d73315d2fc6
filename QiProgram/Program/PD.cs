/*
 * Program-wide static state, read and written by the other classes: main window, program type,
 * logged-in user, database, server settings and login options. InitParams must run before db is
 * used; until then db is null and the timeouts keep their defaults.
 */
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.BOI.Common;

namespace System.BOI.Program
{
    /// <summary>
    /// 程序全局数据.
    /// </summary>
    public static class PD
    {
        public static System.BOI.Forms.Form frmMain;
        public static ProgramType Type;
        public static UserInfo User = new UserInfo();
        public static DataBase db;

        public static string WebSite = "";
        public static string WebSiteName = "";
        public static int HYID;
        public static string HYokurl = "";
        public static string AjaxFuncMsg = "";
        public static int AjaxTimeSpan;
        public static DateTime StartLoginTime;

        public static string Username = "";
        public static string Password = "";
        public static bool saveuser;
        public static bool autologin;
        public static bool bAutoRun;
        public static bool bUpdate;

        public static int Timeout_Web = 5000;
        public static int Timeout_WebBrowser = 10000;
        public static Thread ThreadTick;

        /// <summary>
        /// 初始化：主窗口、程序类型、超时设置、命令行参数、本地数据库.
        /// </summary>
        public static void InitParams(System.BOI.Forms.Form form, ProgramType type)
        {
            frmMain = form;
            Type = type;
            // Missing INI entries fall back to the same defaults as the field initialisers.
            Timeout_Web = CommonFunction.tInt32(INI.Load("CommonSet", "Timeout_Web", "5000"));
            Timeout_WebBrowser = CommonFunction.tInt32(INI.Load("CommonSet", "Timeout_WebBrowser", "10000"));
            // Index 0 is the program path, so only a real argument "-autorun" counts.
            bAutoRun = Array.IndexOf(Environment.GetCommandLineArgs(), "-autorun") > 0;
            // Both the database and its schema script sit beside the executable.
            db = new DataBase(Path.Combine(Application.StartupPath, "Data.db"), Path.Combine(Application.StartupPath, "Data.sql"));
        }
    }
}
