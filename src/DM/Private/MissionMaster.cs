/*
 * Maps rows of m_mission into read-only mission definitions. Each has a category and order, a
 * description and asset path, an optional view_require_mission_m_id, and a mission type with three
 * integer variables and a required count. It also holds up to three reward items and start and end
 * values. Get loads one mission by id, and GetList loads all missions or those matching an
 * appended SQL clause; both share one column-to-argument mapping. The first reward pair is
 * required, while the second and third pairs and view_require_mission_m_id are nullable.
 * Description is localized each time it is read.
 */
using System.Collections.Generic;

namespace Product.DM.Private
{
	public class MissionMaster
	{
		/// <summary>
		/// Takes its nineteen values in column order and stores them unchanged. Each nullable
		/// reward id and amount is stored independently of its partner.
		/// </summary>
		public MissionMaster(int id, MissionCategoryType missionCategoryType, int orderIndex, string description, string assetPath, int? viewRequireMissionMId, MissionType missionType, int missionVariable1, int missionVariable2, int missionVariable3, int requireCount, int rewardItem1MId, int rewardItem1Amount, int? rewardItem2MId, int? rewardItem2Amount, int? rewardItem3MId, int? rewardItem3Amount, long startAt, long endAt)
		{
			this.Id = id;
			this.MissionCategoryType = missionCategoryType;
			this.OrderIndex = orderIndex;
			this.description = description;
			this.AssetPath = assetPath;
			this.ViewRequireMissionMId = viewRequireMissionMId;
			this.MissionType = missionType;
			this.MissionVariable1 = missionVariable1;
			this.MissionVariable2 = missionVariable2;
			this.MissionVariable3 = missionVariable3;
			this.RequireCount = requireCount;
			this.RewardItem1MId = rewardItem1MId;
			this.RewardItem1Amount = rewardItem1Amount;
			this.RewardItem2MId = rewardItem2MId;
			this.RewardItem2Amount = rewardItem2Amount;
			this.RewardItem3MId = rewardItem3MId;
			this.RewardItem3Amount = rewardItem3Amount;
			this.StartAt = startAt;
			this.EndAt = endAt;
		}

		public static MissionMaster Get(int id)
		{
			string query = "SELECT * FROM m_mission WHERE id = {0}";
			query = string.Format(query, id);
			List<Dictionary<string, object>> result = SqliteDB.Get("default").ExecuteQuery(query);
			if (result.Count == 0)
			{
				return null;
			}
			Dictionary<string, object> dictionary = result[0];
			// Enum columns are unboxed as long, narrowed to int, and cast to MissionCategoryType
			// or MissionType. Each nullable column is first unboxed as long? and, only when it
			// holds a value, unboxed again and narrowed to int. A null reward_item2_m_id therefore
			// gives RewardItem2MId null, and a stored 5 gives 5. The reward_item1 columns are
			// unboxed directly, so they throw if their entry is null.
			return new MissionMaster(
				(int)(long)dictionary["id"], 
				(MissionCategoryType)(int)(long)dictionary["mission_category_type"], 
				(int)(long)dictionary["order_index"], 
				(string)dictionary["description"],
				(string)dictionary["asset_path"],
				(long?)dictionary["view_require_mission_m_id"] != null ? (int?)(int)((long?)dictionary["view_require_mission_m_id"]).Value : null, 
				(MissionType)(int)(long)dictionary["mission_type"], 
				(int)(long)dictionary["mission_variable1"], 
				(int)(long)dictionary["mission_variable2"], 
				(int)(long)dictionary["mission_variable3"], 
				(int)(long)dictionary["require_count"], 
				(int)(long)dictionary["reward_item1_m_id"], 
				(int)(long)dictionary["reward_item1_amount"], 
				(long?)dictionary["reward_item2_m_id"] != null ? (int?)(int)((long?)dictionary["reward_item2_m_id"]).Value : null, 
				(long?)dictionary["reward_item2_amount"] != null ? (int?)(int)((long?)dictionary["reward_item2_amount"]).Value : null, 
				(long?)dictionary["reward_item3_m_id"] != null ? (int?)(int)((long?)dictionary["reward_item3_m_id"]).Value : null, 
				(long?)dictionary["reward_item3_amount"] != null ? (int?)(int)((long?)dictionary["reward_item3_amount"]).Value : null, 
				(long)dictionary["start_at"],
				(long)dictionary["end_at"]
			);
		}

