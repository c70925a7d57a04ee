/*
 * Loads rows of table m_yokai_care_lv from the "default" SQLite database as objects holding a
 * level, a point value and an optional item id and amount. Get returns the first row for one
 * level, or null if none; GetList returns all rows, or those picked by a raw clause appended after
 * the table name, so "WHERE lv > 3" gives "SELECT * FROM m_yokai_care_lv WHERE lv > 3".
 */
using System.Collections.Generic;

namespace Product.DM.Private
{
	public class YokaiCareLvMaster
	{
		public YokaiCareLvMaster(int lv, int point, int? itemMId, int? itemAmount)
		{
			Lv = lv;
			Point = point;
			ItemMId = itemMId;
			ItemAmount = itemAmount;
		}

		public static YokaiCareLvMaster Get(int lv)
		{
			var sql = "SELECT * FROM m_yokai_care_lv WHERE lv = {0}";
			sql = string.Format(sql, lv);

			var results = SqliteDB.Get("default").ExecuteQuery(sql);
			if (results.Count == 0)
			{
				return null;
			}

			var record = results[0];

			// A null item_m_id or item_amount stays null instead of being cast, so ItemMId and
			// ItemAmount are null for a level with no item.
			return new YokaiCareLvMaster(
				(int)(long)record["lv"],
				(int)(long)record["point"],
				record["item_m_id"]==null?(int?)null:(int?)(long)record["item_m_id"],
				record["item_amount"]==null?(int?)null:(int?)(long)record["item_amount"]
			);
		}

		public static List<YokaiCareLvMaster> GetList(string condition = null)
		{
			var sql = string.Empty;

			if (string.IsNullOrEmpty(condition))
			{
				sql = "SELECT * FROM m_yokai_care_lv";
			}
			else
			{
				sql = string.Format("SELECT * FROM m_yokai_care_lv {0}", condition);
			}

			var results = SqliteDB.Get("default").ExecuteQuery(sql);

			var list = new List<YokaiCareLvMaster>();

			for (int i = 0, size = results.Count; i < size; i++)
			{
				var record = results[i];

				list.Add(new YokaiCareLvMaster(
					(int)(long)record["lv"],
					(int)(long)record["point"],
					record["item_m_id"]==null?(int?)null:(int?)(long)record["item_m_id"],
					record["item_amount"]==null?(int?)null:(int?)(long)record["item_amount"]
				));
			}

			return list;
		}

		public int Lv
		{
			get;
			private set;
		}

		public int Point
		{
			get;
			private set;
		}

		public int? ItemMId
		{
			get;
			private set;
		}

		public int? ItemAmount
		{
			get;
			private set;
		}

	}
}
