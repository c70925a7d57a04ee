/*
 * Loads help entries (an id, a title and a description) from the m_help table of the "default"
 * SQLite database. Get reads one entry by id, and GetList reads many, with an optional SQL clause.
 * The title and description are kept exactly as stored, and the capitalized properties pass them
 * through Localizer.Localize each time they are read.
 */
using System.Collections.Generic;

namespace Product.DM.Private
{
	public class HelpMaster
	{
		public HelpMaster(int id, string title, string description)
		{
			this.Id = id;
			this.title = title;
			this.description = description;
		}

		/// <summary>
		/// Returns null when no row has the given id; otherwise only the first row returned is
		/// used.
		/// </summary>
		public static HelpMaster Get(int id)
		{
			string query = "SELECT * FROM m_help WHERE id = {0}";
			query = string.Format(query, id);
			List<Dictionary<string, object>> result = SqliteDB.Get("default").ExecuteQuery(query);
			if (result.Count == 0)
			{
				return null;
			}
			Dictionary<string, object> dictionary = result[0];
			return new HelpMaster(
				(int)(long)dictionary["id"], 
				(string)dictionary["title"], 
				(string)dictionary["description"]
			);
		}

		public static List<HelpMaster> GetList(string condition = null)
		{
			string query = string.Empty;
			if (string.IsNullOrEmpty(condition))
			{
				query = "SELECT * FROM m_help";
			}
			else
			{
				query = string.Format("SELECT * FROM m_help {0}", condition);
			}

			List<HelpMaster> ret = new List<HelpMaster>();
			List<Dictionary<string, object>> result = SqliteDB.Get("default").ExecuteQuery(query);
			for (int i = 0, size = result.Count; i < size; i++)
			{
				Dictionary<string, object> dictionary = result[i];
				ret.Add(new HelpMaster(
					(int)(long)dictionary["id"], 
					(string)dictionary["title"], 
					(string)dictionary["description"]
				));
			}
			return ret;
		}

		public int Id { get; private set; }
		/// <summary>
		/// Holds the text exactly as stored. Title localizes it on every access and does not cache
		/// the result.
		/// </summary>
		public string title { get; private set; }
		public string Title
		{
			get
			{
				return Localizer.Localize(title);
			}
		}
		public string description { get; private set; }
		public string Description
		{
			get
			{
				return Localizer.Localize(description);
			}
		}
	}
}
