/*
 * Answers mission queries from a lazily loaded copy of the mission master, sorted by order_index.
 * Each query keeps only missions active now (StartAt <= now < EndAt) and wraps them in MissionVO
 * to read the player's clear, reward-gained, read and view flags. The server calls that claim
 * rewards or mark clears as read write the response into the data store before running the
 * callback. The master copy lives until ResetMasterCache clears it, so call that after master data
 * changes if later queries must see the change.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Product.DM.Private;

namespace Product.DM
{
	/// <summary>
	/// ミッション情報へのアクセス
	/// </summary>
	public static class MissionDM
	{
        /// <summary>
        /// 受け取り可能なミッションが存在するか
        /// </summary>
        public static bool ExistGainableMission
        {
            get
            {
                var now = Clock.Now();
                // Any stops at the first cleared, unclaimed mission, and CanView is not checked
                // here, unlike in GetNotGainedCleardIdList.
                return MissionMasterCache
                    .Where(m => m.StartAt <= now && now < m.EndAt)
                    .Any(m =>
                    {
                        var mission = new MissionVO(m);
                        return (!mission.IsGainedReward && mission.IsClear);
                    });
            }
        }

        /// <summary>
        /// 未読のクリア済みミッションがあるか
        /// </summary>
        public static bool ExistNotReadClearedMissions
        {
            get
            {
                var now = Clock.Now();
                // Uses the same filter as GetNotReadClearedMissionIdList, so this is true exactly
                // when that array is non-empty.
                return MissionMasterCache
                    .Where(m => m.StartAt <= now && now < m.EndAt)
                    .Select(s => new MissionVO(s))
                    .Any(s => (s.IsClear && !s.IsGainedReward && !s.IsReadClear));
            }
        }

        /// <summary>
        /// 未達成の初心者用ミッションが存在するか
        /// </summary>
        public static bool ExistBeginnerMission
        {
            get
            {
                var now = Clock.Now();
                // An active beginner mission counts until it is both cleared and its reward
                // gained, so a mission that is cleared but unclaimed still makes this true.
                return MissionMasterCache
                    .Where(m => m.MissionCategoryType == MissionCategoryType.Beginner && m.StartAt <= now && now < m.EndAt)
                    .Select(s => new MissionVO(s))
                    .Any(s => (!s.IsClear || !s.IsGainedReward));
            }
        }

		/// <summary>
		/// Null means not loaded yet. Every query keeps order_index order because it only filters
		/// this list.
		/// </summary>
		private static List<MissionMaster> missionMasterCache;
		private static List<MissionMaster> MissionMasterCache
		{
			get
			{
				if (missionMasterCache == null)
				{
					// Loaded on first access only; later calls reuse the same list until
					// ResetMasterCache.
					missionMasterCache = MissionMaster.GetList("ORDER BY order_index");
				}
				return missionMasterCache;
			}
		}

		/// <summary>
		/// ミッションのマスタキャッシュをリセット
		/// </summary>
		public static void ResetMasterCache()
		{
			missionMasterCache = null;
		}

		/// <summary>
		/// ミッションカテゴリを指定して未達成ミッション一覧を取得
		/// </summary>
		/// <returns>ミッション一覧</returns>
		/// <param name="category">ミッションのカテゴリ</param>
		public static List<MissionVO> GetList(MissionCategoryType category)
		{
			var now = Clock.Now();
			// Returns visible missions whose reward is not yet gained, whether cleared or not.
			return MissionMasterCache
                .Where(m => m.MissionCategoryType == category && m.StartAt <= now && now < m.EndAt)
                .Select(m => new MissionVO(m))
                .Where(m => m.CanView && !m.IsGainedReward)
                .ToList();
		}

        /// <summary>
        /// ミッションカテゴリを指定して達成ミッション一覧を取得
        /// </summary>
        /// <returns>ミッション一覧</returns>
        /// <param name="category">ミッションのカテゴリ</param>
        public static List<MissionVO> GetGainedList(MissionCategoryType category)
        {
            var now = Clock.Now();
            // Returns gained missions regardless of CanView.
            return MissionMasterCache
                .Where(m => m.MissionCategoryType == category && m.StartAt <= now && now < m.EndAt)
                .Select(m => new MissionVO(m))
                .Where(m => m.IsGainedReward)
                .ToList();
        }

        /// <summary>
        /// ミッションの達成報酬受取
        /// </summary>
        /// <param name="missionMIds">ミッションマスタ ID</param>
        /// <param name="callback">Callback.</param>
        /// <param name="onCanNotGainReward">Error: 達成条件未満</param>
        public static void GainRewards(int[] missionMIds, Action<List<ItemVO>> callback, Action onCanNotGainReward)
		{
			ProductServerConnection.ApiCall( new MissionGainRewardsRequest(missionMIds.ToArray()), 
				(MissionGainRewardsResponse res) => {
					// The store updates run before the reward summary, so the callback sees
					// refreshed user, item and character data.
					DataStore.Instance.MissionData.Update(res.UpdatedMissionStatistics);
					DataStore.Instance.UserData.Update(res.UpdatedUserStatus);
					DataStore.Instance.ItemData.Update(res.UpdatedItems);
					DataStore.Instance.CharacterData.Update(res.UpdatedStudents);
                    DataStore.Instance.CharacterData.Update(res.UpdatedStudentAlbums);
					DataStore.Instance.CharacterData.Update(res.UpdatedYokais);
                    DataStore.Instance.CharacterData.Update(res.UpdatedYokaiAlbums);

                    // Reward totals come from each mission's master rewards, not from the
                    // response. Amounts for the same item Id are summed and the result is sorted
                    // by Id. For example, rewards of item 5 x100, item 5 x50 and item 2 x1 give
                    // [2:1, 5:150].
                    var dictionary = new Dictionary<int, int>();
                    foreach (var rewards in missionMIds.Select(i => { return new MissionVO(MissionMaster.Get(i)).Rewards; }))
                    {
                        foreach (var reward in rewards)
                        {
                            if (dictionary.ContainsKey(reward.Id))
                            {
                                dictionary[reward.Id] += reward.Amount;
                            }
                            else
                            {
                                dictionary.Add(reward.Id, reward.Amount);
                            }
                        }
                    }

                    var sum = dictionary.Select(m => new ItemVO(m.Key, m.Value)).ToList();
                    sum.Sort((x, y) => x.Id - y.Id);
                    // Unlike the error handler, which uses SafeInvoke, this calls callback
                    // directly, so it must be non-null.
                    callback.Invoke(sum);
				},
				new Dictionary<ApplicationError, Action<MissionGainRewardsResponse>>
				{
					{ ApplicationError.MissionCanNotGain, (obj) => onCanNotGainReward.SafeInvoke() },
				}
			);
        }

        /// <summary>
        /// 未読のクリア済みミッション一覧を取得
        /// </summary>
        /// <returns>ミッションIDリスト</returns>
        public static int[] GetNotReadClearedMissionIdList()
        {
            var now = Clock.Now();
            // Ids of active missions that are cleared, unclaimed and unread, which fits as input
            // for ReadClearedMissions.
            return MissionMasterCache
                .Where(m => m.StartAt <= now && now < m.EndAt)
                .Select(s => new MissionVO(s))
                .Where(s => (s.IsClear && !s.IsGainedReward && !s.IsReadClear))
                .Select(m => m.Id).ToArray();
        }

        /// <summary>
        /// クリア済のミッションのうち報酬未受取のものを取得
        /// </summary>
        /// <returns>ミッションIDリスト</returns>
        public static int[] GetNotGainedCleardIdList()
        {
            var now = Clock.Now();
            // Unlike the unread list, this also requires CanView and ignores the read flag.
            return MissionMasterCache
                .Where(m => m.StartAt <= now && now < m.EndAt)
                .Select(m => new MissionVO(m))
                .Where(m => m.CanView && m.IsClear && !m.IsGainedReward)
                .Select(m => m.Id).ToArray();
        }

        /// <summary>
        /// クリア済みミッションを既読にする
        /// </summary>
        /// <param name="missionMIds"></param>
        /// <param name="callback"></param>
        public static void ReadClearedMissions(int[] missionMIds, Action callback)
        {
            ProductServerConnection.ApiCall(new MissionReadClearedRequest(missionMIds),
                (MissionReadClearedResponse res) => {
                    // Only mission statistics are refreshed before the callback runs.
                    DataStore.Instance.MissionData.Update(res.UpdatedMissionStatistics);
                    callback.Invoke();
                }
            );
        }
    }
}
