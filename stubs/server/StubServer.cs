// Stand-in for the member platform's PHP back end (hy.php, login.php, card_add.php, ...), which cannot
// be had here. It answers the calls the client makes, following the protocol in the client's code:
// JSON replies with "result": 1 on success, else "msg". Users, products, cards, purchase records and
// messages come from data.json; state lives for the run. It binds to 127.0.0.1 only.
// Usage: StubServer.exe PORT [data.json]
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Script.Serialization;
using System.BOI.Program;

namespace StubServer
{
    public class Server : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, object> data;
        private readonly Dictionary<string, int> sessions = new Dictionary<string, int>();
        private readonly object stateLock = new object();
        private int onlineSeq;

        /// <summary>Reports of toolsyncfile, in order.</summary>
        public readonly List<NameValueCollection> SyncReports = new List<NameValueCollection>();

        /// <summary>Uploaded files by their returned url.</summary>
        public readonly Dictionary<string, byte[]> Uploads = new Dictionary<string, byte[]>();

        public string BaseUrl { get; private set; }

        public Server(string dataFile)
        {
            data = (Dictionary<string, object>)new JavaScriptSerializer().DeserializeObject(File.ReadAllText(dataFile, Encoding.UTF8));
        }

        public static void Main(string[] args)
        {
            string file = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.json");
            using (Server server = new Server(file))
            {
                server.Start(int.Parse(args[0]));
                Console.WriteLine("stub server at " + server.BaseUrl);
                Thread.Sleep(Timeout.Infinite);
            }
        }

        public void Start(int port)
        {
            BaseUrl = "http://127.0.0.1:" + port + "/hy/";
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Thread thread = new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = listener.GetContext(); }
                    catch (HttpListenerException) { return; }
                    catch (ObjectDisposedException) { return; }
                    try { Handle(ctx); }
                    catch (Exception ex) { Console.Error.WriteLine(ex); }
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        public void Dispose()
        {
            if (listener.IsListening) listener.Stop();
            listener.Close();
        }

        /// <summary>A table of the data file (users, cards, ...).</summary>
        public List<Dictionary<string, object>> Table(string name)
        {
            object[] rows = data[name] as object[];
            if (rows != null) data[name] = rows.Cast<Dictionary<string, object>>().ToList();
            return (List<Dictionary<string, object>>)data[name];
        }

        public Dictionary<string, object> User(int id)
        {
            return Table("users").FirstOrDefault(u => Convert.ToInt32(u["ID"]) == id);
        }

        private void Handle(HttpListenerContext ctx)
        {
            string path = ctx.Request.Url.AbsolutePath;
            if (path.EndsWith("/login.png"))
            {
                using (Bitmap bmp = new Bitmap(800, 450))
                using (MemoryStream ms = new MemoryStream())
                {
                    using (Graphics g = Graphics.FromImage(bmp)) g.Clear(Color.WhiteSmoke);
                    bmp.Save(ms, ImageFormat.Png);
                    Write(ctx, "image/png", ms.ToArray());
                }
                return;
            }
            byte[] body;
            using (MemoryStream ms = new MemoryStream())
            {
                ctx.Request.InputStream.CopyTo(ms);
                body = ms.ToArray();
            }
            NameValueCollection q = HttpUtility.ParseQueryString(ctx.Request.Url.Query);
            string contentType = ctx.Request.ContentType ?? "";
            Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
            if (contentType.StartsWith("application/x-www-form-urlencoded")) q.Add(HttpUtility.ParseQueryString(Encoding.UTF8.GetString(body)));
            else if (contentType.StartsWith("multipart/form-data")) ParseMultipart(body, contentType, q, files);
            Dictionary<string, object> reply;
            lock (stateLock)
            {
                reply = Call(Path.GetFileNameWithoutExtension(path), q, files, ctx.Request.Cookies, ctx.Request.RemoteEndPoint.Address.ToString());
            }
            if (reply.ContainsKey("sid")) ctx.Response.Headers.Add("Set-Cookie", "sid=" + reply["sid"] + "; path=/");
            Write(ctx, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(new JavaScriptSerializer().Serialize(reply)));
        }

