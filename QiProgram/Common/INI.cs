/*
 * Reads and writes key=value lines grouped under [section] headers in Application.ini beside the
 * program, rereading the whole file on each call. Load scans lines in order and returns the first
 * match inside the named section. Save rewrites the file after replacing or inserting one line.
 * Both methods hold the same lock, so within the process a Save cannot interleave with a Load.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace System.BOI.Common
{
    /// <summary>
    /// 程序目录下 Application.ini 的读写（[节] 键=值，UTF-8）.
    /// </summary>
    public static class INI
    {
        private static readonly object fileLock = new object();

        private static string FileName
        {
            get { return Path.Combine(Application.StartupPath, "Application.ini"); }
        }

        public static string Load(string section, string key, string defaultValue)
        {
            lock (fileLock)
            {
                // A missing file returns the default and does not create the file.
                if (!File.Exists(FileName)) return defaultValue;
                bool inSection = false;
                foreach (string raw in File.ReadAllLines(FileName, Encoding.UTF8))
                {
                    string line = raw.Trim();
                    if (line.StartsWith("[") && line.EndsWith("]"))
                    {
                        // The section name must match the text between the brackets exactly, case
                        // included, while the key comparison trims spaces around the name.
                        inSection = line.Substring(1, line.Length - 2) == section;
                        continue;
                    }
                    int eq = line.IndexOf('=');
                    // Lines without =, and keys outside the section, are skipped. If a key is
                    // repeated, the first one wins.
                    if (!inSection || eq < 0 || line.Substring(0, eq).Trim() != key) continue;
                    // The value is taken from the untrimmed line so that quoted leading spaces
                    // survive. For example, key=" a " returns space, a, space, without the quotes.
                    string value = raw.Substring(raw.IndexOf('=') + 1);
                    // 带引号保存的值原样返回（保留首尾空格）
                    if (value.Length > 1 && value.StartsWith("\"") && value.EndsWith("\"")) return value.Substring(1, value.Length - 2);
                    return value.Trim();
                }
                return defaultValue;
            }
        }

        public static bool Load(string section, string key, bool defaultValue)
        {
            bool value;
            // The stored text must parse as True or False in any case; anything else yields
            // defaultValue.
            return bool.TryParse(Load(section, key, defaultValue.ToString()), out value) ? value : defaultValue;
        }

        public static void Save(string section, string key, bool value)
        {
            Save(section, key, value.ToString());
        }

        public static void Save(string section, string key, int value)
        {
            Save(section, key, value.ToString());
        }

        /// <summary>
        /// 保存键值；quote为true时值加引号保存，读出时保留首尾空格.
        /// </summary>
        public static void Save(string section, string key, string value, bool quote = false)
        {
            if (quote) value = "\"" + value + "\"";
            lock (fileLock)
            {
                List<string> lines = File.Exists(FileName) ? new List<string>(File.ReadAllLines(FileName, Encoding.UTF8)) : new List<string>();
                // Finds the first header that matches after trimming. A missing section is
                // appended at the end together with this key.
                int sectionAt = lines.FindIndex(l => l.Trim() == "[" + section + "]");
                if (sectionAt < 0)
                {
                    lines.Add("[" + section + "]");
                    lines.Add(key + "=" + value);
                }
                else
                {
                    int end = sectionAt + 1;
                    while (end < lines.Count && !lines[end].Trim().StartsWith("[")) end++;
                    int keyAt = lines.FindIndex(sectionAt + 1, end - sectionAt - 1, l => l.Contains("=") && l.Substring(0, l.IndexOf('=')).Trim() == key);
                    // A new key goes just before the next header, after any blank lines that end
                    // this section.
                    if (keyAt < 0) lines.Insert(end, key + "=" + value);
                    else lines[keyAt] = key + "=" + value;
                }
                // Written as UTF-8 without a byte-order mark, which Load still reads as UTF-8.
                File.WriteAllLines(FileName, lines.ToArray(), new UTF8Encoding(false));
            }
        }
    }
}
