/*
 * Describes one mission from its master row and the user's data. Progress is computed once, at
 * construction: counter types read the stored statistic, and the others derive it from story,
 * card, care, quest or mission data according to the mission type. The target, clear state and
 * visibility are worked out on each read. Reward and read flags come from the statistic, which is
 * reset for daily missions once the last reset time has passed.
 */
using System;
using System.Collections.Generic;
using Product.DM.Private;

namespace Product.DM
{
	public class MissionVO
	{
		public int Id
		{
			get
			{
				return master.Id;
			}
		}

		public MissionCategoryType Category
		{
			get
			{
				return master.MissionCategoryType;
			}
		}

		public string Description
		{
			get
			{
				return master.Description;
			}
		}

		public string AssetPath
		{
			get
			{
				return master.AssetPath;
			}
		}

		public MissionType MissionType
		{
			get
			{
				return master.MissionType;
			}
		}

		/// <summary>
		/// The two "all" types count the mission rows that match their category filter. The
		/// stage-rank type counts the non-zero stage ids among the three variables, so 101, 102, 0
		/// gives 2. Every other type uses RequireCount.
		/// </summary>
		public int MaxProgress
		{
			get
            {
                switch (master.MissionType)
				{
					case DM.MissionType.AllBeginner:
	                    string beginnerWhere = string.Format("WHERE mission_category_type == {0} AND mission_type != {1}", 2, 100001);
						return MissionMaster.GetList(beginnerWhere).Count;
					case DM.MissionType.AllDaily:
	                    string dailyWhere = string.Format("WHERE mission_category_type == {0} AND mission_type != {1}", 3, 100002);
						return MissionMaster.GetList(dailyWhere).Count;
					case DM.MissionType.QuestStageRankAllWin:
						return (master.MissionVariable1 == 0 ? 0 : 1) + (master.MissionVariable2 == 0 ? 0 : 1) + (master.MissionVariable3 == 0 ? 0 : 1);
					default:
						return master.RequireCount;
				}
			}
		}

		public int Progress { get; private set; }

		/// <summary>
		/// Clear once progress reaches the target; a target of 0 counts as clear straight away.
		/// </summary>
		public bool IsClear
		{
			get
			{
				return MaxProgress <= Progress;
			}
		}

		/// <summary>
		/// Visible when no prerequisite is set. Otherwise it builds the prerequisite's VO, which
		/// computes that mission's progress, and requires it to be clear; nested prerequisites
		/// resolve one level per read.
		/// </summary>
		public bool CanView
		{
			get
			{
				if (!master.ViewRequireMissionMId.HasValue)
				{
					return true;
				}
				return new MissionVO(MissionMaster.Get(master.ViewRequireMissionMId.Value)).IsClear;
			}
		}

		public bool IsGainedReward
		{
			get
            {
                return GetCurrentStatistic().IsGainedReward;
			}
		}

		public bool IsReadClear
		{
			get
			{
				return GetCurrentStatistic().IsReadCleared;
			}
		}

		/// <summary>
		/// The first reward is always included. The second and third are added only when their item
		/// id is set, and their amount is then read with .Value.
		/// </summary>
		public List<ItemVO> Rewards
		{
			get
			{
				List<ItemVO> rewards = new List<ItemVO>
				{
					new ItemVO(master.RewardItem1MId, master.RewardItem1Amount)
				};
				if (master.RewardItem2MId != null)
				{
					rewards.Add(new ItemVO(master.RewardItem2MId.Value, master.RewardItem2Amount.Value));
				}
				if (master.RewardItem3MId != null)
				{
					rewards.Add(new ItemVO(master.RewardItem3MId.Value, master.RewardItem3Amount.Value));
				}
				return rewards;
			}
		}

		public int Variable1
		{
			get
			{
				return master.MissionVariable1;
			}
		}

		public int Variable2
		{
			get
			{
				return master.MissionVariable2;
			}
		}

		public int Variable3
		{
			get
			{
				return master.MissionVariable3;
			}
		}