        private static void Write(HttpListenerContext ctx, string type, byte[] bytes)
        {
            ctx.Response.ContentType = type;
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        private static void ParseMultipart(byte[] body, string contentType, NameValueCollection fields, Dictionary<string, byte[]> files)
        {
            Encoding latin = Encoding.GetEncoding(28591);
            string text = latin.GetString(body);
            string boundary = "--" + contentType.Substring(contentType.IndexOf("boundary=") + 9).Trim('"');
            foreach (string part in text.Split(new string[] { boundary }, StringSplitOptions.None))
            {
                int headEnd = part.IndexOf("\r\n\r\n");
                if (headEnd < 0) continue;
                string head = Encoding.UTF8.GetString(latin.GetBytes(part.Substring(0, headEnd)));
                string content = part.Substring(headEnd + 4);
                if (content.EndsWith("\r\n")) content = content.Substring(0, content.Length - 2);
                string name = Attribute(head, "name");
                string fileName = Attribute(head, "filename");
                if (fileName == null) fields.Add(name, Encoding.UTF8.GetString(latin.GetBytes(content)));
                else
                {
                    fields.Add(name, fileName);
                    files[name] = latin.GetBytes(content);
                }
            }
        }

        private static string Attribute(string head, string name)
        {
            string key = " " + name + "=\"";
            int at = head.IndexOf(key);
            if (at < 0) return null;
            at += key.Length;
            return head.Substring(at, head.IndexOf('"', at) - at);
        }

        public static string Md5(string text)
        {
            using (MD5 md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
        }

        private static Dictionary<string, object> Ok(params object[] pairs)
        {
            Dictionary<string, object> reply = new Dictionary<string, object> { { "result", 1 } };
            for (int i = 0; i + 1 < pairs.Length; i += 2) reply[(string)pairs[i]] = pairs[i + 1];
            return reply;
        }

        private static Dictionary<string, object> Fail(string msg)
        {
            return new Dictionary<string, object> { { "result", 0 }, { "msg", msg } };
        }

        private static int Int(NameValueCollection q, string name)
        {
            int value;
            return int.TryParse(q[name], out value) ? value : 0;
        }

        private static string Now()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }

        private Dictionary<string, object> Call(string func, NameValueCollection q, Dictionary<string, byte[]> files, CookieCollection cookies, string ip)
        {
            switch (func)
            {
                case "hy":
                    Dictionary<string, object> product = Table("products").FirstOrDefault(p => Convert.ToInt32(p["id"]) == Int(q, "id"));
                    if (product == null) return Fail("没有该产品");
                    Dictionary<string, object> hy = new Dictionary<string, object>(product);
                    foreach (string key in new string[] { "okurl", "loginimg" })
                    {
                        if (!hy[key].ToString().StartsWith("http")) hy[key] = BaseUrl + hy[key];
                    }
                    return Ok("data", hy);
                case "login":
                    Dictionary<string, object> login = Table("users").FirstOrDefault(u => (string)u["user"] == q["user"]);
                    if (login == null || Md5(login["pass"] + q["auth"]) != q["pass"]) return Fail("用户名或密码错误");
                    string sid = Guid.NewGuid().ToString("N");
                    sessions[sid] = Convert.ToInt32(login["ID"]);
                    Dictionary<string, object> first = Table("products").First();
                    return Ok("uid", login["ID"], "oid", ++onlineSeq, "sid", sid, "G_AjaxTime", 3000, "SVer", first["ver"]);
                case "logout":
                    if (cookies["sid"] != null) sessions.Remove(cookies["sid"].Value);
                    return Ok();
                case "toolsyncfile":
                    SyncReports.Add(q);
                    return Ok();
            }
            int uid;
            if (cookies["sid"] == null || !sessions.TryGetValue(cookies["sid"].Value, out uid) || cookies["uid"] == null || cookies["uid"].Value != uid.ToString())
                return Fail("登录超时，请重新登录");
            return UserCall(func, q, files, User(uid), ip);
        }

        private Dictionary<string, object> UserCall(string func, NameValueCollection q, Dictionary<string, byte[]> files, Dictionary<string, object> user, string ip)
        {
            int uid = Convert.ToInt32(user["ID"]);
            decimal funds = Convert.ToDecimal(user["Funds"]);
            int points = Convert.ToInt32(user["Points"]);
            UserAttrib attrib = new UserAttrib();
            attrib.userpower = Convert.ToInt32(user["userpower"]);
            attrib.agentpower = Convert.ToInt32(user["agentpower"]);
            bool pass2Ok = q["pass2"] != null && Md5(user["pass2"] + q["code"]) == q["pass2"];
            switch (func)
            {
                case "getuserinfo":
                    return Ok("User", new Dictionary<string, object> { { "ID", uid }, { "Name", user["Name"] }, { "Funds", funds }, { "Points", points } });
                case "getuserinfoext":
                    return Ok("User", new Dictionary<string, object> { { "userpower", attrib.userpower }, { "agentpower", attrib.agentpower }, { "VIPExpDate", user["VIPExpDate"] } });
                case "card_add":
                    int num = Int(q, "num"), money = Int(q, "money");
                    if (num < 1 || num > 50 || money <= 0) return Fail("参数错误");
                    if (!pass2Ok) return Fail("安全密码错误");
                    if (funds < num * money) return Fail("账户余额不足");
                    List<Dictionary<string, object>> cards = Table("cards");
                    Random random = new Random();
                    for (int i = 0; i < num; i++)
                    {
                        cards.Add(new Dictionary<string, object> {
                            { "ID", cards.Max(c => Convert.ToInt32(c["ID"])) + 1 }, { "UserID", uid }, { "Money", money },
                            { "CardPass", random.Next(10000000, 99999999).ToString() }, { "Status", 0 }, { "CashUserID", 0 },
                            { "CashAddtimes", null }, { "CashIP", "" }, { "Addtimes", Now() }, { "IP", ip } });
                    }
                    user["Funds"] = funds - num * money;
                    return Ok();
                case "card_list":
                    DateTime since;
                    DateTime.TryParse(q["activetimes"], out since);
                    Func<Dictionary<string, object>, string> latest = c => string.CompareOrdinal((string)c["Addtimes"], (string)c["CashAddtimes"] ?? "") > 0 ? (string)c["Addtimes"] : (string)c["CashAddtimes"];
                    List<Dictionary<string, object>> rows = Table("cards")
                        .Where(c => Convert.ToInt32(c["UserID"]) == uid && DateTime.Parse(latest(c)) > since)
                        .OrderByDescending(latest).Take(Int(q, "toprows")).ToList();
                    return rows.Count == 0 ? Ok("nodata", 1) : Ok("data", rows);
                case "point_buy":
                    int buy = Int(q, "point");
                    decimal price = CommonApplication.Point2Money(buy, attrib), paid;
                    if (buy < 1000 || buy % 1000 != 0) return Fail("购买数量错误");
                    if (!decimal.TryParse(q["money"], out paid) || paid != price) return Fail("金额错误");
                    if (!pass2Ok) return Fail("安全密码错误");
                    if (funds < price) return Fail("账户余额不足");
                    user["Funds"] = funds - price;
                    user["Points"] = points + buy;
                    return Ok();
                case "point_move":
                    int move = Int(q, "point");
                    Dictionary<string, object> target = User((int)CommonApplication.UpUserDecrypt(q["clientcode"]));
                    if (target == null || target == user) return Fail("账号代码错误");
                    if (move < 10 || move % 10 != 0) return Fail("转移数量错误");
                    int fee = attrib.agentpower > 0 ? 0 : Math.Max(1, move * 8 / 10);
                    if (Int(q, "needpoint") != fee) return Fail("扣除积分错误");
                    if (!pass2Ok) return Fail("安全密码错误");
                    if (points - move - fee < 5000) return Fail("账户积分不足");
                    user["Points"] = points - move - fee;
                    target["Points"] = Convert.ToInt32(target["Points"]) + move;
                    return Ok();
                case "user_vip":
                    int vip = Int(q, "vip"), months = Int(q, "expmonth");
                    int period = Array.IndexOf(new int[] { 1, 3, 6, 12, 24 }, months);
                    if (vip < 1 || vip > 3 || period < 0) return Fail("申请等级或期限错误");
                    decimal cost = new int[][] { new int[] { 5, 12, 22, 40, 78 }, new int[] { 10, 24, 44, 80, 150 }, new int[] { 20, 48, 88, 160, 300 } }[vip - 1][period];
                    if (Int(q, "money") != cost) return Fail("金额错误");
                    if (!pass2Ok) return Fail("安全密码错误");
                    if (funds < cost) return Fail("账户余额不足");
                    user["Funds"] = funds - cost;
                    SetVip(user, vip, months);
                    return Ok();
                case "active":
                    if (user.ContainsKey("actived")) return Fail("您已经参加过该活动");
                    user["actived"] = q["btn"];
                    SetVip(user, 3, 1);
                    return Ok();
                case "getdatabase":
                    if (q["table"] != "W_Pay_OrderbyID") return Fail("没有该数据表");
                    IEnumerable<Dictionary<string, object>> list = Table("W_Pay_OrderbyID");
                    string[] select = (q["select"] ?? "").Split('=');
                    if (select.Length == 2) list = list.Where(r => r.ContainsKey(select[0]) && Convert.ToString(r[select[0]]) == select[1]);
                    string[] order = (q["order"] ?? "").Split(' ');
                    if (order[0].Length > 0)
                    {
                        Func<Dictionary<string, object>, object> field = r => r.ContainsKey(order[0]) ? r[order[0]] : null;
                        list = order.Length > 1 && order[1].ToUpper() == "DESC" ? list.OrderByDescending(field) : list.OrderBy(field);
                    }
                    int pagecount = Math.Max(1, Int(q, "pagecount"));
                    List<Dictionary<string, object>> all = list.ToList();
                    return Ok("data", all.Skip((Math.Max(1, Int(q, "pageno")) - 1) * pagecount).Take(pagecount).ToList(), "total", all.Count);
                case "upload":
                    if (!files.ContainsKey("file")) return Fail("没有上传文件");
                    string url = (q["basepath"] ?? "upload/") + uid + "_" + Path.GetFileName(q["file"]);
                    Uploads[url] = files["file"];
                    return Ok("url", url);
                case "innermsg":
                    Dictionary<string, object> message = Table("messages").FirstOrDefault(m => Convert.ToInt32(m["id"]) == Int(q, "id"));
                    return message == null ? Fail("没有该消息") : Ok("title", message["title"], "msg", message["msg"]);
            }
            return Fail("未知的请求:" + func);
        }

        /// <summary>Sets the level; the same level extends its expiry, a new level starts from today.</summary>
        private static void SetVip(Dictionary<string, object> user, int vip, int months)
        {
            DateTime expiry;
            if (Convert.ToInt32(user["userpower"]) != vip || !DateTime.TryParse((string)user["VIPExpDate"], out expiry) || expiry < DateTime.Today) expiry = DateTime.Today;
            user["userpower"] = vip;
            user["VIPExpDate"] = expiry.AddMonths(months).ToString("yyyy-MM-dd");
        }
    }
}
