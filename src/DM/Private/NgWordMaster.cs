/*
 * Reads words from the m_ng_word table, which maps to a single word property. Get checks for an
 * exact word and returns null when it is absent, so a non-null result means the word is listed.
 * GetList returns every word, or those matching an appended clause.
 */
using System.Collections.Generic;

namespace Product.DM.Private
{
	public class NgWordMaster
	{
		public NgWordMaster(string word)
		{
			this.Word = word;
		}

		public static NgWordMaster Get(string word)
		{
			// The word sits inside double quotes, so each double quote in it is doubled first. A
			// word like a"b is sent as "a""b" and is matched literally, instead of ending the
			// quoted text early.
			string query = "SELECT * FROM m_ng_word WHERE word = \"{0}\"";
			query = string.Format(query, word == null ? null : word.Replace("\"", "\"\""));
			List<Dictionary<string, object>> result = SqliteDB.Get("default").ExecuteQuery(query);
			if (result.Count == 0)
			{
				return null;
			}
			Dictionary<string, object> dictionary = result[0];
			return new NgWordMaster(
				(string)dictionary["word"]
			);
		}

		public static List<NgWordMaster> GetList(string condition = null)
		{
			string query = string.Empty;
			if (string.IsNullOrEmpty(condition))
			{
				query = "SELECT * FROM m_ng_word";
			}
			else
			{
				query = string.Format("SELECT * FROM m_ng_word {0}", condition);
			}

			List<NgWordMaster> ret = new List<NgWordMaster>();
			List<Dictionary<string, object>> result = SqliteDB.Get("default").ExecuteQuery(query);
			for (int i = 0, size = result.Count; i < size; i++)
			{
				Dictionary<string, object> dictionary = result[i];
				ret.Add(new NgWordMaster(
					(string)dictionary["word"]
				));
			}
			return ret;
		}

		public string Word { get; private set; }
	}
}