		/// <summary>
		/// Mission types whose progress is the statistic's stored CurrentCount. GetProgress checks
		/// this set before its per-type switch.
		/// </summary>
		public static readonly HashSet<MissionType> CanAddStatisticMissionTypes = new HashSet<MissionType>
		{
            MissionType.QuestWinCount,
            MissionType.UserLoginCount,
			MissionType.UserGenerateDeviceLinkCode,
			MissionType.UserSetIcon,
			MissionType.UserSetFavorite,
			MissionType.UserSetHome,
			MissionType.UserSetBackground,
			MissionType.UnitStrengthenCount,
			MissionType.DormitoryCareStudentCountTotal,
			MissionType.DormitoryCareCount,
			MissionType.DormitoryGiftCountTotal,
			MissionType.GachaPointExecCount,
			MissionType.GachaTicketExecCount,
			MissionType.UnitEvolveCount,
			MissionType.UnitLimitBreakCount,
			MissionType.DormitoryPatCountTotal,
			MissionType.DormitoryCareYokaiCountTotal,
			MissionType.DormitoryGiftCount,
			MissionType.DormitoryPatCount,
			MissionType.UnitDeckUpdate,
			MissionType.UnitStudentSkillMaxLvCount,
			MissionType.UnitYokaiSkillMaxLvCount,
			MissionType.QuestStageWinCount,
            MissionType.QuestCharacterWinCountTotal,
            MissionType.QuestCombinationWinCount
		};

		private MissionMaster master;

		public MissionVO(MissionMaster master)
		{
			this.master = master;
			Progress = GetProgress();
		}

		/// <summary>
		/// Only the mission id is taken from the given statistic; progress is still read from
		/// DataStore.
		/// </summary>
		public MissionVO(MissionStatistic statistic)
		{
			master = MissionMaster.Get(statistic.MissionMId);
			Progress = GetProgress();
		}

