/*
 * Collects what one care level-up grants a character: items, voices, backgrounds and newly opened
 * stories. The detailed constructor takes the care total held in the character's CareInfo as the
 * lower bound and the incoming CharacterCareInfo point as the upper bound. It asks the nested
 * DormitoryLvAndRewardVO for every level crossed in that range, then looks up voice and background
 * masters for each of those levels. Story unlocks come from comparing lock states passed in from
 * before the change with the current ones, so those snapshots must be taken before the new care
 * state applies.
 */
using System.Collections.Generic;
using System.Linq;
using Product.DM.Private;

namespace Product.DM
{
    /// <summary>
    /// 絆Lvアップ時のリワード
    /// </summary>
    public class DormitoryLvUpRewardVO
    {
        /// <summary>
        /// 解禁されるボイス名リスト
        /// </summary>
        public List<string> RewardVoices { get; private set; }

        /// <summary>
        /// 解禁される背景名リスト
        /// </summary>
        public List<string> RewardBackgrounds { get; private set; }

        /// <summary>
        /// 獲得できるアイテムリスト
        /// </summary>
        public List<ItemVO> RewardItems { get; private set; }

        /// <summary>
        /// 解禁されるストーリーの表示名リスト
        /// </summary>
        public List<string> UnlockEpisodes { get; private set; }

        /// <summary>
        /// リワードが有るか
        /// </summary>
        public bool HasReward
        {
            get
            {
                // Any single non-empty list counts, so a level-up that only opens a letter story
                // still reports a reward.
                return RewardVoices.Count > 0 || RewardBackgrounds.Count > 0 || RewardItems.Count > 0 ||
                       UnlockEpisodes.Count > 0;
            }
        }

        /// <summary>
        /// Stores the caller's list references as they are, so later changes to those lists show
        /// through this VO.
        /// </summary>
        public DormitoryLvUpRewardVO(List<string> rewardVoices, List<string> rewardBackgrounds, List<ItemVO> rewardItems, List<string> unlockLetterEpisodes)
        {
            RewardVoices = rewardVoices;
            RewardBackgrounds = rewardBackgrounds;
            RewardItems = rewardItems;
            UnlockEpisodes = unlockLetterEpisodes;
        }

