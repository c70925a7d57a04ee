/*
 * Reads rows of the m_guild_login_bonus_item table from the "default" SQLite database into
 * read-only objects, each carrying three separate amounts: leader, sub-leader and plain. Get looks
 * up a single row by guild_login_bonus_m_id, login_member_count and item_m_id together. GetList
 * loads every row, or the rows matching a SQL clause supplied by the caller. Both build the same
 * six-argument constructor call from a dictionary keyed by column name, so a new column has to be
 * added to the constructor, to both readers and to a property together.
 */
using System.Collections.Generic;

namespace Product.DM.Private
{
	public class GuildLoginBonusItemMaster
	{
		public GuildLoginBonusItemMaster(int guildLoginBonusMId, int loginMemberCount, int itemMId, int leaderAmount, int subLeaderAmount, int amount)
		{
			this.GuildLoginBonusMId = guildLoginBonusMId;
			this.LoginMemberCount = loginMemberCount;
			this.ItemMId = itemMId;
			this.LeaderAmount = leaderAmount;
			this.SubLeaderAmount = subLeaderAmount;
			this.Amount = amount;
		}

		/// <summary>
		/// Formats the three integer keys straight into the WHERE text and uses the first row the
		/// query returns, or returns null when nothing matches.
		/// </summary>
		public static GuildLoginBonusItemMaster Get(int guildLoginBonusMId, int loginMemberCount, int itemMId)
		{
			string query = "SELECT * FROM m_guild_login_bonus_item WHERE guild_login_bonus_m_id = {0} AND login_member_count = {1} AND item_m_id = {2}";
			query = string.Format(query, guildLoginBonusMId, loginMemberCount, itemMId);
			List<Dictionary<string, object>> result = SqliteDB.Get("default").ExecuteQuery(query);
			if (result.Count == 0)
			{
				return null;
			}
			Dictionary<string, object> dictionary = result[0];
			// Each (int)(long) pair first unboxes the entry as a long and then narrows it to int.
			// An entry boxed as any other type throws InvalidCastException.
			return new GuildLoginBonusItemMaster(
				(int)(long)dictionary["guild_login_bonus_m_id"], 
				(int)(long)dictionary["login_member_count"], 
				(int)(long)dictionary["item_m_id"], 
				(int)(long)dictionary["leader_amount"], 
				(int)(long)dictionary["sub_leader_amount"], 
				(int)(long)dictionary["amount"]
			);
		}

		/// <summary>
		/// The condition is appended verbatim after the table name, so it must be a whole clause
		/// such as "WHERE login_member_count = 5". Null or empty loads the full table, and no
		/// matching rows give an empty list, not null.
		/// </summary>
		public static List<GuildLoginBonusItemMaster> GetList(string condition = null)
		{
			string query = string.Empty;
			if (string.IsNullOrEmpty(condition))
			{
				query = "SELECT * FROM m_guild_login_bonus_item";
			}
			else
			{
				query = string.Format("SELECT * FROM m_guild_login_bonus_item {0}", condition);
			}

			List<GuildLoginBonusItemMaster> ret = new List<GuildLoginBonusItemMaster>();
			List<Dictionary<string, object>> result = SqliteDB.Get("default").ExecuteQuery(query);
			for (int i = 0, size = result.Count; i < size; i++)
			{
				Dictionary<string, object> dictionary = result[i];
				ret.Add(new GuildLoginBonusItemMaster(
					(int)(long)dictionary["guild_login_bonus_m_id"], 
					(int)(long)dictionary["login_member_count"], 
					(int)(long)dictionary["item_m_id"], 
					(int)(long)dictionary["leader_amount"], 
					(int)(long)dictionary["sub_leader_amount"], 
					(int)(long)dictionary["amount"]
				));
			}
			return ret;
		}

		/// <summary>
		/// Each property is set once by the constructor and has a private setter, so an instance is
		/// a read-only snapshot of one row.
		/// </summary>
		public int GuildLoginBonusMId { get; private set; }
		public int LoginMemberCount { get; private set; }
		public int ItemMId { get; private set; }
		public int LeaderAmount { get; private set; }
		public int SubLeaderAmount { get; private set; }
		public int Amount { get; private set; }
	}
}
