/*
 * Looks up the message text for each ItemHistoryReason value in m_item_history_reason_message,
 * whose id column holds the enum's integer value. Get fetches one message by reason and returns
 * null when the table has no row for it, so callers need a fallback. GetList reads all rows, or
 * those matching an appended clause. The raw message is stored, and Message localizes it on each
 * read.
 */
using System.Collections.Generic;

namespace Product.DM.Private
{
	public class ItemHistoryReasonMessageMaster
	{
		public ItemHistoryReasonMessageMaster(ItemHistoryReason id, string message)
		{
			this.Id = id;
			this.message = message;
		}

		public static ItemHistoryReasonMessageMaster Get(ItemHistoryReason id)
		{
			string query = "SELECT * FROM m_item_history_reason_message WHERE id = {0}";
			// Cast to int so that the enum's number, not its name, is written into the query.
			query = string.Format(query, (int)id);
			List<Dictionary<string, object>> result = SqliteDB.Get("default").ExecuteQuery(query);
			if (result.Count == 0)
			{
				return null;
			}
			Dictionary<string, object> dictionary = result[0];
			return new ItemHistoryReasonMessageMaster(
				(ItemHistoryReason)(int)(long)dictionary["id"], 
				(string)dictionary["message"]
			);
		}

		public static List<ItemHistoryReasonMessageMaster> GetList(string condition = null)
		{
			string query = string.Empty;
			if (string.IsNullOrEmpty(condition))
			{
				query = "SELECT * FROM m_item_history_reason_message";
			}
			else
			{
				query = string.Format("SELECT * FROM m_item_history_reason_message {0}", condition);
			}

			List<ItemHistoryReasonMessageMaster> ret = new List<ItemHistoryReasonMessageMaster>();
			List<Dictionary<string, object>> result = SqliteDB.Get("default").ExecuteQuery(query);
			for (int i = 0, size = result.Count; i < size; i++)
			{
				Dictionary<string, object> dictionary = result[i];
				// Each id is unboxed as long, narrowed to int and then cast to the enum. A number
				// that the enum does not define therefore still yields an entry.
				ret.Add(new ItemHistoryReasonMessageMaster(
					(ItemHistoryReason)(int)(long)dictionary["id"], 
					(string)dictionary["message"]
				));
			}
			return ret;
		}

		public ItemHistoryReason Id { get; private set; }
		public string message { get; private set; }
		public string Message
		{
			get
			{
				return Localizer.Localize(message);
			}
		}
	}
}
