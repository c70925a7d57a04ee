/*
 * Reads point-campaign settings from m_dormitory_point_campaign in the SqliteDB database named
 * default. Each row holds a campaign type, an integer rate, and start and end values stored as
 * long. Get returns the single row for an ID, or null. GetList returns all rows, or a subset
 * chosen by a raw SQL clause placed after the table name. The constructor fills each instance
 * once, and callers get read access only.
 */
namespace Product.DM.Private
{
	/// <summary>
	///     <para>ドミトリーポイントキャンペーンマスタ</para>
	///     <para>ドミトリー（ペロッライブS2）のpt獲得量アップのキャンペーン設定</para>
	/// </summary>
	public class DormitoryPointCampaignMaster
	{
		/// <summary>
		/// <para>コンストラクタ</para>
		/// </summary>
		/// <param name="id">ドミトリーポイントキャンペーンID（PK）</param>
		/// <param name="campaignType">キャンペーン対象</param>
		/// <param name="pointRate">pt量アップ率</param>
		/// <param name="startDateAt">開始期間</param>
		/// <param name="endDateAt">終了期間</param>
		public DormitoryPointCampaignMaster(
			int id,
			DormitoryPointCampaignType campaignType,
			int pointRate,
			long startDateAt,
			long endDateAt)
		{
			this.Id = id;
			this.CampaignType = campaignType;
			this.PointRate = pointRate;
			this.StartDateAt = startDateAt;
			this.EndDateAt = endDateAt;
		}

		/// <summary>
		/// <para>DormitoryPointCampaignMasterを取得します</para>
		/// </summary>
		/// <param name="id">ドミトリーポイントキャンペーンID（PK）</param>
		/// <returns>DormitoryPointCampaignMaster</returns>
		public static DormitoryPointCampaignMaster Get(int id)
		{
			string query = @"SELECT * FROM m_dormitory_point_campaign WHERE id = {0}";

			query = string.Format(
				query,
				id);

			var resultList = SqliteDB.Get(
				"default")
				.ExecuteQuery(query);

			// An unknown ID returns null, so callers must check for null before reading the rate
			// or the dates.
			if (resultList.Count == 0)
			{
				return null;
			}

			var result = resultList[0];

			// Every integer column is unboxed as long first. point_rate is then narrowed to int,
			// which in an unchecked context wraps values beyond the int range. campaign_type is
			// cast to the enum without checking that it is a defined member.
			return new DormitoryPointCampaignMaster(
				(int)(long)result["id"],
				(DormitoryPointCampaignType)(int)(long)result["campaign_type"],
				(int)(long)result["point_rate"],
				(long)result["start_date_at"],
				(long)result["end_date_at"]
			);
		}

		/// <summary>
		/// <para>DormitoryPointCampaignMasterList型の情報を取得します</para>
		/// </summary>
		/// <returns>DormitoryPointCampaignMasterのList</returns>
		public static System.Collections.Generic.List<DormitoryPointCampaignMaster> GetList(string condition = null)
		{
			var query = string.Empty;
			// A null condition and an empty one are treated alike, and both select the whole
			// table.
			if (string.IsNullOrEmpty(condition))
			{
				query = @"SELECT * FROM m_dormitory_point_campaign";
			}
			else
			{
				query = string.Format(@"SELECT * FROM m_dormitory_point_campaign {0}", condition);
			}

			var resultList = SqliteDB.Get(
				"default")
				.ExecuteQuery(query);

			// Rows are added in the order ExecuteQuery returns them, and no sorting happens here.
			var returnList = new System.Collections.Generic.List<DormitoryPointCampaignMaster>();
			
			for (int i = 0, n = resultList.Count; i < n; i++)
			{
				var result = resultList[i];

				returnList.Add(
					new DormitoryPointCampaignMaster(
						(int)(long)result["id"],
						(DormitoryPointCampaignType)(int)(long)result["campaign_type"],
						(int)(long)result["point_rate"],
						(long)result["start_date_at"],
						(long)result["end_date_at"]
					)
				);
			}
			
			return returnList;
		}

		/// <summary>ドミトリーポイントキャンペーンID（PK）</summary>
		public int Id {
			get;
			private set;
		}

		/// <summary>キャンペーン対象</summary>
		public DormitoryPointCampaignType CampaignType {
			get;
			private set;
		}

		/// <summary>pt量アップ率</summary>
		public int PointRate {
			get;
			private set;
		}

		/// <summary>開始期間</summary>
		public long StartDateAt {
			get;
			private set;
		}

		/// <summary>終了期間</summary>
		public long EndDateAt {
			get;
			private set;
		}

	}
}
