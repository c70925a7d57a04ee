/*
 * Reads m_information rows, each holding one title and description for an InformationType, from
 * the "default" SQLite database. Get converts the enum to its integer value for the WHERE clause
 * and converts the column back into the enum. GetList loads all rows, or those filtered by an
 * appended clause. The text properties are localized only when read through Title and Description.
 */
using System.Collections.Generic;

namespace Product.DM.Private
{
	public class InformationMaster
	{
		public InformationMaster(InformationType informationType, string title, string description)
		{
			this.InformationType = informationType;
			this.title = title;
			this.description = description;
		}

		public static InformationMaster Get(InformationType informationType)
		{
			string query = "SELECT * FROM m_information WHERE information_type = {0}";
			// The enum is cast to int so the query holds its number, not its name; for example, a
			// member with value 3 gives "information_type = 3".
			query = string.Format(query, (int)informationType);
			List<Dictionary<string, object>> result = SqliteDB.Get("default").ExecuteQuery(query);
			if (result.Count == 0)
			{
				return null;
			}
			Dictionary<string, object> dictionary = result[0];
			return new InformationMaster(
				(InformationType)(int)(long)dictionary["information_type"], 
				(string)dictionary["title"], 
				(string)dictionary["description"]
			);
		}

		/// <summary>
		/// A null or empty condition reads the whole table; zero rows give an empty list.
		/// </summary>
		public static List<InformationMaster> GetList(string condition = null)
		{
			string query = string.Empty;
			if (string.IsNullOrEmpty(condition))
			{
				query = "SELECT * FROM m_information";
			}
			else
			{
				query = string.Format("SELECT * FROM m_information {0}", condition);
			}

			List<InformationMaster> ret = new List<InformationMaster>();
			List<Dictionary<string, object>> result = SqliteDB.Get("default").ExecuteQuery(query);
			for (int i = 0, size = result.Count; i < size; i++)
			{
				Dictionary<string, object> dictionary = result[i];
				ret.Add(new InformationMaster(
					(InformationType)(int)(long)dictionary["information_type"], 
					(string)dictionary["title"], 
					(string)dictionary["description"]
				));
			}
			return ret;
		}

		public InformationType InformationType { get; private set; }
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
