/*
 * A P/Invoke wrapper over the sqlcipher native library that opens encrypted database files and
 * returns query results as row dictionaries. A static registry maps logical names to path
 * providers and caches one open instance per name. Get opens lazily, Close and Refresh drop or
 * reopen entries, and RemoveAll closes and deletes the files. Each instance holds one native
 * connection, which is keyed with AppConst.SqlcipherKey right after it opens. ExecuteQuery
 * prepares a statement, steps through the rows, converts each column by its SQLite type, and
 * finalizes the statement.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.IO;
using Product.DM;

namespace Product.DM.Private
{
    public class SqliteDB
    {
        public const string Default = "default";
        /// <summary>
        /// Paths are stored as functions and evaluated each time they are needed, so
        /// AppConfig.DbPath is read afresh on every open. Default is the only registered name.
        /// </summary>
        static Dictionary<string, Func<string>> dbPathMap = new Dictionary<string, Func<string>>() {
            { Default, () => { return AppConfig.DbPath; } },
        };
        /// <summary>
        /// IsOpen reports the presence of a key here; it does not look at an instance's isOpened
        /// flag.
        /// </summary>
        static Dictionary<string, SqliteDB> instances = new Dictionary<string, SqliteDB>();

		/// <summary>
		/// These values match SQLite's result codes (SQLITE_OK, SQLITE_ROW, SQLITE_DONE) and its
		/// column type codes as defined in sqlite3.h.
		/// </summary>
		const int SqliteOk = 0;
		const int SqliteRow = 100;
		const int SqliteDone = 101;
		const int SqliteInteger = 1;
		const int SqliteFloat = 2;
		const int SqliteText = 3;
		const int SqliteBlob = 4;
		const int SqliteNull = 5;

		const string DllName = "sqlcipher";

		[DllImport(DllName, EntryPoint="sqlite3_open")] static extern int sqlite3_open(string filename, out IntPtr db);
		[DllImport(DllName, EntryPoint="sqlite3_close")] static extern int sqlite3_close(IntPtr db);
		[DllImport(DllName, EntryPoint="sqlite3_prepare_v2")] static extern int sqlite3_prepare_v2(IntPtr db, string zSql, int nByte, out IntPtr ppStmpt, IntPtr pzTail);
		[DllImport(DllName, EntryPoint="sqlite3_step")] static extern int sqlite3_step(IntPtr stmt);
		[DllImport(DllName, EntryPoint="sqlite3_finalize")] static extern int sqlite3_finalize(IntPtr stmt);
		[DllImport(DllName, EntryPoint="sqlite3_errmsg")] static extern IntPtr sqlite3_errmsg(IntPtr db);

		[DllImport(DllName, EntryPoint="sqlite3_column_count")] static extern int sqlite3_column_count(IntPtr stmt);
		[DllImport(DllName, EntryPoint="sqlite3_column_name")] static extern IntPtr sqlite3_column_name(IntPtr stmt, int iCol);
		[DllImport(DllName, EntryPoint="sqlite3_column_type")] static extern int sqlite3_column_type(IntPtr stmt, int iCol);
		[DllImport(DllName, EntryPoint="sqlite3_column_int")] static extern int sqlite3_column_int(IntPtr stmt, int iCol);
		[DllImport(DllName, EntryPoint="sqlite3_column_int64")] static extern long sqlite3_column_int64(IntPtr stmt, int iCol);
		[DllImport(DllName, EntryPoint="sqlite3_column_text")] static extern IntPtr sqlite3_column_text(IntPtr stmt, int iCol);
		[DllImport(DllName, EntryPoint="sqlite3_column_double")] static extern double sqlite3_column_double(IntPtr stmt, int iCol);
		[DllImport(DllName, EntryPoint="sqlite3_column_blob")] static extern IntPtr sqlite3_column_blob(IntPtr stmt, int iCol);
		[DllImport(DllName, EntryPoint="sqlite3_column_bytes")] static extern int sqlite3_column_bytes(IntPtr stmt, int iCol);

        /// <summary>
        /// sqlcipher's call that supplies the encryption key; Open makes it right after
        /// sqlite3_open, before any query runs.
        /// </summary>
        [DllImport(DllName, EntryPoint="sqlite3_key")] static extern int sqlite3_key(IntPtr db, string key, int keyLen);

		IntPtr conn;
		bool isOpened;

        public SqliteDB(string dbPath)
        {
			// sqlite3_open creates an empty database when the file is missing, so a missing path
			// is rejected here first.
			if (!File.Exists(dbPath)) {
				throw new Exception(string.Format("does not exist db file: {0}", dbPath));
			}

			this.Open(dbPath);
        }

        public static int GetVersion(string dbName = Default)
        {
            // Returns 0 when the file is absent. Otherwise it opens the database through Get if
            // needed and reads Version from the first VersionMaster row.
            if (File.Exists(dbPathMap[dbName].Invoke())) {
                if (IsOpen(dbName)) {
                    return VersionMaster.GetList()[0].Version;
                } else {
                    Get(dbName);
                    return VersionMaster.GetList()[0].Version;
                }
            } else {
                // まだマスターファイルがない場合は0
                return 0;
            }
        }

        public static bool IsOpen(string dbName = Default)
        {
            return instances.ContainsKey(dbName);
        }

        public static void Open()
        {
            // Opens every registered name; Get reuses any instance that is already cached.
            foreach (var dbName in dbPathMap.Keys) {
                Get(dbName);
            }
        }

        public static void RemoveAll()
        {
            foreach (var pair in dbPathMap) {
                // Closing first releases the native handle before the file is deleted. Files for
                // names that were never opened are deleted too.
                if (instances.ContainsKey(pair.Key)) {
                    Close(pair.Key);
                }

                var filePath = pair.Value.Invoke();
                if (File.Exists(filePath)) {
                    File.Delete(filePath);
                }
            }
        }

        public static SqliteDB Get(string dbName = Default)
        {
            // A missing file makes the constructor throw before Add runs, so nothing is cached and
            // the next Get tries again.
            if (!instances.ContainsKey(dbName)) {
                instances.Add(
                    dbName,
                    new SqliteDB(dbPathMap[dbName].Invoke())
                );
            }

            return instances[dbName];
        }

        public static void Close(string dbName)
        {
            // The name must be open; the dictionary indexer throws KeyNotFoundException otherwise.
            instances[dbName].Close();
            instances.Remove(dbName);
        }

        public static void Refresh()
        {
            // The keys are copied first because Close removes entries from instances, which would
            // break enumeration of the live key collection. Only names that were open get
            // reopened.
            var dbNames = new List<string>(instances.Keys);
            foreach (var dbName in dbNames) {
                Close(dbName);
            }

            foreach (var dbName in dbNames) {
                Get(dbName);
            }
        }

        public void Open(string dbPath)
        {
			// Reopening an instance releases its old connection first.
			if (this.isOpened) {
				this.Close();
			}

			var ret = sqlite3_open(dbPath, out conn);
			if (ret != SqliteOk) {
                throw new Exception("Can not open database file: " + dbPath + ":" + ret);
			}

            // The key is applied right after open. If either step returns a nonzero code an
            // exception is thrown, and isOpened stays false.
            ret = sqlite3_key(conn, AppConst.SqlcipherKey, AppConst.SqlcipherKey.Length);
            if (ret != SqliteOk) {
                throw new Exception("key error: " + dbPath + ":" +ret);
            }

			isOpened = true;
        }

		public void Close()
		{
			// The flag keeps a second Close from closing the same handle again.
			if (isOpened) {
				sqlite3_close(conn);
			}

			isOpened = false;
		}

		public List<Dictionary<string, object>> ExecuteQuery(string query)
		{
			IntPtr stmt;
			// nByte of -1 makes SQLite read the query up to its terminating character. A zero
			// pzTail means any text after the first statement is not reported back.
			var ret = sqlite3_prepare_v2(conn, query, -1, out stmt, IntPtr.Zero);
			if (ret != SqliteOk) {
				throw new Exception(Marshal.PtrToStringAnsi(sqlite3_errmsg(conn)) + ": SQL:" + query + " :" + ret);
			}

			var columnNames = new List<string>();
			// Column names are read once from the prepared statement and reused as keys for every
			// row. A result with duplicate names, such as SELECT a, a, makes row.Add throw.
			var columnCount = sqlite3_column_count(stmt);
			for (int i = 0; i < columnCount; ++i) {
				columnNames.Add(Marshal.PtrToStringAnsi(sqlite3_column_name(stmt, i)));
			}

			var result = new List<Dictionary<string, object>>();

			// Stepping continues while a row is returned; any other code, SQLITE_DONE included,
			// ends the loop.
			while (sqlite3_step(stmt) == SqliteRow) {
				var row = new Dictionary<string, object>();
				for (int i = 0; i < columnCount; ++i) {
					switch (sqlite3_column_type(stmt, i)) {
						case SqliteInteger:
							// Integers are always read as 64-bit, so the value 5 arrives boxed as
							// 5L.
							row.Add(columnNames[i], sqlite3_column_int64(stmt, i));
							break;
						case SqliteText:
							var textPtr = sqlite3_column_text(stmt, i);
							row.Add(columnNames[i], Marshal.PtrToStringAnsi(textPtr));
							break;
						case SqliteFloat:
							row.Add(columnNames[i], sqlite3_column_double(stmt, i));
							break;
						case SqliteBlob:
							// The blob is copied into a managed array because SQLite's pointer
							// stays valid only until the next step or finalize.
							var blobPtr = sqlite3_column_blob(stmt, i);
							var size = sqlite3_column_bytes(stmt, i);
							var blob = new byte[size];
							Marshal.Copy(blobPtr, blob, 0, size);
							row.Add(columnNames[i], blob);
							break;
						case SqliteNull:
							row.Add(columnNames[i], null);
							break;
					}
				}

				result.Add(row);
			}

			// The statement is finalized only after every row has been collected; a nonzero code
			// throws, and those rows are not returned.
			ret = sqlite3_finalize(stmt);
			if (ret != SqliteOk) {
				throw new Exception("Can not finalize.:" + ret);
			}

			return result;
		}
    }
}
