/*
 * Turns a MissionVO into a display model with clamped progress, reward entries and a
 * MissionChallengeInfo that says what the challenge action does. MissionInfo is built only through
 * SafeCreate, which maps a null VO to null. MissionChallengeInfo picks one of three outcomes from
 * the mission type: a scene change described by SceneName and SceneData, a screen opened from
 * PrefabPath with Preload and CacheKey while IsMoveScene stays false, or no action when
 * EnableChallenge is false.
 */
using Product.DM;
using System.Collections.Generic;
using System.Linq;
using Product.View.Screen;
using Product.View.Scene;

namespace Product.View.Model
{
    public class MissionInfo
    {
        private MissionInfo(MissionVO vo)
        {
            Id = vo.Id;
            Category = vo.Category;
            MissionType = vo.MissionType;
            AssetPath = vo.AssetPath;
            Description = vo.Description;
            MaxProgress = vo.MaxProgress;
            // Progress is capped at MaxProgress but ProgressRate uses the raw value, so progress
            // 12 of 10 shows 10 with a rate of 1.2.
            Progress = UnityEngine.Mathf.Min(vo.Progress, MaxProgress);
            // With MaxProgress 0 this float division yields infinity or NaN instead of throwing.
            ProgressRate = (float)vo.Progress / (float)MaxProgress;
            CanView = vo.CanView;
            IsClear = vo.IsClear;
            IsGainedReward = vo.IsGainedReward;
            IsReadClear = vo.IsReadClear;

            // Each reward VO becomes a MissionRewardItemInfo, which relabels tag rewards.
            Rewards = vo.Rewards.Select(r => new MissionRewardItemInfo(r)).ToList();
            // The challenge target is resolved here, so any mission type not handled by
            // MissionChallengeInfo makes this constructor throw.
            ChallengeInfo = new MissionChallengeInfo(vo);
        }

        public int Id { get; private set; }

        public MissionCategoryType Category { get; private set; }

        public MissionType MissionType { get; private set; }

        public string AssetPath { get; private set; }

        public string Description { get; private set; }

        public int MaxProgress { get; private set; }

        public int Progress { get; private set; }

        public float ProgressRate { get; private set; }

        public bool CanView { get; private set; }

        public bool IsClear { get; private set; }

        public bool IsGainedReward { get; private set; }

        public bool IsReadClear { get; private set; }

        public List<MissionRewardItemInfo> Rewards { get; private set; }

        public MissionChallengeInfo ChallengeInfo { get; private set; }

        /// <summary>
        /// Returns null for a null VO instead of letting the private constructor fail on member
        /// access.
        /// </summary>
        public static MissionInfo SafeCreate(MissionVO vo)
        {
            return vo == null ? null : new MissionInfo(vo);
        }
    }

