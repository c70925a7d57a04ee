/*
 * Maps conversation voice lines of m_dormitory_voice, in the SqliteDB database named default, to
 * objects. Each line is keyed by a visiting character, two absence flags, an ID and a display
 * order. Get must match all five key columns and returns null when nothing matches. GetList
 * returns every line, or those picked by a raw SQL clause. The flags are stored as integers and
 * read back as bools, the start and end dates may be null, and the raw serif is localized only
 * when Serif is read.
 */
namespace Product.DM.Private
{
	/// <summary>
	///     <para>ドミトリーボイスマスタ</para>
	///     <para>ドミトリー（ペロッライブS2）の会話ボイスの定義</para>
	/// </summary>
	public class DormitoryVoiceMaster
	{
		/// <summary>
		/// <para>コンストラクタ</para>
		/// </summary>
		/// <param name="visitCharacterMId">訪問キャラクターID（PK,FK:m_character.id）</param>
		/// <param name="absenceVisitCharacter">訪問キャラ不在設定</param>
		/// <param name="absenceNonVisitCharacter">非訪問キャラ不在設定</param>
		/// <param name="id">ドミトリーボイスID（PK）</param>
		/// <param name="orderNum">会話表示順</param>
		/// <param name="talkCharacterMId">話者</param>
		/// <param name="serif">セリフ</param>
		/// <param name="characterPoseType">キャラポーズ</param>
		/// <param name="voiceAssetPath">ボイスアセットパス</param>
		/// <param name="startDateAt">ボイス開始日時</param>
		/// <param name="endDateAt">ボイス終了日時</param>
		public DormitoryVoiceMaster(
			int visitCharacterMId,
			bool absenceVisitCharacter,
			bool absenceNonVisitCharacter,
			int id,
			int orderNum,
			int talkCharacterMId,
			string serif,
			CharacterPoseType characterPoseType,
			string voiceAssetPath,
			long? startDateAt,
			long? endDateAt)
		{
			this.VisitCharacterMId = visitCharacterMId;
			this.AbsenceVisitCharacter = absenceVisitCharacter;
			this.AbsenceNonVisitCharacter = absenceNonVisitCharacter;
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
		/// <para>DormitoryVoiceMasterを取得します</para>
		/// </summary>
		/// <param name="visitCharacterMId">訪問キャラクターID（PK,FK:m_character.id）</param>
		/// <param name="absenceVisitCharacter">訪問キャラ不在設定</param>
		/// <param name="absenceNonVisitCharacter">非訪問キャラ不在設定</param>
		/// <param name="id">ドミトリーボイスID（PK）</param>
		/// <param name="orderNum">会話表示順</param>
		/// <returns>DormitoryVoiceMaster</returns>
		public static DormitoryVoiceMaster Get(int visitCharacterMId, bool absenceVisitCharacter, bool absenceNonVisitCharacter, int id, int orderNum)
		{
			// Every key column must match at once; lookups on fewer columns have to go through
			// GetList with a WHERE clause.
			string query = @"SELECT * FROM m_dormitory_voice WHERE visit_character_m_id = {0} AND absence_visit_character = {1} AND absence_non_visit_character = {2} AND id = {3} AND order_num = {4}";

			// The arguments fill the placeholders in order: visiting character, the two absence
			// flags, id, then order number.
			query = string.Format(
				query,
				visitCharacterMId, absenceVisitCharacter, absenceNonVisitCharacter, id, orderNum);

			var resultList = SqliteDB.Get(
				"default")
				.ExecuteQuery(query);

			if (resultList.Count == 0)
			{
				return null;
			}

			var result = resultList[0];

			// Each absence flag becomes true for any nonzero stored value, so 0 reads as false,
			// and both 1 and 2 read as true.
			return new DormitoryVoiceMaster(
				(int)(long)result["visit_character_m_id"],
				(0 != (long)result["absence_visit_character"]),
				(0 != (long)result["absence_non_visit_character"]),
				(int)(long)result["id"],
				(int)(long)result["order_num"],
				(int)(long)result["talk_character_m_id"],
				(string)result["serif"],
				(CharacterPoseType)(int)(long)result["character_pose_type"],
				(string)result["voice_asset_path"],
				(long?)result["start_date_at"],
				(long?)result["end_date_at"]
			);
		}

		/// <summary>
		/// <para>DormitoryVoiceMasterList型の情報を取得します</para>
		/// </summary>
		/// <returns>DormitoryVoiceMasterのList</returns>
		public static System.Collections.Generic.List<DormitoryVoiceMaster> GetList(string condition = null)
		{
			var query = string.Empty;
			// Null or empty reads the whole table. A condition such as ORDER BY
			// visit_character_m_id, order_num returns the lines grouped by visitor, in display
			// order.
			if (string.IsNullOrEmpty(condition))
			{
				query = @"SELECT * FROM m_dormitory_voice";
			}
			else
			{
				query = string.Format(@"SELECT * FROM m_dormitory_voice {0}", condition);
			}

			var resultList = SqliteDB.Get(
				"default")
				.ExecuteQuery(query);

			var returnList = new System.Collections.Generic.List<DormitoryVoiceMaster>();
			
			for (int i = 0, n = resultList.Count; i < n; i++)
			{
				var result = resultList[i];

				// start_date_at and end_date_at are unboxed straight to long?. That yields null
				// for a null column and the stored value otherwise. The other integer columns
				// unbox to long and throw if they are null.
				returnList.Add(
					new DormitoryVoiceMaster(
						(int)(long)result["visit_character_m_id"],
						(0 != (long)result["absence_visit_character"]),
						(0 != (long)result["absence_non_visit_character"]),
						(int)(long)result["id"],
						(int)(long)result["order_num"],
						(int)(long)result["talk_character_m_id"],
						(string)result["serif"],
						(CharacterPoseType)(int)(long)result["character_pose_type"],
						(string)result["voice_asset_path"],
						(long?)result["start_date_at"],
						(long?)result["end_date_at"]
					)
				);
			}
			
			return returnList;
		}

		/// <summary>訪問キャラクターID（PK,FK:m_character.id）</summary>
		public int VisitCharacterMId {
			get;
			private set;
		}

		/// <summary>訪問キャラ不在設定</summary>
		public bool AbsenceVisitCharacter {
			get;
			private set;
		}

		/// <summary>非訪問キャラ不在設定</summary>
		public bool AbsenceNonVisitCharacter {
			get;
			private set;
		}

		/// <summary>ドミトリーボイスID（PK）</summary>
		public int Id {
			get;
			private set;
		}

		/// <summary>会話表示順</summary>
		public int OrderNum {
			get;
			private set;
		}

		/// <summary>話者</summary>
		public int TalkCharacterMId {
			get;
			private set;
		}

		/// <summary>セリフ</summary>
		public string serif {
			// Holds the raw serif text as stored; Serif returns it after Localizer.Localize.
			get;
			private set;
		}

		/// <summary>セリフ</summary>
		public string Serif {
			get
			{
				// Each read calls Localizer.Localize again, because the localized text is not
				// stored.
				return Localizer.Localize(this.serif);
			}
		}

		/// <summary>キャラポーズ</summary>
		public CharacterPoseType CharacterPoseType {
			get;
			private set;
		}

		/// <summary>ボイスアセットパス</summary>
		public string VoiceAssetPath {
			get;
			private set;
		}

		/// <summary>ボイス開始日時</summary>
		public long? StartDateAt {
			// This is null when start_date_at is null in the row; EndDateAt below follows the same
			// rule for end_date_at.
			get;
			private set;
		}

		/// <summary>ボイス終了日時</summary>
		public long? EndDateAt {
			get;
			private set;
		}

	}
}
