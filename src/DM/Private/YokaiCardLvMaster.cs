/*
 * Loads rows of table m_yokai_card_lv from the "default" SQLite database as objects pairing a
 * level with an exp value. Get returns the first row for one level, or null if none; GetList
 * returns all rows, or those picked by a raw SQL clause appended after the table name.
 */
using System.Collections.Generic;

namespace Product.DM.Private
{
	public class YokaiCardLvMaster
	{
		public YokaiCardLvMaster(int lv, int exp)
		{
			Lv = lv;
			Exp = exp;
		}

		public static YokaiCardLvMaster Get(int lv)
		{
			var sql = "SELECT * FROM m_yokai_card_lv WHERE lv = {0}";
			sql = string.Format(sql, lv);

			var results = SqliteDB.Get("default").ExecuteQuery(sql);
			if (results.Count == 0)
			{
				return null;
			}

			var record = results[0];

			// Integer columns are read as long, so each is cast to long first and then narrowed to
			// int.
			return new YokaiCardLvMaster(
				(int)(long)record["lv"],
				(int)(long)record["exp"]
			);
		}

		public static List<YokaiCardLvMaster> GetList(string condition = null)
		{
			var sql = string.Empty;

			if (string.IsNullOrEmpty(condition))
			{
				sql = "SELECT * FROM m_yokai_card_lv";
			}
			else
			{
				sql = string.Format("SELECT * FROM m_yokai_card_lv {0}", condition);
			}

			var results = SqliteDB.Get("default").ExecuteQuery(sql);

			var list = new List<YokaiCardLvMaster>();

			for (int i = 0, size = results.Count; i < size; i++)
			{
				var record = results[i];

				list.Add(new YokaiCardLvMaster(
					(int)(long)record["lv"],
					(int)(long)record["exp"]
				));
			}

			return list;
		}

		public int Lv
		{
			get;
			private set;
		}

		public int Exp
		{
			get;
			private set;
		}

	}
}