        /// <summary>
        /// 絆Lv変動後のデータから、絆Lvアップ報酬の情報を生成する
        /// </summary>
        /// <param name="character">絆Lv変動後のキャラクター情報</param>
        /// <param name="info">絆Lv変動情報</param>
        /// <param name="beforeLockLetterEpisodes">絆Lv変動前に解除されて無い手紙ストーリーリスト</param>
        public DormitoryLvUpRewardVO(DormitoryCharacterVO character, CharacterCareInfo info,
            List<StoryLetterEpisodeVO> beforeLockLetterEpisodes, StoryCharacterEpisodeVO beforeLatestCharaEpisode)
        {
            // Voices and backgrounds can also require story progress. A master row with a null
            // require_story_index always qualifies; otherwise it qualifies only when that index is
            // at most this latest read index.
            int storyIndex = StoryDM.GetLatestReadCharacterEpisodeIndex(character.Id);
            StoryCharacterEpisodeVO latestEpisode = StoryDM.GetLatestCharacterEpisode(character.Id);
            RewardVoices = new List<string>();
            RewardBackgrounds = new List<string>();
            RewardItems = new List<ItemVO>();
            UnlockEpisodes = new List<string>();
            
            ItemVO itemVo = null;

            // Runs once per care level crossed. For example, if the total went from 90 to 250 and
            // levels sit at 100 and 200 points, the rewards of both levels are gathered.
            foreach (var dormitoryLvAndRewardVo in DormitoryLvAndRewardVO.CreateList(character, info))
            { 
                if (dormitoryLvAndRewardVo.ItemMId != null)
                {
                    // ItemAmount is cast without a check, so a level row that carries an item id
                    // is expected to carry an amount too.
                    itemVo = new ItemVO((int) dormitoryLvAndRewardVo.ItemMId, (int) dormitoryLvAndRewardVo.ItemAmount);

                    // ストーリー開放アイテムなら、報酬として取得できたと思われるのは混乱するので表示しないようにする
                    if (!(itemVo.ItemType == ItemType.UnlockStory))
                    {
                        RewardItems.Add(itemVo);
                    }
                }

                // The same condition serves both voice and background masters: this character, the
                // level just crossed, and story progress.
                var whereCond =
                    $"WHERE character_m_id = {character.Id} AND require_care_lv = {dormitoryLvAndRewardVo.Lv} AND (require_story_index IS NULL || require_story_index <= {storyIndex})";

                foreach (var rewardVoiceMaster in RewardVoiceMaster.GetList(whereCond))
                {
                    RewardVoices.Add(rewardVoiceMaster.Name);
                }

                foreach (var backgroundMaster in BackgroundMaster.GetList(whereCond))
                {
                    RewardBackgrounds.Add(backgroundMaster.Name);
                }
            }

            // The character story is reported only when the latest character episode was locked
            // before and is unlocked now. If either snapshot is null, nothing is added.
            if (beforeLatestCharaEpisode != null && latestEpisode != null && beforeLatestCharaEpisode.IsLock &&
                !latestEpisode.IsLock)
            {
                UnlockEpisodes.Add(string.Format(Localizer.Localize("UI_REWARD_YOKAI_CHARACTER_STORY_FORMAT"),
                    latestEpisode.Name, latestEpisode.Title));
            }

            string unlockStoryFormat = Localizer.Localize("UI_REWARD_LETTER_STORY_FORMAT");

            // Only letter episodes that were locked before the change are passed in, so the ones
            // that now read as unlocked are exactly those this level-up opened.
            foreach (StoryLetterEpisodeVO episode in beforeLockLetterEpisodes)
            {
                //まだロックされていたら、表示対象とならない
                if (episode.IsLock)
                {
                    continue;
                }

                UnlockEpisodes.Add(string.Format(unlockStoryFormat, episode.Title));
            }
        }

        /// <summary>
        /// 内部でレベルアップデータをマスター毎の差異が吸収出来るようにするためのデータ
        /// </summary>
        private class DormitoryLvAndRewardVO
        {
            /// <summary>
            /// Lv is the care level and Point the cumulative care threshold that CreateList
            /// compares against totals. The item fields are null for levels that give no item.
            /// </summary>
            public int Lv { get; private set; }
            public int Point { get; private set; }
            public int? ItemMId { get; private set; }
            public int? ItemAmount { get; private set; }
            
            public DormitoryLvAndRewardVO(StudentCareLvMaster master)
            {
                Lv = master.Lv;
                Point = master.Point;
                ItemMId = master.ItemMId;
                ItemAmount = master.ItemAmount;
            }
            
            public DormitoryLvAndRewardVO(YokaiCareLvMaster master)
            {
                Lv = master.Lv;
                Point = master.Point;
                ItemMId = master.ItemMId;
                ItemAmount = master.ItemAmount;
            }

            /// <summary>
            /// Selects rows whose point is strictly above the old total and at most the new one. A
            /// level reached exactly at the new total counts; one reached exactly at the old total
            /// does not. The Select is deferred, so rows are mapped while the constructor iterates.
            /// For character types other than Student and Yokai it returns null.
            /// </summary>
            public static IEnumerable<DormitoryLvAndRewardVO> CreateList(DormitoryCharacterVO character, CharacterCareInfo info)
            {
                string whereCond =
                    $"WHERE {character.CareInfo.TotalPoint} < point AND point <= {info.Point}";

                IEnumerable<DormitoryLvAndRewardVO> rewardList = null;
                if (character.CharacterType == CharacterType.Student)
                {
                    rewardList = StudentCareLvMaster.GetList(whereCond)
                        .Select(m => new DormitoryLvAndRewardVO(m));
                }
                else if(character.CharacterType == CharacterType.Yokai)
                {
                    rewardList = YokaiCareLvMaster.GetList(whereCond)
                        .Select(m => new DormitoryLvAndRewardVO(m));
                }
                return rewardList;
            }
        }
    }
}