		/// <summary>
		/// Uses the same mapping as Get for each row, so a change to either must be copied to the
		/// other. A null or empty condition returns every mission.
		/// </summary>
		public static List<MissionMaster> GetList(string condition = null)
		{
			string query = string.Empty;
			if (string.IsNullOrEmpty(condition))
			{
				query = "SELECT * FROM m_mission";
			}
			else
			{
				query = string.Format("SELECT * FROM m_mission {0}", condition);
			}

			List<MissionMaster> ret = new List<MissionMaster>();
			List<Dictionary<string, object>> result = SqliteDB.Get("default").ExecuteQuery(query);
			for (int i = 0, size = result.Count; i < size; i++)
			{
				Dictionary<string, object> dictionary = result[i];
				ret.Add(new MissionMaster(
					(int)(long)dictionary["id"], 
					(MissionCategoryType)(int)(long)dictionary["mission_category_type"], 
					(int)(long)dictionary["order_index"], 
					(string)dictionary["description"],
					(string)dictionary["asset_path"],
					(long?)dictionary["view_require_mission_m_id"] != null ? (int?)(int)((long?)dictionary["view_require_mission_m_id"]).Value : null, 
					(MissionType)(int)(long)dictionary["mission_type"], 
					(int)(long)dictionary["mission_variable1"], 
					(int)(long)dictionary["mission_variable2"], 
					(int)(long)dictionary["mission_variable3"], 
					(int)(long)dictionary["require_count"], 
					(int)(long)dictionary["reward_item1_m_id"], 
					(int)(long)dictionary["reward_item1_amount"], 
					(long?)dictionary["reward_item2_m_id"] != null ? (int?)(int)((long?)dictionary["reward_item2_m_id"]).Value : null, 
					(long?)dictionary["reward_item2_amount"] != null ? (int?)(int)((long?)dictionary["reward_item2_amount"]).Value : null, 
					(long?)dictionary["reward_item3_m_id"] != null ? (int?)(int)((long?)dictionary["reward_item3_m_id"]).Value : null, 
					(long?)dictionary["reward_item3_amount"] != null ? (int?)(int)((long?)dictionary["reward_item3_amount"]).Value : null, 
					(long)dictionary["start_at"],
					(long)dictionary["end_at"]
				));
			}
			return ret;
		}

		public int Id { get; private set; }
		public MissionCategoryType MissionCategoryType { get; private set; }
		public int OrderIndex { get; private set; }
		public string description { get; private set; }
		public string Description
		{
			get
			{
				return Localizer.Localize(description);
			}
		}
		public string AssetPath { get; private set; }
		/// <summary>
		/// Null when view_require_mission_m_id is null in the row.
		/// </summary>
		public int? ViewRequireMissionMId { get; private set; }
		public MissionType MissionType { get; private set; }
		/// <summary>
		/// The three variables are plain integers with no interpretation in this class. They are
		/// never null, because their columns are read with non-nullable casts.
		/// </summary>
		public int MissionVariable1 { get; private set; }
		public int MissionVariable2 { get; private set; }
		public int MissionVariable3 { get; private set; }
		public int RequireCount { get; private set; }
		/// <summary>
		/// The first reward is always present as two non-null ints. Rewards two and three may each
		/// have a null id or a null amount, so code totalling rewards needs to test HasValue on
		/// both parts of each.
		/// </summary>
		public int RewardItem1MId { get; private set; }
		public int RewardItem1Amount { get; private set; }
		public int? RewardItem2MId { get; private set; }
		public int? RewardItem2Amount { get; private set; }
		public int? RewardItem3MId { get; private set; }
		public int? RewardItem3Amount { get; private set; }
		/// <summary>
		/// Read as plain longs, so a null start_at or end_at entry makes both Get and GetList
		/// throw.
		/// </summary>
		public long StartAt { get; private set; }
		public long EndAt { get; private set; }
	}
}
