/*
 * Wraps a SQLite file: each call opens its own connection from the stored connection string and
 * disposes of it afterwards. The constructor runs a schema script when that file exists. GetData
 * and ExecuteScalar catch any exception, store it in Error and return -1 or null.
 * FillJSONtoDataBase and the constructor let exceptions reach the caller.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;
using System.BOI.Common;

namespace System.BOI.Program
{
    /// <summary>
    /// 本地SQLite数据库；打开时执行随程序发布的建表脚本（表不存在时建立）.
    /// </summary>
    public class DataBase
    {
        private readonly string connString;

        /// <summary>
        /// 最近一次出错的异常.
        /// </summary>
        public Exception Error;

        public DataBase(string file, string schemaFile)
        {
            connString = "Data Source=" + file;
            if (File.Exists(schemaFile))
            {
                using (SqliteConnection conn = Open())
                using (SqliteCommand cmd = new SqliteCommand(File.ReadAllText(schemaFile), conn))
                {
                    // The whole script text is sent as one command; an error here is not caught.
                    cmd.ExecuteNonQuery();
                }
            }
        }

        private SqliteConnection Open()
        {
            SqliteConnection conn = new SqliteConnection(connString);
            conn.Open();
            return conn;
        }

        /// <summary>
        /// 查询到新表，返回行数，出错返回-1并设置Error.
        /// </summary>
        public int GetData(string sql, ref DataTable dt)
        {
            try
            {
                DataTable table = new DataTable();
                using (SqliteConnection conn = Open())
                using (SqliteDataAdapter da = new SqliteDataAdapter(sql, conn))
                {
                    da.Fill(table);
                }
                // dt is replaced only after a successful fill, so on failure the caller's table
                // stays as it was; 0 rows returns 0, distinct from the -1 error value.
                dt = table;
                return table.Rows.Count;
            }
            catch (Exception ex)
            {
                Error = ex;
                return -1;
            }
        }

        public object ExecuteScalar(string sql)
        {
            try
            {
                using (SqliteConnection conn = Open())
                using (SqliteCommand cmd = new SqliteCommand(sql, conn))
                {
                    // A query with no row also yields null, but only an error sets Error.
                    return cmd.ExecuteScalar();
                }
            }
            catch (Exception ex)
            {
                Error = ex;
                return null;
            }
        }

        /// <summary>
        /// 把json中data的各行按ID插入或替换到表中，只取表自有的字段.
        /// </summary>
        public int FillJSONtoDataBase(JSON json, string table)
        {
            // Expects the "data" entry to be an ArrayList of Hashtable rows; anything else inserts
            // nothing and returns 0.
            ArrayList rows = json.c_hs["data"] as ArrayList;
            if (rows == null) return 0;
            using (SqliteConnection conn = Open())
            using (SqliteTransaction tran = conn.BeginTransaction())
            {
                List<string> columns = new List<string>();
                // Column 1 of table_info is the column name; double quotes are removed from the
                // table name before it is quoted.
                using (SqliteCommand cmd = new SqliteCommand("PRAGMA table_info(\"" + table.Replace("\"", "") + "\")", conn))
                using (SqliteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read()) columns.Add(reader.GetString(1));
                }
                int count = 0;
                foreach (object item in rows)
                {
                    Hashtable row = item as Hashtable;
                    if (row == null) continue;
                    // Keeps only table columns present in the row, matched by Hashtable's
                    // case-sensitive keys; a row sharing no column is skipped.
                    List<string> names = columns.FindAll(c => row.ContainsKey(c));
                    if (names.Count == 0) continue;
                    using (SqliteCommand cmd = new SqliteCommand(conn))
                    {
                        // Columns ID, Name and a row {ID, Name, Extra} give insert or replace into
                        // "t" ("ID","Name") values (@p0,@p1), replacing any row with the same key.
                        cmd.CommandText = "insert or replace into \"" + table.Replace("\"", "") + "\" (\"" + string.Join("\",\"", names.ToArray())
                            + "\") values (" + string.Join(",", names.ConvertAll(n => "@p" + names.IndexOf(n)).ToArray()) + ")";
                        for (int i = 0; i < names.Count; i++) cmd.Parameters.AddWithValue("@p" + i, row[names[i]] ?? DBNull.Value);
                        count += cmd.ExecuteNonQuery();
                    }
                }
                // A single commit covers all rows; an exception before it leaves the transaction
                // uncommitted, and disposal rolls it back.
                tran.Commit();
                return count;
            }
        }
    }
}
