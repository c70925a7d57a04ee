/*
 * Maps m_login_bonus_item rows into read-only objects. Each row is an item and amount for a given
 * day of a login bonus, with an optional custom thumbnail path. Get selects by bonus id and day
 * only, so when a day has several item rows it returns just the first one, and GetList is needed
 * to see them all. GetList takes an optional clause, which is appended after the table name.
 */
using System.Collections.Generic;

namespace Product.DM.Private
{
	public class LoginBonusItemMaster
	{
		public LoginBonusItemMaster(int loginBonusMId, int day, int itemMId, int amount, string customThumbnailAssetPath)
		{
			this.LoginBonusMId = loginBonusMId;
			this.Day = day;
			this.ItemMId = itemMId;
			this.Amount = amount;
			this.CustomThumbnailAssetPath = customThumbnailAssetPath;
		}

		public static LoginBonusItemMaster Get(int loginBonusMId, int day)
		{
			// Only the bonus id and the day filter the rows. A null result means that day has no
			// item row.
			string query = "SELECT * FROM m_login_bonus_item WHERE login_bonus_m_id = {0} AND day = {1}";
			query = string.Format(query, loginBonusMId, day);
			List<Dictionary<string, object>> result = SqliteDB.Get("default").ExecuteQuery(query);
			if (result.Count == 0)
			{
				return null;
			}
			Dictionary<string, object> dictionary = result[0];
			// custom_thumbnail_asset_path is cast with (string), so a null entry stays null
			// instead of throwing.
			return new LoginBonusItemMaster(
				(int)(long)dictionary["login_bonus_m_id"], 
				(int)(long)dictionary["day"], 
				(int)(long)dictionary["item_m_id"], 
				(int)(long)dictionary["amount"], 
				(string)dictionary["custom_thumbnail_asset_path"]
			);
		}

		public static List<LoginBonusItemMaster> GetList(string condition = null)
		{
			string query = string.Empty;
			if (string.IsNullOrEmpty(condition))
			{
				query = "SELECT * FROM m_login_bonus_item";
			}
			else
			{
				query = string.Format("SELECT * FROM m_login_bonus_item {0}", condition);
			}

			List<LoginBonusItemMaster> ret = new List<LoginBonusItemMaster>();
			List<Dictionary<string, object>> result = SqliteDB.Get("default").ExecuteQuery(query);
			for (int i = 0, size = result.Count; i < size; i++)
			{
				Dictionary<string, object> dictionary = result[i];
				ret.Add(new LoginBonusItemMaster(
					(int)(long)dictionary["login_bonus_m_id"], 
					(int)(long)dictionary["day"], 
					(int)(long)dictionary["item_m_id"], 
					(int)(long)dictionary["amount"], 
					(string)dictionary["custom_thumbnail_asset_path"]
				));
			}
			return ret;
		}

		public int LoginBonusMId { get; private set; }
		public int Day { get; private set; }
		public int ItemMId { get; private set; }
		public int Amount { get; private set; }
		/// <summary>
		/// Null when the column held no value for this row.
		/// </summary>
		public string CustomThumbnailAssetPath { get; private set; }
	}
}
