// Stand-in for the game's server: builds the master DB the client downloads. data/master.sql is run
// into an SQLCipher file keyed with AppConst.SqlcipherKey, through the native library `sqlcipher`
// (Debian's libsqlcipher), by the same calls the client's SqliteDB makes; then every table is read
// back for the server's own lookups.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace GameServer
{
    public static class MasterDb
    {
        const string DllName = "sqlcipher";
        const int SqliteOk = 0, SqliteRow = 100;
        const int SqliteInteger = 1, SqliteFloat = 2, SqliteText = 3, SqliteBlob = 4;

        [DllImport(DllName, EntryPoint = "sqlite3_open")] static extern int sqlite3_open(string filename, out IntPtr db);
        [DllImport(DllName, EntryPoint = "sqlite3_close")] static extern int sqlite3_close(IntPtr db);
        [DllImport(DllName, EntryPoint = "sqlite3_key")] static extern int sqlite3_key(IntPtr db, string key, int keyLen);
        [DllImport(DllName, EntryPoint = "sqlite3_exec")] static extern int sqlite3_exec(IntPtr db, byte[] sql, IntPtr callback, IntPtr arg, out IntPtr errmsg);
        [DllImport(DllName, EntryPoint = "sqlite3_free")] static extern void sqlite3_free(IntPtr p);
        [DllImport(DllName, EntryPoint = "sqlite3_errmsg")] static extern IntPtr sqlite3_errmsg(IntPtr db);
        [DllImport(DllName, EntryPoint = "sqlite3_prepare_v2")] static extern int sqlite3_prepare_v2(IntPtr db, byte[] sql, int nByte, out IntPtr stmt, IntPtr tail);
        [DllImport(DllName, EntryPoint = "sqlite3_step")] static extern int sqlite3_step(IntPtr stmt);
        [DllImport(DllName, EntryPoint = "sqlite3_finalize")] static extern int sqlite3_finalize(IntPtr stmt);
        [DllImport(DllName, EntryPoint = "sqlite3_column_count")] static extern int sqlite3_column_count(IntPtr stmt);
        [DllImport(DllName, EntryPoint = "sqlite3_column_name")] static extern IntPtr sqlite3_column_name(IntPtr stmt, int col);
        [DllImport(DllName, EntryPoint = "sqlite3_column_type")] static extern int sqlite3_column_type(IntPtr stmt, int col);
        [DllImport(DllName, EntryPoint = "sqlite3_column_int64")] static extern long sqlite3_column_int64(IntPtr stmt, int col);
        [DllImport(DllName, EntryPoint = "sqlite3_column_double")] static extern double sqlite3_column_double(IntPtr stmt, int col);
        [DllImport(DllName, EntryPoint = "sqlite3_column_text")] static extern IntPtr sqlite3_column_text(IntPtr stmt, int col);

        /// <summary>Runs <paramref name="sqlPath"/> into a new keyed file at <paramref name="dbPath"/>
        /// and returns every table's rows (column name to long / double / string / null).</summary>
        public static Dictionary<string, List<Dictionary<string, object>>> Build(string sqlPath, string dbPath, string key)
        {
            if (File.Exists(dbPath)) { File.Delete(dbPath); }
            Check(sqlite3_open(dbPath, out var db), IntPtr.Zero, "open " + dbPath);
            try
            {
                Check(sqlite3_key(db, key, key.Length), db, "key");
                var rc = sqlite3_exec(db, Utf8(File.ReadAllText(sqlPath)), IntPtr.Zero, IntPtr.Zero, out var err);
                if (rc != SqliteOk)
                {
                    var message = Marshal.PtrToStringUTF8(err);
                    sqlite3_free(err);
                    throw new InvalidOperationException(sqlPath + ": " + message);
                }
                var tables = new Dictionary<string, List<Dictionary<string, object>>>();
                foreach (var row in Query(db, "SELECT name FROM sqlite_master WHERE type = 'table'"))
                {
                    var name = (string)row["name"];
                    tables[name] = Query(db, "SELECT * FROM \"" + name + "\"");
                }
                return tables;
            }
            finally
            {
                sqlite3_close(db);
            }
        }

        static List<Dictionary<string, object>> Query(IntPtr db, string sql)
        {
            Check(sqlite3_prepare_v2(db, Utf8(sql), -1, out var stmt, IntPtr.Zero), db, sql);
            try
            {
                var count = sqlite3_column_count(stmt);
                var names = new string[count];
                for (var i = 0; i < count; i++) { names[i] = Marshal.PtrToStringUTF8(sqlite3_column_name(stmt, i)); }
                var rows = new List<Dictionary<string, object>>();
                while (sqlite3_step(stmt) == SqliteRow)
                {
                    var row = new Dictionary<string, object>();
                    for (var i = 0; i < count; i++)
                    {
                        switch (sqlite3_column_type(stmt, i))
                        {
                            case SqliteInteger: row[names[i]] = sqlite3_column_int64(stmt, i); break;
                            case SqliteFloat: row[names[i]] = sqlite3_column_double(stmt, i); break;
                            case SqliteText:
                            case SqliteBlob: row[names[i]] = Marshal.PtrToStringUTF8(sqlite3_column_text(stmt, i)); break;
                            default: row[names[i]] = null; break;
                        }
                    }
                    rows.Add(row);
                }
                return rows;
            }
            finally
            {
                sqlite3_finalize(stmt);
            }
        }

        static byte[] Utf8(string s)
        {
            var bytes = System.Text.Encoding.UTF8.GetBytes(s);
            Array.Resize(ref bytes, bytes.Length + 1);
            return bytes;
        }

        static void Check(int rc, IntPtr db, string what)
        {
            if (rc != SqliteOk)
            {
                var message = db == IntPtr.Zero ? "" : Marshal.PtrToStringUTF8(sqlite3_errmsg(db));
                throw new InvalidOperationException("sqlcipher: " + what + ": " + rc + " " + message);
            }
        }
    }
}
