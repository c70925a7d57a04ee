/*
 * Caches mission lists by category and gained state after their first fetch from MissionDM. It
 * also tracks, per category, whether a cleared mission still has an unclaimed reward. The
 * constructor fills those flags for Beginner, Daily, Normal and Character, which fills the
 * ungained cache entries too. Reward claims go through one private MissionDM.GainRewards call.
 * Afterwards the affected cache entries are dropped and the flags recomputed, so later reads fetch
 * fresh lists.
 */
namespace Product.View.Model
{
	using System.Collections.Generic;
	using Product.DM;

	public class MissionModel: InformationModel
	{
		public Dictionary<MissionCategoryType, bool> ExistNotReadClear { get; private set; }
		public bool ExistGainableMission { get; private set; }
		public bool IsNeedShowBeginner { get; private set; }

		/// <summary>
		/// Keyed by (category, isGained); a missing key means the list is fetched again on the next
		/// read.
		/// </summary>
		private Dictionary<Tuple<MissionCategoryType, bool>, IList<MissionInfo>> missionListCaches;

		public MissionModel()
		{
			IsNeedShowBeginner 		= MissionDM.ExistBeginnerMission;
			ExistGainableMission 	= MissionDM.ExistGainableMission;
			missionListCaches 		= new Dictionary<Tuple<MissionCategoryType, bool>, IList<MissionInfo>>();
			ExistNotReadClear 		= new Dictionary<MissionCategoryType, bool>();
			// When no beginner mission exists, the Beginner flag is stored as false without a
			// fetch, so no Beginner list is cached here.
			if (IsNeedShowBeginner)
			{
				ExistNotReadClear.Add(MissionCategoryType.Beginner, GetMissions(MissionCategoryType.Beginner, false)
			                                                        .Any(m => m.IsClear && !m.IsGainedReward));
			}
			else
			{
				ExistNotReadClear.Add(MissionCategoryType.Beginner, false);
			}

			ExistNotReadClear.Add(MissionCategoryType.Daily, GetMissions(MissionCategoryType.Daily, false)
			                                                 .Any(m => m.IsClear && !m.IsGainedReward));
			ExistNotReadClear.Add(MissionCategoryType.Normal, GetMissions(MissionCategoryType.Normal, false)
			                                                  .Any(m => m.IsClear && !m.IsGainedReward));
			ExistNotReadClear.Add(MissionCategoryType.Character, GetMissions(MissionCategoryType.Character, false)
			                                                     .Any(m => m.IsClear && !m.IsGainedReward));
		}

		protected override InformationType InformationType { get { return InformationType.Mission; } }

		public IList<MissionInfo> GetMissions(MissionCategoryType missionType, bool isGained)
		{
			var key = Tuple<MissionCategoryType, bool>.Get(missionType, isGained);
			// A repeated call with an equal key returns the cached list without calling MissionDM
			// again.
			if (!missionListCaches.ContainsKey(key))
			{
				var voList = isGained ? MissionDM.GetGainedList(missionType) : MissionDM.GetList(missionType);
				missionListCaches.Add(key, voList.Select(MissionInfo.SafeCreate).ToList());
			}
			return missionListCaches[key];
		}

		public void GainAllRewards(System.Action<List<MissionGainedRewardItemInfo>> callback, System.Action onMissionCanNotGain)
		{
			var canGainMissionIds = new List<int>();
			// Only lists already cached are scanned, so missions whose category or gained state
			// was never read through GetMissions are not claimed.
			foreach (var missionList in missionListCaches.Values)
			{
				foreach (var mission in missionList)
				{
					if (mission.CanView && mission.IsClear && !mission.IsGainedReward)
					{
						canGainMissionIds.Add(mission.Id);
					}
				}
			}

			// Success and failure both rebuild the whole cache, because the claimed ids can span
			// several categories.
			GainRewards(canGainMissionIds.ToArray(), 
			            res => {
							RefreshCacheAll();
							callback.SafeInvoke(res);
						}, 
			            () => {
							RefreshCacheAll();
							onMissionCanNotGain.SafeInvoke();
						});
		}

		public void GainRewards(MissionInfo mission, System.Action<List<MissionGainedRewardItemInfo>> callback, System.Action onMissionCanNotGain)
		{
			GainRewards(new []{ mission.Id },
			            res => {
							// Only this mission's category is cleared: the ungained entry is
							// removed, then the same key object is switched to gained and removed
							// again.
							var key = Tuple<MissionCategoryType, bool>.Get(mission.Category, false);
							missionListCaches.Remove(key);
							key.B = true;
							missionListCaches.Remove(key);

							ExistGainableMission = MissionDM.ExistGainableMission;
							// Computing the flag through GetMissions refetches and recaches the
							// ungained list that was just removed.
							ExistNotReadClear[mission.Category] = GetMissions(mission.Category, false)
							                                       .Any(m => m.IsClear && !m.IsGainedReward);

							callback.SafeInvoke(res);
						},
			            () => {
							RefreshCacheAll();
							onMissionCanNotGain.SafeInvoke();
						});
		}

		private void GainRewards(int[] missionIds, System.Action<List<MissionGainedRewardItemInfo>> callback, System.Action onMissionCanNotGain)
		{
			MissionDM.GainRewards(missionIds,
			                      res => callback.SafeInvoke(res.Select(item => new MissionGainedRewardItemInfo(item)).ToList()),
			                      onMissionCanNotGain);
		}

		private void RefreshCacheAll()
		{
			ExistGainableMission = MissionDM.ExistGainableMission;
			// Replacing the dictionary drops every cached list, including gained lists, which are
			// fetched again only when next requested.
			missionListCaches = new Dictionary<Tuple<MissionCategoryType, bool>, IList<MissionInfo>>();
			// The Beginner flag stays false when no beginner mission existed at construction.
			if (IsNeedShowBeginner)
			{
				ExistNotReadClear[MissionCategoryType.Beginner] = GetMissions(MissionCategoryType.Beginner, false)
				                                                  .Any(m => m.IsClear && !m.IsGainedReward);
			}

			ExistNotReadClear[MissionCategoryType.Daily] = GetMissions(MissionCategoryType.Daily, false)
			                                               .Any(m => m.IsClear && !m.IsGainedReward);
			ExistNotReadClear[MissionCategoryType.Normal] = GetMissions(MissionCategoryType.Normal, false)
			                                                .Any(m => m.IsClear && !m.IsGainedReward);
			ExistNotReadClear[MissionCategoryType.Character] = GetMissions(MissionCategoryType.Character, false)
			                                                   .Any(m => m.IsClear && !m.IsGainedReward);
		}
	}
}
