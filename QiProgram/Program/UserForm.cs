/*
 * Applies a common window look and sends requests to the server. Both public request methods go
 * through Request. It builds the URL from PD.WebSite, optionally adds the user's session cookies,
 * parses the reply as JSON and requires its result to be 1. Any failure returns false and leaves
 * the reason in PD.AjaxFuncMsg.
 */
using System.Net;
using System.BOI.Common;

namespace System.BOI.Program
{
    /// <summary>
    /// 窗口外观与后台请求.
    /// </summary>
    public static class UserForm
    {
        /// <summary>
        /// 统一窗口外观：主窗口为MDI容器，其他窗口用主窗口的图标.
        /// </summary>
        public static void ChangeUI(System.Windows.Forms.Form form, System.Windows.Forms.Form owner = null, _Plam plam = _Plam.None)
        {
            // The owner is set even before the main window exists.
            if (owner != null) form.Owner = owner;
            // Before InitParams sets frmMain, no other styling is applied.
            if (PD.frmMain == null) return;
            if (form == PD.frmMain)
            {
                form.IsMdiContainer = true;
                return;
            }
            form.Icon = PD.frmMain.Icon;
        }

        /// <summary>
        /// 请求后台 WebSite + func + ".php?" + 参数，posts不为null时POST.
        /// </summary>
        public static bool RequestFuncPHP(string func, string requestParams, string posts, ref JSON json)
        {
            return Request(func, requestParams, posts, ref json, false);
        }

        /// <summary>
        /// 同RequestFuncPHP，并带上当前用户的会话Cookie（uid、oid、sid）.
        /// </summary>
        public static bool RequestFunc(string func, string requestParams, string posts, ref JSON json, _Plam plam = _Plam.None)
        {
            // A non-None plam is appended as its integer value after the given parameters.
            if (plam != _Plam.None) requestParams += "&plam=" + (int)plam;
            return Request(func, requestParams, posts, ref json, true);
        }

        private static bool Request(string func, string requestParams, string posts, ref JSON json, bool withUser)
        {
            // A null json is replaced so callers may pass null.
            if (json == null) json = new JSON();
            HTTP http = new HTTP();
            http.Posts = posts;
            http.Timeout = PD.Timeout_Web;
            if (withUser)
            {
                http.SetCookie(new Cookie("uid", PD.User.ID.ToString()));
                http.SetCookie(new Cookie("oid", PD.User.OnlineID.ToString()));
                http.SetCookie(new Cookie("sid", PD.User.SID));
            }
            try
            {
                // Function "innermsg" with "id=3" requests PD.WebSite + "innermsg.php?id=3"; a
                // reply that is not valid JSON counts as a failure.
                if (!json.Load(http.Request(PD.WebSite + func + ".php?" + requestParams)))
                {
                    PD.AjaxFuncMsg = "服务器返回数据格式错误";
                    return false;
                }
            }
            catch (Exception ex) when (ex is WebException || ex is UriFormatException || ex is NotSupportedException || ex is IO.IOException)
            {
                // Only these network and I/O exception types are turned into false; other
                // exceptions propagate.
                PD.AjaxFuncMsg = ex.Message;
                return false;
            }
            if (CommonFunction.tInt32(json.c_hs["result"]) != 1)
            {
                // Any result other than 1, including a missing one, fails with the server's msg
                // text.
                PD.AjaxFuncMsg = CommonFunction.tString(json.c_hs["msg"]);
                return false;
            }
            return true;
        }
    }
}
