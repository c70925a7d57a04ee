/*
 * Maps rows of the m_dormitory_care_fever table, read from the SqliteDB database named default, to
 * objects holding an ID, two time strings and two long date bounds. Get looks up one row by ID and
 * returns null when none matches. GetList returns every row, or only those picked by a raw SQL
 * clause placed after the table name. Both build the object from a row the same way, and only the
 * constructor sets the properties.
 */
namespace Product.DM.Private
{
	/// <summary>
	///     <para>ドミトリーcare加算マスタ</para>
	///     <para>ドミトリー（ペロッライブS2）のケア場面において、1シーン内でいいねをもらえた回数による加算の設定</para>
	/// </summary>
	public class DormitoryCareFeverMaster
	{
		/// <summary>
		/// <para>コンストラクタ</para>
		/// </summary>
		/// <param name="id">ドミトリーcare加算ID（PK）</param>
		/// <param name="startTimeAt">加算対象時間開始</param>
		/// <param name="endTimeAt">加算対象時間終了</param>
		/// <param name="startDateAt">加算対象期間開始</param>
		/// <param name="endDateAt">加算対象期間終了</param>
		public DormitoryCareFeverMaster(
			int id,
			string startTimeAt,
			string endTimeAt,
			long startDateAt,
			long endDateAt)
		{
			this.Id = id;
			this.StartTimeAt = startTimeAt;
			this.EndTimeAt = endTimeAt;
			this.StartDateAt = startDateAt;
			this.EndDateAt = endDateAt;
		}

		/// <summary>
		/// <para>DormitoryCareFeverMasterを取得します</para>
		/// </summary>
		/// <param name="id">ドミトリーcare加算ID（PK）</param>
		/// <returns>DormitoryCareFeverMaster</returns>
		public static DormitoryCareFeverMaster Get(int id)
		{
			// The id is formatted into the SQL text, so Get(5) runs SELECT * FROM
			// m_dormitory_care_fever WHERE id = 5.
			string query = @"SELECT * FROM m_dormitory_care_fever WHERE id = {0}";

			query = string.Format(
				query,
				id);

			var resultList = SqliteDB.Get(
				"default")
				.ExecuteQuery(query);

			// A missing ID gives null rather than an exception, and if several rows match, only
			// the first is used.
			if (resultList.Count == 0)
			{
				return null;
			}

			var result = resultList[0];

			// Integer columns are unboxed as long before being narrowed to int, because an unbox
			// must match the boxed type exactly; a column that comes back as any other type throws
			// InvalidCastException.
			return new DormitoryCareFeverMaster(
				(int)(long)result["id"],
				(string)result["start_time_at"],
				(string)result["end_time_at"],
				(long)result["start_date_at"],
				(long)result["end_date_at"]
			);
		}

		/// <summary>
		/// <para>DormitoryCareFeverMasterList型の情報を取得します</para>
		/// </summary>
		/// <returns>DormitoryCareFeverMasterのList</returns>
		public static System.Collections.Generic.List<DormitoryCareFeverMaster> GetList(string condition = null)
		{
			var query = string.Empty;
			// The condition follows the table name after one space, so it must be a whole clause
			// such as WHERE id > 3 or ORDER BY id; null and empty both read the whole table.
			if (string.IsNullOrEmpty(condition))
			{
				query = @"SELECT * FROM m_dormitory_care_fever";
			}
			else
			{
				query = string.Format(@"SELECT * FROM m_dormitory_care_fever {0}", condition);
			}

			var resultList = SqliteDB.Get(
				"default")
				.ExecuteQuery(query);

			// When nothing matches, the method returns an empty list, never null.
			var returnList = new System.Collections.Generic.List<DormitoryCareFeverMaster>();
			
			for (int i = 0, n = resultList.Count; i < n; i++)
			{
				var result = resultList[i];

				returnList.Add(
					new DormitoryCareFeverMaster(
						(int)(long)result["id"],
						(string)result["start_time_at"],
						(string)result["end_time_at"],
						(long)result["start_date_at"],
						(long)result["end_date_at"]
					)
				);
			}
			
			return returnList;
		}

		/// <summary>ドミトリーcare加算ID（PK）</summary>
		public int Id {
			get;
			private set;
		}

		/// <summary>加算対象時間開始</summary>
		public string StartTimeAt {
			get;
			private set;
		}

		/// <summary>加算対象時間終了</summary>
		public string EndTimeAt {
			get;
			private set;
		}

		/// <summary>加算対象期間開始</summary>
		public long StartDateAt {
			get;
			private set;
		}

		/// <summary>加算対象期間終了</summary>
		public long EndDateAt {
			get;
			private set;
		}

	}
}
