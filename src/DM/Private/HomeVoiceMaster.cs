/*
 * Maps rows of m_home_voice into read-only objects. Each row is a spoken line tied to a pair of
 * characters and an order number, with a speaking character, a pose and a voice asset path. Get
 * needs all four of character1_m_id, character2_m_id, id and order_num to pick a row, while
 * GetList returns every row or those matching an appended SQL clause. The optional start and end
 * values are carried as nullable longs, and the line text is localized only when it is read
 * through Serif.
 */
using System.Collections.Generic;

namespace Product.DM.Private
{
	public class HomeVoiceMaster
	{
		public HomeVoiceMaster(int character1MId, int character2MId, int id, int orderNum, int talkCharacterMId, string serif, CharacterPoseType characterPoseType, string voiceAssetPath, long? startDateAt, long? endDateAt)
		{
			this.Character1MId = character1MId;
			this.Character2MId = character2MId;
			this.Id = id;
			this.OrderNum = orderNum;
			this.TalkCharacterMId = talkCharacterMId;
			this.serif = serif;
			this.CharacterPoseType = characterPoseType;
			this.VoiceAssetPath = voiceAssetPath;
			this.StartDateAt = startDateAt;
			this.EndDateAt = endDateAt;
		}

		/// <summary>
		/// The four keys are formatted straight into the WHERE clause. If several rows still match,
		/// only the first one returned is used, and no match gives null.
		/// </summary>
		public static HomeVoiceMaster Get(int character1MId, int character2MId, int id, int orderNum)
		{
			string query = "SELECT * FROM m_home_voice WHERE character1_m_id = {0} AND character2_m_id = {1} AND id = {2} AND order_num = {3}";
			query = string.Format(query, character1MId, character2MId, id, orderNum);
			List<Dictionary<string, object>> result = SqliteDB.Get("default").ExecuteQuery(query);
			if (result.Count == 0)
			{
				return null;
			}
			Dictionary<string, object> dictionary = result[0];
			// The pose column is unboxed as long, narrowed to int and then cast to
			// CharacterPoseType, so an integer with no matching enum member is kept as it is
			// rather than rejected. The date columns use (long?): a null entry becomes null, and a
			// stored number is unboxed normally.
			return new HomeVoiceMaster(
				(int)(long)dictionary["character1_m_id"], 
				(int)(long)dictionary["character2_m_id"], 
				(int)(long)dictionary["id"], 
				(int)(long)dictionary["order_num"], 
				(int)(long)dictionary["talk_character_m_id"], 
				(string)dictionary["serif"], 
				(CharacterPoseType)(int)(long)dictionary["character_pose_type"], 
				(string)dictionary["voice_asset_path"], 
				(long?)dictionary["start_date_at"], 
				(long?)dictionary["end_date_at"]
			);
		}

		/// <summary>
		/// Builds the same constructor arguments as Get for each row, so any change to the column
		/// mapping must be made in both places.
		/// </summary>
		public static List<HomeVoiceMaster> GetList(string condition = null)
		{
			string query = string.Empty;
			if (string.IsNullOrEmpty(condition))
			{
				query = "SELECT * FROM m_home_voice";
			}
			else
			{
				query = string.Format("SELECT * FROM m_home_voice {0}", condition);
			}

			List<HomeVoiceMaster> ret = new List<HomeVoiceMaster>();
			List<Dictionary<string, object>> result = SqliteDB.Get("default").ExecuteQuery(query);
			for (int i = 0, size = result.Count; i < size; i++)
			{
				Dictionary<string, object> dictionary = result[i];
				ret.Add(new HomeVoiceMaster(
					(int)(long)dictionary["character1_m_id"], 
					(int)(long)dictionary["character2_m_id"], 
					(int)(long)dictionary["id"], 
					(int)(long)dictionary["order_num"], 
					(int)(long)dictionary["talk_character_m_id"], 
					(string)dictionary["serif"], 
					(CharacterPoseType)(int)(long)dictionary["character_pose_type"], 
					(string)dictionary["voice_asset_path"], 
					(long?)dictionary["start_date_at"], 
					(long?)dictionary["end_date_at"]
				));
			}
			return ret;
		}

		public int Character1MId { get; private set; }
		public int Character2MId { get; private set; }
		public int Id { get; private set; }
		public int OrderNum { get; private set; }
		public int TalkCharacterMId { get; private set; }
		public string serif { get; private set; }
		public string Serif
		{
			get
			{
				return Localizer.Localize(serif);
			}
		}
		public CharacterPoseType CharacterPoseType { get; private set; }
		public string VoiceAssetPath { get; private set; }
		/// <summary>
		/// StartDateAt and EndDateAt stay null when their column is null. Nothing in this class
		/// compares them with the current time.
		/// </summary>
		public long? StartDateAt { get; private set; }
		public long? EndDateAt { get; private set; }
	}
}
