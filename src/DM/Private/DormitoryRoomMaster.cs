/*
 * Builds room definitions from m_dormitory_room in the SqliteDB database named default, keyed by
 * room_no rather than by an id column. Each room carries up to two optional character IDs and two
 * background asset paths. Get returns the room for one number, or null. GetList returns all rooms,
 * or those matching a raw trailing clause. Both methods convert the nullable character columns the
 * same way.
 */
namespace Product.DM.Private
{
	/// <summary>
	///     <para>ドミトリー部屋マスタ</para>
	///     <para>ドミトリー（ペロッライブS2）の部屋情報の定義</para>
	/// </summary>
	public class DormitoryRoomMaster
	{
		/// <summary>
		/// <para>コンストラクタ</para>
		/// </summary>
		/// <param name="roomNo">部屋No（PK）</param>
		/// <param name="character1MId"><m_character.id></param>
		/// <param name="character2MId"><m_character.id></param>
		/// <param name="listBackgroundAssetPath">部屋選択画面背景アセットパス</param>
		/// <param name="backgroundAssetPath">室内画像アセットパス</param>
		public DormitoryRoomMaster(
			int roomNo,
			int? character1MId,
			int? character2MId,
			string listBackgroundAssetPath,
			string backgroundAssetPath)
		{
			this.RoomNo = roomNo;
			this.Character1MId = character1MId;
			this.Character2MId = character2MId;
			this.ListBackgroundAssetPath = listBackgroundAssetPath;
			this.BackgroundAssetPath = backgroundAssetPath;
		}

		/// <summary>
		/// <para>DormitoryRoomMasterを取得します</para>
		/// </summary>
		/// <param name="roomNo">部屋No（PK）</param>
		/// <returns>DormitoryRoomMaster</returns>
		public static DormitoryRoomMaster Get(int roomNo)
		{
			// The key column here is room_no, so Get(3) runs SELECT * FROM m_dormitory_room WHERE
			// room_no = 3.
			string query = @"SELECT * FROM m_dormitory_room WHERE room_no = {0}";

			query = string.Format(
				query,
				roomNo);

			var resultList = SqliteDB.Get(
				"default")
				.ExecuteQuery(query);

			if (resultList.Count == 0)
			{
				return null;
			}

			var result = resultList[0];

			// A null character column becomes a null int?; any other value is unboxed as long and
			// narrowed to int. The explicit null test is needed because unboxing null to long
			// throws NullReferenceException.
			return new DormitoryRoomMaster(
				(int)(long)result["room_no"],
				(result["character1_m_id"] != null) ? (int)(long)result["character1_m_id"] : (int?)null,
				(result["character2_m_id"] != null) ? (int)(long)result["character2_m_id"] : (int?)null,
				(string)result["list_background_asset_path"],
				(string)result["background_asset_path"]
			);
		}

		/// <summary>
		/// <para>DormitoryRoomMasterList型の情報を取得します</para>
		/// </summary>
		/// <returns>DormitoryRoomMasterのList</returns>
		public static System.Collections.Generic.List<DormitoryRoomMaster> GetList(string condition = null)
		{
			var query = string.Empty;
			if (string.IsNullOrEmpty(condition))
			{
				query = @"SELECT * FROM m_dormitory_room";
			}
			else
			{
				// The condition is inserted verbatim after one space; for example, WHERE
				// character1_m_id IS NULL lists the rooms that have no first character.
				query = string.Format(@"SELECT * FROM m_dormitory_room {0}", condition);
			}

			var resultList = SqliteDB.Get(
				"default")
				.ExecuteQuery(query);

			var returnList = new System.Collections.Generic.List<DormitoryRoomMaster>();
			
			for (int i = 0, n = resultList.Count; i < n; i++)
			{
				var result = resultList[i];

				returnList.Add(
					new DormitoryRoomMaster(
						(int)(long)result["room_no"],
						(result["character1_m_id"] != null) ? (int)(long)result["character1_m_id"] : (int?)null,
						(result["character2_m_id"] != null) ? (int)(long)result["character2_m_id"] : (int?)null,
						(string)result["list_background_asset_path"],
						(string)result["background_asset_path"]
					)
				);
			}
			
			return returnList;
		}

		/// <summary>部屋No（PK）</summary>
		public int RoomNo {
			get;
			private set;
		}

		/// <summary><m_character.id></summary>
		public int? Character1MId {
			// This is null when character1_m_id is null. A non-null value is kept as stored and is
			// not looked up in m_character by this class.
			get;
			private set;
		}

		/// <summary><m_character.id></summary>
		public int? Character2MId {
			// This is null when character2_m_id is null, independently of Character1MId.
			get;
			private set;
		}

		/// <summary>部屋選択画面背景アセットパス</summary>
		public string ListBackgroundAssetPath {
			get;
			private set;
		}

		/// <summary>室内画像アセットパス</summary>
		public string BackgroundAssetPath {
			get;
			private set;
		}

	}
}
