/*
 * Holds the logged-in user's identity, session, balances and permission levels. SetUser and
 * SetUserInfoExt fill fields from server Hashtables and cast their argument, so it must be one.
 * Logout resets every field except Global.
 */
using System.Collections;
using System.BOI.Common;

namespace System.BOI.Program
{
    /// <summary>
    /// 当前登录用户.
    /// </summary>
    public class UserInfo
    {
        /// <summary>
        /// ID, OnlineID and SID are sent as the uid, oid and sid cookies on session requests.
        /// </summary>
        public int ID;
        public int OnlineID;
        public string SID = "";
        public string Name = "";
        public bool Logined;
        public UserGlobal Global = new UserGlobal();
        public decimal Funds;
        public int Points;
        public DateTime VIPExpDate;
        public UserAttrib Attrib = new UserAttrib();

        /// <summary>
        /// 由getuserinfo返回的User设置ID、用户名、余额、积分.
        /// </summary>
        public void SetUser(object obj)
        {
            Hashtable hs = (Hashtable)obj;
            ID = CommonFunction.tInt32(hs["ID"]);
            Name = CommonFunction.tString(hs["Name"]);
            // A missing Funds entry becomes 0.
            Funds = Convert.ToDecimal(hs["Funds"] ?? 0);
            Points = CommonFunction.tInt32(hs["Points"]);
        }

        /// <summary>
        /// 由getuserinfoext返回的User设置会员级别、代理级别、VIP到期日.
        /// </summary>
        public void SetUserInfoExt(object obj)
        {
            Hashtable hs = (Hashtable)obj;
            Attrib.userpower = CommonFunction.tInt32(hs["userpower"]);
            Attrib.agentpower = CommonFunction.tInt32(hs["agentpower"]);
            // An unparsable date leaves VIPExpDate at DateTime.MinValue.
            DateTime.TryParse(CommonFunction.tString(hs["VIPExpDate"]), out VIPExpDate);
        }

        public void Logout()
        {
            Logined = false;
            ID = 0;
            OnlineID = 0;
            SID = "";
            Name = "";
            Funds = 0;
            Points = 0;
            VIPExpDate = DateTime.MinValue;
            Attrib = new UserAttrib();
        }
    }

    public class UserGlobal
    {
        public bool bCrypt;
    }

    /// <summary>
    /// 用户权限：userpower 0免费 1个人基本版 2个人标准版 3个人高级版；agentpower 代理级别.
    /// </summary>
    public class UserAttrib
    {
        public int userpower;
        public int agentpower;

        private static readonly string[] powerNames = { "免费", "个人基本版", "个人标准版", "个人高级版" };

        public string UserPowerTip(int level)
        {
            // Levels outside 1–3 fall back to the level-0 name, so 5 gives 免费.
            return level > 0 && level < powerNames.Length ? powerNames[level] : powerNames[0];
        }
    }
}
