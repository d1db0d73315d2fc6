/*
 * Parses JSON text into nested Hashtable and ArrayList values held in c_hs, so callers look up
 * fields by key and cast the results. Load accepts only a top-level object. Convert walks the
 * serializer's dictionaries and object arrays recursively and returns all other values as it
 * receives them.
 */
using System.Collections;
using System.Collections.Generic;
using System.Web.Script.Serialization;

namespace System.BOI.Common
{
    /// <summary>
    /// JSON解析：对象转为Hashtable，数组转为ArrayList.
    /// </summary>
    public class JSON
    {
        public Hashtable c_hs = new Hashtable();

        public bool Load(string text)
        {
            // Reset first so a failed parse leaves an empty table rather than the previous result.
            c_hs = new Hashtable();
            try
            {
                object obj = new JavaScriptSerializer().DeserializeObject(text);
                // A top-level array or scalar is rejected with false.
                if (!(obj is IDictionary<string, object>)) return false;
                c_hs = (Hashtable)Convert(obj);
                return true;
            }
            catch (ArgumentException) { }
            catch (InvalidOperationException) { }
            return false;
        }

        private static object Convert(object obj)
        {
            IDictionary<string, object> dict = obj as IDictionary<string, object>;
            if (dict != null)
            {
                Hashtable hs = new Hashtable();
                foreach (KeyValuePair<string, object> kv in dict) hs[kv.Key] = Convert(kv.Value);
                return hs;
            }
            if (obj is object[])
            {
                ArrayList list = new ArrayList();
                foreach (object item in (object[])obj) list.Add(Convert(item));
                return list;
            }
            return obj;
        }
    }
}
