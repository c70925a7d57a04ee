/*
 * Loads care-type rows from m_dormitory_care_type in the SqliteDB database named default into
 * objects that carry a character type, a display name, a voice type and a sound asset path. Get
 * fetches one row by ID and returns null when it is absent. GetList fetches all rows, or those
 * filtered by a raw trailing clause. The name is stored exactly as read, and the Name property
 * passes it through Localizer.Localize on each access.
 */
namespace Product.DM.Private
{
	/// <summary>
	///     <para>ドミトリーcare種別マスタ</para>
	///     <para>ドミトリー（ペロッライブS2）のケア場面の種別を定義</para>
	/// </summary>
	public class DormitoryCareTypeMaster
	{
		/// <summary>
		/// <para>コンストラクタ</para>
		/// </summary>
		/// <param name="id">ドミトリーcare種別ID（PK）</param>
		/// <param name="characterType">キャラタイプ</param>
		/// <param name="name">表示名</param>
		/// <param name="voiceType">ボイスタイプ</param>
		/// <param name="seAssetPath">SEアセットパス</param>
		public DormitoryCareTypeMaster(
			int id,
			CharacterType characterType,
			string name,
			VoiceType voiceType,
			string seAssetPath)
		{
			this.Id = id;
			this.CharacterType = characterType;
			this.name = name;
			this.VoiceType = voiceType;
			this.SeAssetPath = seAssetPath;
		}

		/// <summary>
		/// <para>DormitoryCareTypeMasterを取得します</para>
		/// </summary>
		/// <param name="id">ドミトリーcare種別ID（PK）</param>
		/// <returns>DormitoryCareTypeMaster</returns>
		public static DormitoryCareTypeMaster Get(int id)
		{
			string query = @"SELECT * FROM m_dormitory_care_type WHERE id = {0}";

			query = string.Format(
				query,
				id);

			var resultList = SqliteDB.Get(
				"default")
				.ExecuteQuery(query);

			if (resultList.Count == 0)
			{
				return null;
			}

			var result = resultList[0];

			// character_type and voice_type go from long to int to the enum type. C# enum casts do
			// not check the value, so an integer with no matching member still becomes a
			// CharacterType or VoiceType.
			return new DormitoryCareTypeMaster(
				(int)(long)result["id"],
				(CharacterType)(int)(long)result["character_type"],
				(string)result["name"],
				(VoiceType)(int)(long)result["voice_type"],
				(string)result["se_asset_path"]
			);
		}

		/// <summary>
		/// <para>DormitoryCareTypeMasterList型の情報を取得します</para>
		/// </summary>
		/// <returns>DormitoryCareTypeMasterのList</returns>
		public static System.Collections.Generic.List<DormitoryCareTypeMaster> GetList(string condition = null)
		{
			var query = string.Empty;
			if (string.IsNullOrEmpty(condition))
			{
				query = @"SELECT * FROM m_dormitory_care_type";
			}
			else
			{
				// With the condition ORDER BY id, the query becomes SELECT * FROM
				// m_dormitory_care_type ORDER BY id.
				query = string.Format(@"SELECT * FROM m_dormitory_care_type {0}", condition);
			}

			var resultList = SqliteDB.Get(
				"default")
				.ExecuteQuery(query);

			var returnList = new System.Collections.Generic.List<DormitoryCareTypeMaster>();
			
			for (int i = 0, n = resultList.Count; i < n; i++)
			{
				var result = resultList[i];

				returnList.Add(
					new DormitoryCareTypeMaster(
						(int)(long)result["id"],
						(CharacterType)(int)(long)result["character_type"],
						(string)result["name"],
						(VoiceType)(int)(long)result["voice_type"],
						(string)result["se_asset_path"]
					)
				);
			}
			
			return returnList;
		}

		/// <summary>ドミトリーcare種別ID（PK）</summary>
		public int Id {
			get;
			private set;
		}

		/// <summary>キャラタイプ</summary>
		public CharacterType CharacterType {
			get;
			private set;
		}

		/// <summary>表示名</summary>
		public string name {
			get;
			private set;
		}

		/// <summary>表示名</summary>
		public string Name {
			get
			{
				// This runs on every read and nothing is cached here, so each read repeats the
				// Localizer lookup.
				return Localizer.Localize(this.name);
			}
		}

		/// <summary>ボイスタイプ</summary>
		public VoiceType VoiceType {
			get;
			private set;
		}

		/// <summary>SEアセットパス</summary>
		public string SeAssetPath {
			get;
			private set;
		}

	}
}
