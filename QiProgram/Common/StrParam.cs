/*
 * Builds and parses ordered name=value lists joined by a separator, with values optionally
 * URL-encoded. Setting String replaces all items by parsing the text, and reading it rebuilds the
 * text in insertion order. The typed GetParam overloads read through the string one.
 */
using System.Collections.Generic;
using System.Web;

namespace System.BOI.Common
{
    /// <summary>
    /// 参数串：name=value 对，以分隔符连接（如 func=HREF|param=url）；encode为true时值经URL编码.
    /// </summary>
    public class StrParam
    {
        private readonly string separator;
        private readonly bool encode;
        private readonly List<KeyValuePair<string, string>> items = new List<KeyValuePair<string, string>>();

        /// <summary>
        /// The default is semicolon-separated with URL-encoded values, so a semicolon inside a
        /// value is escaped.
        /// </summary>
        public StrParam() : this(";", true)
        {
        }

        public StrParam(string separator, bool encode)
        {
            this.separator = separator;
            this.encode = encode;
        }

        public string String
        {
            get
            {
                List<string> parts = new List<string>();
                // Example: items (func, HREF) and (param, a b) with separator | and encoding give
                // func=HREF|param=a+b. Names are never encoded.
                foreach (KeyValuePair<string, string> kv in items) parts.Add(kv.Key + "=" + (encode ? HttpUtility.UrlEncode(kv.Value) : kv.Value));
                return string.Join(separator, parts.ToArray());
            }
            set
            {
                items.Clear();
                // Parts without = are dropped. A repeated name keeps its first position but takes
                // the last value, because SetParam replaces in place.
                foreach (string part in (value ?? "").Split(new string[] { separator }, StringSplitOptions.RemoveEmptyEntries))
                {
                    int eq = part.IndexOf('=');
                    if (eq < 0) continue;
                    string v = part.Substring(eq + 1);
                    // Only the text after the first = is the value, so param=a=b keeps a=b.
                    SetParam(part.Substring(0, eq), encode ? HttpUtility.UrlDecode(v) : v);
                }
            }
        }

        public string GetParam(string name, string defaultValue)
        {
            int i = items.FindIndex(kv => kv.Key == name);
            return i < 0 ? defaultValue : items[i].Value;
        }

        public int GetParam(string name, int defaultValue)
        {
            int value;
            // A missing name and unparsable text both fall back to defaultValue.
            return int.TryParse(GetParam(name, ""), out value) ? value : defaultValue;
        }

        public bool GetParam(string name, bool defaultValue)
        {
            bool value;
            return bool.TryParse(GetParam(name, ""), out value) ? value : defaultValue;
        }

        public void SetParam(string name, object value)
        {
            // Convert.ToString turns null into an empty string and formats numbers with the
            // current culture.
            KeyValuePair<string, string> kv = new KeyValuePair<string, string>(name, Convert.ToString(value));
            int i = items.FindIndex(x => x.Key == name);
            if (i < 0) items.Add(kv);
            else items[i] = kv;
        }
    }
}