		/// <summary>
		/// Types that are neither in the counter set nor handled below throw, so each new mission
		/// type needs a case here.
		/// </summary>
		private int GetProgress()
		{
            if (CanAddStatisticMissionTypes.Contains(master.MissionType))
			{
				return GetCurrentStatistic().CurrentCount;
			}
			switch (master.MissionType)
			{
                case DM.MissionType.StoryMainRead:
					{
						Dictionary<int, Dictionary<int, UserMainStory>> mainStories = DataStore.Instance.StoryData.MainStories;
						// 1 when the story keyed by the first and second variables has been read,
						// else 0.
						return (mainStories.ContainsKey(master.MissionVariable1) && mainStories[master.MissionVariable1].ContainsKey(master.MissionVariable2)) ? 1 : 0;
					}
                case DM.MissionType.StoryCharacterRead:
					{
						Dictionary<int, Dictionary<int, UserCharacterStory>> characterStories = DataStore.Instance.StoryData.CharacterStories;
						return (characterStories.ContainsKey(master.MissionVariable1) && characterStories[master.MissionVariable1].ContainsKey(master.MissionVariable2)) ? 1 : 0;
					}

                case DM.MissionType.UserLv:
					return UserDM.Level;
                // Counts the cards of the character in Variable1 that are present in the user's
                // album. The character type decides whether student or yokai card masters are
                // searched.
                case DM.MissionType.UserCollectCard:
					{
                        string cardWhere = string.Format("WHERE character_m_id = {0}", master.MissionVariable1);
						if (CharacterMaster.Get(master.MissionVariable1).CharacterType == CharacterType.Student)
						{
							IEnumerable<int> cardMIds = from c in StudentCardMaster.GetList(cardWhere)
								select c.Id;
							Dictionary<int, StudentCardAlbum> studentCardAlbums = DataStore.Instance.CharacterData.StudentCardAlbums;
							return cardMIds.Count((int i) => studentCardAlbums.ContainsKey(i));
						}
						IEnumerable<int> yokaiMIds = from c in YokaiCardMaster.GetList(cardWhere)
							select c.Id;
						Dictionary<int, YokaiCardAlbum> yokaiCardAlbums = DataStore.Instance.CharacterData.YokaiCardAlbums;
						return yokaiMIds.Count((int i) => yokaiCardAlbums.ContainsKey(i));
					}
                case DM.MissionType.DormitoryCareLv:
					{
						Dictionary<int, CharacterCareInfo> careInfos = DataStore.Instance.CharacterData.CareInfos;
						// The care level is derived from the character's care points, using 0
						// points when there is no care info.
						return new DormitoryCareLvMasterVO(CharacterMaster.Get(master.MissionVariable1).CharacterType, careInfos.ContainsKey(master.MissionVariable1) ? careInfos[master.MissionVariable1].Point : 0).Lv;
					}

                // Builds a VO for every matching mission, each computing its own progress, and
                // counts the cleared ones.
                case DM.MissionType.AllBeginner:
					{
                        string beginnerWhere = string.Format("WHERE mission_category_type == {0} AND mission_type != {1}", 2, 100001);
						return MissionMaster.GetList(beginnerWhere).Select((MissionMaster m) => new MissionVO(m))
							.Count((MissionVO m) => m.IsClear);
					}
                case DM.MissionType.AllDaily:
					{
                        string dailyWhere = string.Format("WHERE mission_category_type == {0} AND mission_type != {1}", 3, 100002);
						return MissionMaster.GetList(dailyWhere).Select((MissionMaster m) => new MissionVO(m))
							.Count((MissionVO m) => m.IsClear);
					}
                case DM.MissionType.UnitMaxIntimacy:
						// Counts the student album entries whose intimacy equals the configured
						// maximum.
						return DataStore.Instance.CharacterData.StudentCardAlbums.Values
							.Count((StudentCardAlbum s) => s.Intimacy == AppParameter.MaxIntimacy);

                case DM.MissionType.StoryCharacterReadTotal:
					return DataStore.Instance.StoryData.CharacterStories.Count;
                case DM.MissionType.UserBackground:
					return UserDM.GetBackgrounds().Count() + UserDM.GetGainedEventBackgrounds().Count();
                case DM.MissionType.UserCollectCardTotal:
					return DataStore.Instance.CharacterData.StudentCardAlbums.Count + DataStore.Instance.CharacterData.YokaiCardAlbums.Count;
                // Adds 1 for each of the three stage ids whose quest progress is Clear, mirroring
                // how MaxProgress counts the non-zero variables.
                case DM.MissionType.QuestStageRankAllWin:
						{
							Dictionary<int, Quest> quests = DataStore.Instance.QuestData.Quests;
							int clearCount = ((!(quests.ContainsKey(master.MissionVariable1) && quests[master.MissionVariable1].Progress == QuestProgress.Clear)) ? 0 : 1);
							clearCount += ((!(quests.ContainsKey(master.MissionVariable2) && quests[master.MissionVariable2].Progress == QuestProgress.Clear)) ? 0 : 1);
							return clearCount + ((!(quests.ContainsKey(master.MissionVariable3) && quests[master.MissionVariable3].Progress == QuestProgress.Clear)) ? 0 : 1);
						}
				default:
					throw new Exception(string.Format("please implement MissionType: {0}", master.MissionType));
			}
		}

		/// <summary>
		/// Returns the stored statistic, or a fresh zero record when none exists; that fresh record
		/// is not added to the store.
		/// </summary>
		private MissionStatistic GetCurrentStatistic()
		{
			if (!DataStore.Instance.MissionData.Statistics.ContainsKey(master.Id))
			{
                return new MissionStatistic(master.Id, 0, false, false, 0L);
			}
            MissionStatistic statistic = DataStore.Instance.MissionData.Statistics[master.Id];
			// For daily missions, a statistic last updated before the most recent reset-hour
			// border has its count and flags zeroed and its timestamp moved to now.
			if (master.MissionCategoryType == MissionCategoryType.Daily)
			{
				long updateBorderTime = Clock.LastTimestampAtByHour(AppParameter.MissionResetHour);
				if (statistic.LastUpdatedAt < updateBorderTime)
				{
					statistic.CurrentCount = 0;
					statistic.IsGainedReward = false;
					statistic.IsReadCleared = false;
					statistic.LastUpdatedAt = Clock.Now();
				}
			}
			return statistic;
		}
	}
}
