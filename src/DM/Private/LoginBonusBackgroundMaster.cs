/*
 * Reads m_login_bonus_background rows, which link a login bonus and a day number to a background
 * asset path, from the "default" SQLite database. Get takes both the bonus id and the day and
 * returns null when that pair has no row. A day without its own background therefore yields no
 * object here. GetList loads every row, or those matching a SQL clause appended after the table
 * name.
 */
using System.Collections.Generic;

namespace Product.DM.Private
{
	public class LoginBonusBackgroundMaster
	{
		public LoginBonusBackgroundMaster(int loginBonusMId, int day, string backgroundAssetPath)
		{
			this.LoginBonusMId = loginBonusMId;
			this.Day = day;
			this.BackgroundAssetPath = backgroundAssetPath;
		}

		public static LoginBonusBackgroundMaster Get(int loginBonusMId, int day)
		{
			// Both keys go into the WHERE text; for bonus 10 and day 3, the query ends with
			// "login_bonus_m_id = 10 AND day = 3".
			string query = "SELECT * FROM m_login_bonus_background WHERE login_bonus_m_id = {0} AND day = {1}";
			query = string.Format(query, loginBonusMId, day);
			List<Dictionary<string, object>> result = SqliteDB.Get("default").ExecuteQuery(query);
			if (result.Count == 0)
			{
				return null;
			}
			Dictionary<string, object> dictionary = result[0];
			return new LoginBonusBackgroundMaster(
				(int)(long)dictionary["login_bonus_m_id"], 
				(int)(long)dictionary["day"], 
				(string)dictionary["background_asset_path"]
			);
		}

		/// <summary>
		/// Returns an empty list, not null, when nothing matches.
		/// </summary>
		public static List<LoginBonusBackgroundMaster> GetList(string condition = null)
		{
			string query = string.Empty;
			if (string.IsNullOrEmpty(condition))
			{
				query = "SELECT * FROM m_login_bonus_background";
			}
			else
			{
				query = string.Format("SELECT * FROM m_login_bonus_background {0}", condition);
			}

			List<LoginBonusBackgroundMaster> ret = new List<LoginBonusBackgroundMaster>();
			List<Dictionary<string, object>> result = SqliteDB.Get("default").ExecuteQuery(query);
			for (int i = 0, size = result.Count; i < size; i++)
			{
				Dictionary<string, object> dictionary = result[i];
				ret.Add(new LoginBonusBackgroundMaster(
					(int)(long)dictionary["login_bonus_m_id"], 
					(int)(long)dictionary["day"], 
					(string)dictionary["background_asset_path"]
				));
			}
			return ret;
		}

		public int LoginBonusMId { get; private set; }
		public int Day { get; private set; }
		public string BackgroundAssetPath { get; private set; }
	}
}
