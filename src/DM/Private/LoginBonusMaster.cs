/*
 * Loads login bonus definitions from m_login_bonus. Each has a name, a loop flag, a priority, a
 * description, and start and end values stored as longs. Get finds one bonus by id, and GetList
 * reads all bonuses or a filtered set; both convert the integer is_loop column into a bool. Name
 * and Description are localized from the stored text on each read.
 */
using System.Collections.Generic;

namespace Product.DM.Private
{
	public class LoginBonusMaster
	{
		public LoginBonusMaster(int id, string name, bool isLoop, int priority, string description, long startAt, long endAt)
		{
			this.Id = id;
			this.name = name;
			this.IsLoop = isLoop;
			this.Priority = priority;
			this.description = description;
			this.StartAt = startAt;
			this.EndAt = endAt;
		}

		public static LoginBonusMaster Get(int id)
		{
			string query = "SELECT * FROM m_login_bonus WHERE id = {0}";
			query = string.Format(query, id);
			List<Dictionary<string, object>> result = SqliteDB.Get("default").ExecuteQuery(query);
			if (result.Count == 0)
			{
				return null;
			}
			Dictionary<string, object> dictionary = result[0];
			// is_loop is stored as an integer, and any non-zero value counts as true: 0 gives
			// false, while 1 and 2 both give true. start_at and end_at are kept as full longs,
			// without narrowing.
			return new LoginBonusMaster(
				(int)(long)dictionary["id"], 
				(string)dictionary["name"], 
				0L != (long)dictionary["is_loop"], 
				(int)(long)dictionary["priority"], 
				(string)dictionary["description"], 
				(long)dictionary["start_at"], 
				(long)dictionary["end_at"]
			);
		}

		/// <summary>
		/// The condition is placed verbatim after the table name, for example "ORDER BY priority".
		/// Without such a clause, nothing here orders the rows by Priority.
		/// </summary>
		public static List<LoginBonusMaster> GetList(string condition = null)
		{
			string query = string.Empty;
			if (string.IsNullOrEmpty(condition))
			{
				query = "SELECT * FROM m_login_bonus";
			}
			else
			{
				query = string.Format("SELECT * FROM m_login_bonus {0}", condition);
			}

			List<LoginBonusMaster> ret = new List<LoginBonusMaster>();
			List<Dictionary<string, object>> result = SqliteDB.Get("default").ExecuteQuery(query);
			for (int i = 0, size = result.Count; i < size; i++)
			{
				Dictionary<string, object> dictionary = result[i];
				ret.Add(new LoginBonusMaster(
					(int)(long)dictionary["id"], 
					(string)dictionary["name"], 
					0L != (long)dictionary["is_loop"], 
					(int)(long)dictionary["priority"], 
					(string)dictionary["description"], 
					(long)dictionary["start_at"], 
					(long)dictionary["end_at"]
				));
			}
			return ret;
		}

		public int Id { get; private set; }
		public string name { get; private set; }
		public string Name
		{
			get
			{
				return Localizer.Localize(name);
			}
		}
		public bool IsLoop { get; private set; }
		public int Priority { get; private set; }
		public string description { get; private set; }
		public string Description
		{
			get
			{
				return Localizer.Localize(description);
			}
		}
		/// <summary>
		/// This class checks StartAt and EndAt neither against each other nor against the clock.
		/// </summary>
		public long StartAt { get; private set; }
		public long EndAt { get; private set; }
	}
}