    public class MissionChallengeInfo
    {
        public MissionChallengeInfo(MissionVO vo)
        {
            // Defaults are enabled, no scene move, and Home with no data; each case overrides only
            // what it needs, and the screen cases leave SceneName at Home.
            EnableChallenge = true;
            IsMoveScene = false;
            SceneName = View.SceneName.Home;
            SceneData = null;

            switch (vo.MissionType)
            {
                // ストーリー.
                case MissionType.StoryMainRead:
                    // Main story missions open the story list on the main category; character
                    // story missions use the character category.
                    IsMoveScene = true;
                    SceneName = View.SceneName.StoryList;
                    SceneData = StoryListScene.CreateSceneParam(StoryCategory.Main);
                    break;

                case MissionType.StoryCharacterReadTotal:
                case MissionType.StoryCharacterRead:
                    IsMoveScene = true;
                    SceneName = View.SceneName.StoryList;
                    SceneData = StoryListScene.CreateSceneParam(StoryCategory.Chara);
                    break;

                // ドミトリー.
                case MissionType.DormitoryCareStudentCountTotal:
                    IsMoveScene = true;
                    SceneName = View.SceneName.Dormitory;
                    // True pairs with the student care mission and false with the yokai one below.
                    SceneData = DormitoryScene.CreateParam(true);
                    break;

                case MissionType.DormitoryCareYokaiCountTotal:
                    IsMoveScene = true;
                    SceneName = View.SceneName.Dormitory;
                    SceneData = DormitoryScene.CreateParam(false);
                    break;

                case MissionType.DormitoryGiftCountTotal:
                case MissionType.DormitoryPatCountTotal:
                case MissionType.DormitoryCareLv:
                    IsMoveScene = true;
                    SceneName = View.SceneName.Dormitory;
                    SceneData = null;
                    break;

                case MissionType.DormitoryCareCount:
                case MissionType.DormitoryGiftCount:
                case MissionType.DormitoryPatCount:
                    // Variable1 is passed to CharacterVO, and that character's type chooses the
                    // same student or yokai parameter as the totals above.
                    var c = new CharacterVO(vo.Variable1);
                    IsMoveScene = true;
                    SceneName = View.SceneName.Dormitory;
                    SceneData = DormitoryScene.CreateParam(c.CharacterType == CharacterType.Student);
                    break;

                // ユニット.
                case MissionType.UnitStrengthenCount:
                    // Strengthen, evolve and limit-break missions open the unit scene with no
                    // data; deck update and skill-level missions pass a direct-move target.
                    IsMoveScene = true;
                    SceneName = View.SceneName.Unit;
                    SceneData = null;
                    break;
                
                case MissionType.UnitDeckUpdate:
                    IsMoveScene = true;
                    SceneName = View.SceneName.Unit;
                    SceneData = UnitScene.CreateParam(UnitScene.DirectMoveScreen.QuestDeck);
                    break;

                case MissionType.UnitEvolveCount:
                case MissionType.UnitLimitBreakCount:
                    IsMoveScene = true;
                    SceneName = View.SceneName.Unit;
                    SceneData = null;
                    break;

                case MissionType.UnitMaxIntimacy:
                    IsMoveScene = true;
                    SceneName = View.SceneName.QuestSelect;
                    // Max intimacy leads to the strengthen quest list, not the unit scene.
                    SceneData = Scene.QuestSelectScene.CreateParam(QuestCategory.Strengthen);
                    break;

                case MissionType.UnitStudentSkillMaxLvCount:
                    IsMoveScene = true;
                    SceneName = View.SceneName.Unit;
                    SceneData = UnitScene.CreateParam(UnitScene.DirectMoveScreen.StudentStrengthen);
                    break;

                case MissionType.UnitYokaiSkillMaxLvCount:
                    IsMoveScene = true;
                    SceneName = View.SceneName.Unit;
                    SceneData = UnitScene.CreateParam(UnitScene.DirectMoveScreen.YokaiStrengthen);
                    break;

                // ガチャ.
                case MissionType.GachaTicketExecCount:
                    // Ticket missions open the bookmark gacha category and point missions the
                    // point category.
                    IsMoveScene = true;
                    SceneName = View.SceneName.Gacha;
                    SceneData = GachaScene.CreateSceneParam(GachaCategory.Bookmark);
                    break;

                case MissionType.GachaPointExecCount:
                    IsMoveScene = true;
                    SceneName = View.SceneName.Gacha;
                    SceneData = GachaScene.CreateSceneParam(GachaCategory.Point);
                    break;

                // 探索.
                case MissionType.QuestStageRankAllWin:
                // Stage-rank, win and combination-win missions all open the strengthen quest list,
                // while the per-character total opens the challenge list.
                case MissionType.QuestWinCount:
                case MissionType.QuestCombinationWinCount:
                    IsMoveScene = true;
                    SceneName = View.SceneName.QuestSelect;
                    SceneData = QuestSelectScene.CreateParam(QuestCategory.Strengthen);
                    break;

                case MissionType.QuestCharacterWinCountTotal:
                    IsMoveScene = true;
                    SceneName = View.SceneName.QuestSelect;
                    SceneData = QuestSelectScene.CreateParam(QuestCategory.Challenge);
                    break;

                case MissionType.QuestStageWinCount:
                    IsMoveScene = true;
                    SceneName = View.SceneName.QuestSelect;
                    // A stage found in the strengthen list opens that category; any other stage
                    // id, including an unknown one, falls back to the challenge category.
                    if (QuestDM.GetStageList(QuestCategory.Strengthen).Any(s => s.Id == vo.Variable1))
                    {
                        SceneData = QuestSelectScene.CreateParam(QuestCategory.Strengthen);
                    }
                    else
                    {
                        SceneData = QuestSelectScene.CreateParam(QuestCategory.Challenge);
                    }
                    break;

                // ユーザー.
                case MissionType.UserSetIcon:
                case MissionType.UserSetFavorite:
                    IsMoveScene = false;
                    // Profile missions open the profile screen from its prefab path without a
                    // scene move; icon and favourite missions start on the character function.
                    PrefabPath = "Screen/MenuUserProfileScreen";
                    Preload = new MenuUserProfileScreen.Preloader(MenuUserProfileScreen.ScreenFunctionType.Character);
                    // The cache key is taken from whichever screen is current when this info is
                    // built, not when the challenge is pressed.
                    CacheKey = ScreenManager.CurrentScreen.CacheKey;
                    break;

                case MissionType.UserSetHome:
                case MissionType.UserSetBackground:
                    IsMoveScene = false;
                    PrefabPath = "Screen/MenuUserProfileScreen";
                    // Home and background missions start the same screen on its background
                    // function.
                    Preload = new MenuUserProfileScreen.Preloader(MenuUserProfileScreen.ScreenFunctionType.Background);
                    CacheKey = ScreenManager.CurrentScreen.CacheKey;
                    break;

                case MissionType.UserGenerateDeviceLinkCode:
                    IsMoveScene = false;
                    PrefabPath = "Screen/DeviceLinkScreen";
                    Preload = new DeviceLinkScreen.Preloader(true);
                    CacheKey = ScreenManager.CurrentScreen.CacheKey;
                    break;

                // User level missions point to the strengthen quest list.
                case MissionType.UserLv:
                    IsMoveScene = true;
                    SceneName = View.SceneName.QuestSelect;
                    SceneData = Scene.QuestSelectScene.CreateParam(QuestCategory.Strengthen);
                    break;

                case MissionType.UserLoginCount:
                case MissionType.UserBackground:
                    // These missions have no destination; the other properties keep their
                    // defaults.
                    EnableChallenge = false;
                    break;

                // Card collection missions open the gacha scene on its money category.
                case MissionType.UserCollectCard:
                case MissionType.UserCollectCardTotal:
                    IsMoveScene = true;
                    SceneName = View.SceneName.Gacha;
                    SceneData = GachaScene.CreateSceneParam(GachaCategory.Money);
                    break;

                // 全達成.
                case MissionType.AllBeginner:
                case MissionType.AllDaily:
                    EnableChallenge = false;
                    break;

                default:
                    // Any mission type without a case throws, so new types must be added here.
                    throw new System.NotImplementedException(vo.MissionType + " is not implements.");
            }
        }

        /// <summary>
        /// False for login-count, background and all-clear missions, which have no destination.
        /// </summary>
        public bool EnableChallenge { get; private set; }

        public bool IsMoveScene { get; private set; }

        public SceneName SceneName { get; private set; }

        /// <summary>
        /// Null when the destination scene gets no parameters.
        /// </summary>
        public Dictionary<string, object> SceneData { get; private set; }

        public string PrefabPath { get; private set; }

        public IPreload Preload { get; private set; }

        /// <summary>
        /// Unlike the other properties, CacheKey has a public setter.
        /// </summary>
        public ResourceCacheKey CacheKey { get; set; }
    }
}
