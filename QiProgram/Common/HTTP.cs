/*
 * Wraps HttpWebRequest for text requests, form posts, multipart uploads and image downloads, with
 * cookies shared through one static container. Every request is built by Create, which copies the
 * shared jar's cookies and then this instance's own cookies into a fresh per-request container.
 * ReadText stores each response's cookies back into the jar, so a session cookie set by one
 * response goes out with later requests from every HTTP instance. Posts chooses the method for
 * Request and supplies the extra fields for Upload.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

namespace System.BOI.Common
{
    /// <summary>
    /// 网页请求：表单参数、Cookie、文件上传、图片下载.
    /// </summary>
    public class HTTP
    {
        /// <summary>
        /// 表单参数（a=1&amp;b=2），不为null时以POST提交.
        /// </summary>
        public string Posts;

        /// <summary>
        /// Milliseconds, applied both to waiting for the response and to reading or writing the
        /// streams of each request.
        /// </summary>
        internal int Timeout = 100000;

        /// <summary>
        /// 服务器设置的Cookie（如会话），之后的请求都带上；SetCookie设置的同名Cookie只用于本对象的请求.
        /// </summary>
        private static readonly CookieContainer jar = new CookieContainer();

        /// <summary>
        /// Cookies for this instance only; in Create they replace jar cookies of the same name.
        /// </summary>
        private readonly List<Cookie> cookies = new List<Cookie>();

        public void SetCookie(Cookie cookie)
        {
            cookies.Add(cookie);
        }

        private HttpWebRequest Create(string url)
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.Timeout = Timeout;
            req.ReadWriteTimeout = Timeout;
            // A fresh container filled with copies lets instance cookies override jar cookies
            // without changing the jar itself.
            req.CookieContainer = new CookieContainer();
            foreach (Cookie c in jar.GetCookies(req.RequestUri))
            {
                // A jar cookie is skipped when this instance has one of the same name, so a value
                // set through SetCookie wins over the server's. Copies carry only name and value.
                if (!cookies.Exists(x => x.Name == c.Name)) req.CookieContainer.Add(req.RequestUri, new Cookie(c.Name, c.Value));
            }
            foreach (Cookie c in cookies) req.CookieContainer.Add(req.RequestUri, new Cookie(c.Name, c.Value));
            return req;
        }

        private static string ReadText(HttpWebRequest req)
        {
            using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
            using (StreamReader sr = new StreamReader(resp.GetResponseStream(), Encoding.UTF8))
            {
                // Cookies from every response read here, uploads included, join the shared jar for
                // later requests.
                jar.Add(resp.Cookies);
                // The body is always decoded as UTF-8, whatever charset the response declares.
                return sr.ReadToEnd();
            }
        }

        /// <summary>
        /// 请求网址，返回文本；Posts不为null时POST表单.
        /// </summary>
        internal string Request(string url)
        {
            HttpWebRequest req = Create(url);
            if (Posts != null)
            {
                // Posts is sent exactly as given, so its values must already be URL-encoded.
                byte[] body = Encoding.UTF8.GetBytes(Posts);
                req.Method = "POST";
                req.ContentType = "application/x-www-form-urlencoded";
                req.ContentLength = body.Length;
                using (Stream s = req.GetRequestStream()) s.Write(body, 0, body.Length);
            }
            return ReadText(req);
        }

        /// <summary>
        /// multipart上传：Posts中的字段和文件，返回服务器回复.
        /// </summary>
        public string Upload(string url, string field, string file, string contentType)
        {
            // The boundary is built from the clock's ticks in hex, so it differs between calls.
            string boundary = "----BOI" + DateTime.Now.Ticks.ToString("x");
            HttpWebRequest req = Create(url);
            req.Method = "POST";
            req.ContentType = "multipart/form-data; boundary=" + boundary;
            using (MemoryStream ms = new MemoryStream())
            {
                StringBuilder head = new StringBuilder();
                // Each pair in Posts becomes its own form-data part with the value URL-decoded.
                // For example, "id=5&name=a%20b" yields the parts id=5 and name=a b, and a pair
                // without = is sent with an empty value.
                foreach (string pair in (Posts ?? "").Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    int eq = pair.IndexOf('=');
                    string name = eq < 0 ? pair : pair.Substring(0, eq);
                    string value = eq < 0 ? "" : HttpUtility.UrlDecode(pair.Substring(eq + 1));
                    head.AppendFormat("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}\r\n", boundary, name, value);
                }
                // The file part comes last, named by field, with only the file name and no
                // directory, and defaults to octet-stream when no type is given.
                head.AppendFormat("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"; filename=\"{2}\"\r\nContent-Type: {3}\r\n\r\n",
                    boundary, field, Path.GetFileName(file), string.IsNullOrEmpty(contentType) ? "application/octet-stream" : contentType);
                byte[] bytes = Encoding.UTF8.GetBytes(head.ToString());
                ms.Write(bytes, 0, bytes.Length);
                bytes = File.ReadAllBytes(file);
                ms.Write(bytes, 0, bytes.Length);
                bytes = Encoding.UTF8.GetBytes("\r\n--" + boundary + "--\r\n");
                ms.Write(bytes, 0, bytes.Length);
                // The whole body is assembled in memory first so ContentLength is known before the
                // request stream opens.
                req.ContentLength = ms.Length;
                using (Stream s = req.GetRequestStream()) ms.WriteTo(s);
            }
            return ReadText(req);
        }

        /// <summary>
        /// 下载图片，失败返回null.
        /// </summary>
        public Image GetImage(string url)
        {
            try
            {
                using (WebResponse resp = Create(url).GetResponse())
                using (Stream s = resp.GetResponseStream())
                using (MemoryStream ms = new MemoryStream())
                {
                    // Copied into memory first because Image.FromStream needs a seekable stream
                    // that stays open as long as the image does.
                    s.CopyTo(ms);
                    // The Bitmap copy lets the decoded image and its stream be disposed, while the
                    // caller keeps an independent image.
                    using (Image img = Image.FromStream(ms)) return new Bitmap(img);
                }
            }
            catch (WebException) { }
            catch (ArgumentException) { }
            catch (UriFormatException) { }
            // Network errors, bad addresses and data that is not an image all end here with null.
            return null;
        }
    }
}
