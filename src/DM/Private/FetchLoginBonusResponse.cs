/*
 * Carries the result of a login bonus fetch: the received bonuses, the next claim time, presents
 * and updated mission statistics. All three array getters follow one pattern. They walk the stored
 * array, overwrite every entry that is null or whose ThisIsNotNull is false with null, and then
 * return that same array, so callers must expect null slots.
 */
namespace Product.DM.Private
{
	/// <summary>
	/// ログインボーナスの受け取り
	/// </summary>
	[System.Serializable]
	public class FetchLoginBonusResponse : ApiResponseData
	{
		/// <summary>
		/// 受け取ることが出来たログインボーナス
		/// </summary>
		[UnityEngine.SerializeField]
		private LoginBonus[] received_login_bonuses;
		
		/// <summary>
		/// 次にログインボーナスを取得できるタイミング
		/// </summary>
		[UnityEngine.SerializeField]
		private long next_time;
		
		/// <summary>
		/// プレゼント一覧
		/// </summary>
		[UnityEngine.SerializeField]
		private PresentItem[] presents;
		
		/// <summary>
		/// 更新された進捗情報
		/// </summary>
		[UnityEngine.SerializeField]
		private MissionStatistic[] updated_statistics;

		public FetchLoginBonusResponse(LoginBonus[] received_login_bonuses, long next_time, PresentItem[] presents, MissionStatistic[] updated_statistics)
		{
			n = true;
			this.received_login_bonuses = received_login_bonuses;
			this.next_time = next_time;
			this.presents = presents;
			this.updated_statistics = updated_statistics;
		}

		/// <summary>
		/// 受け取ることが出来たログインボーナス
		/// </summary>
		public LoginBonus[] ReceivedLoginBonuses
		{
			get
			{
				// Cleans the array in place rather than copying it, so replaced slots stay null
				// for later reads too. For example, a length-3 array whose middle entry fails
				// ThisIsNotNull comes back as [a, null, c], still length 3. Length is read
				// directly, so this getter needs a non-null array.
				for (int i = 0; i < received_login_bonuses.Length; i++)
				{
					if (received_login_bonuses[i] == null || !received_login_bonuses[i].ThisIsNotNull)
					{
						received_login_bonuses[i] = null;
					}
				}
				return received_login_bonuses;
			}
			set => this.received_login_bonuses = value;
		}

		/// <summary>
		/// 次にログインボーナスを取得できるタイミング
		/// </summary>
		public long NextTime
		{
			get => this.next_time;
			set => this.next_time = value;
		}
		
		/// <summary>
		/// プレゼント一覧
		/// </summary>
		public PresentItem[] Presents
		{
			get
			{
				for (int i = 0; i < presents.Length; i++)
				{
					if (presents[i] == null || !presents[i].ThisIsNotNull)
					{
						presents[i] = null;
					}
				}
				return presents;
			}
			set => this.presents = value;
		}
		
		/// <summary>
		/// 更新された進捗情報
		/// </summary>
		public MissionStatistic[] UpdatedStatistics
		{
			get
			{
				for (int i = 0; i < updated_statistics.Length; i++)
				{
					if (updated_statistics[i] == null || !updated_statistics[i].ThisIsNotNull)
					{
						updated_statistics[i] = null;
					}
				}
				return updated_statistics;
			}
			set => this.updated_statistics = value;
		}
	}

}
