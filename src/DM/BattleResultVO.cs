/*
 * Builds the result shown after a quest is cleared. Reward totals and flags are copied as passed,
 * and the user status and each deck slot's student and yokai are paired as before/after snapshots.
 * Newly opened character episodes, and students who reached maximum intimacy in this battle,
 * become localized notice strings. Every value is set once in the constructor through private
 * setters. A small companion class holds the item-collect event's item name and reward list.
 */
using Product.DM.Private;
using System.Collections.Generic;

namespace Product.DM {
    /// <summary>クエストクリア時のリザルト</summary>
    public class BattleResultVO {

        /// <summary>獲得経験値</summary>
        public int GainedExp { get; private set; }
        /// <summary>獲得コイン</summary>
        public int GainedCoin { get; private set; }
        /// <summary>獲得AP</summary>
        public int GainedAp { get; private set; }
        /// <summary>電脳空間からのボーナス</summary>
        public int GuildBonusRate { get; private set; }
        /// <summary>新規メインストーリー解放フラグ</summary>
        public bool OpenNewMainStory { get; private set; }
        /// <summary>新規キャラクターストーリー解放フラグ</summary>
        public bool OpenNewCharacterStory { get; private set; }
        /// <summary>獲得アイテムリスト</summary>
        public List<QuestGainedItemVO> GainedItems { get; private set; }
        /// <summary>ユーザーステータスの変化前後</summary>
        public Tuple<UserStatusVO, UserStatusVO> ChangedUserStatus { get; private set; }
        /// <summary>学生カードの変化前後</summary>
        public List<Tuple<MyStudentCardVO, MyStudentCardVO>> ChangedStudents { get; private set; }
        /// <summary>妖怪カードの変化前後</summary>
        public List<Tuple<MyYokaiCardVO, MyYokaiCardVO>> ChangedYokais { get; private set; }
        /// <summary>アイテム集めるイベントの結果</summary>
        public BattleItemCollectEventResultVO ItemCollectEventResult { get; private set; }
        /// <summary>開放したキャラクターストーリーのテキスト</summary>
        public string[] OpenNewCharacterStoryTexts { get; private set; }
        /// <summary>親愛度が最大になった生徒のテキスト</summary>
        public string[] ExistMaxIntimacyStudentTexts { get; private set; }
        /// <summary>初回クリア報酬</summary>
        public ItemVO FirstClearReward { get; private set; }

        /// <summary>
        /// Preconditions: openNewCharacterStories must be non-null because its Count is read. The
        /// student lists need at least StudentNumInDeck entries and the yokai lists at least
        /// YokaiNumInDeck, or indexing throws. gainedItems and the event result are stored as the
        /// references passed in.
        /// </summary>
        public BattleResultVO(int gainedExp, int gainedCoin, int gainedAp, int guildBonusRate, bool openNewMainStory, List<StoryCharacterEpisodeVO> openNewCharacterStories, List<QuestGainedItemVO> gainedItems, ItemVO firstClearReward, UserStatusVO beforeUserStats, UserStatusVO afterUserStats, List<MyStudentCardVO> beforeStudents, List<MyStudentCardVO> afterStudents, List<MyYokaiCardVO> beforeYokais, List<MyYokaiCardVO> afterYokais, bool isItemLimitOver, BattleItemCollectEventResultVO itemCollectEventResult) {
            this.GainedExp = gainedExp;
            this.GainedCoin = gainedCoin;
            this.GainedAp = gainedAp;
            this.GuildBonusRate = guildBonusRate;
            this.GainedItems = gainedItems;
            this.FirstClearReward = firstClearReward;
            this.OpenNewMainStory = openNewMainStory;
            // Only the count matters here; for example, an empty episode list gives false, and the
            // episodes themselves are turned into text further down.
            this.OpenNewCharacterStory = 0 < openNewCharacterStories.Count;
            this.ChangedUserStatus = Tuple<UserStatusVO, UserStatusVO>.Get(beforeUserStats, afterUserStats);

            this.ChangedStudents = new List<Tuple<MyStudentCardVO, MyStudentCardVO>>();
            for (int i=0; i<AppParameter.StudentNumInDeck; i++) {
                // An empty slot (null before-card) becomes a null entry, so list indices keep
                // matching deck positions. Only the before-card is checked, not the after-card.
                this.ChangedStudents.Add(beforeStudents[i] == null ? null : Tuple<MyStudentCardVO, MyStudentCardVO>.Get(beforeStudents[i], afterStudents[i]));
            }

            this.ChangedYokais = new List<Tuple<MyYokaiCardVO, MyYokaiCardVO>>();
            for (int i=0; i<AppParameter.YokaiNumInDeck; i++) {
                // Unlike students, every yokai slot is paired without a null check.
                this.ChangedYokais.Add(Tuple<MyYokaiCardVO, MyYokaiCardVO>.Get(beforeYokais[i], afterYokais[i]));
            }
            this.IsItemLimitOver = isItemLimitOver;
            this.ItemCollectEventResult = itemCollectEventResult;

            var openNewCharacterStoryText = new List<string>();
            // The format is localized once, outside the loop. Each episode fills its single
            // placeholder with a "character name, episode name, newline, title" string.
            string openCharaFormat = Localizer.Localize("UI_DES_OPEN_CHARA_FORMAT");
            foreach (StoryCharacterEpisodeVO episode in openNewCharacterStories) {
                openNewCharacterStoryText.Add(
                    string.Format(
                        openCharaFormat,
                        string.Format(
                            "{0} {1}\n{2}",
                            CharacterMaster.Get(episode.CharacterMId).Name,
                            episode.Name,
                            episode.Title
                        )
                    )
                );
            }
            this.OpenNewCharacterStoryTexts = openNewCharacterStoryText.ToArray();

            var existMaxIntimacyStudentText = new List<string>();
            string trustMaxNoticeFormat = Localizer.Localize("UI_DES_TRUST_MAX_NOTICE_FORMAT");
            // Null slots from the student pairing are filtered out. A notice is made only when the
            // before-card was not at max intimacy and the after-card is, so students already at
            // max before the battle are skipped.
            foreach (Tuple<MyStudentCardVO, MyStudentCardVO> changedStudent in ChangedStudents.Where(c => c != null)) {
                if (changedStudent.A.IsMaxIntimacy)
                    continue;
                if (!changedStudent.B.IsMaxIntimacy)
                    continue;
                // Format arguments in order: card name, the character's master name, and the
                // intimacy points given for the card's rarity.
                existMaxIntimacyStudentText.Add(
                    string.Format(
                        trustMaxNoticeFormat,
                        changedStudent.B.Name,
                        CharacterMaster.Get(changedStudent.B.CharacterMId).Name,
                        CardDM.CalcGainedIntimacyPointByRarity(changedStudent.B.Rare)
                    )
                );
            }
            this.ExistMaxIntimacyStudentTexts = existMaxIntimacyStudentText.ToArray();
        }

        /// <summary>初回クリア報酬が存在するかどうか</summary>
        public bool HasFirstClearReward { get { return this.FirstClearReward != null; } }

        /// <summary>アイテムの所持上限数を超えているかどうか</summary>
        public bool IsItemLimitOver { get; private set; }
    }

    /// <summary>アイテム集めるイベントの結果</summary>
    public class BattleItemCollectEventResultVO {

        /// <summary>
        /// Stores both values as given; the reward list is not copied.
        /// </summary>
        public BattleItemCollectEventResultVO(string collectItemName, List<ItemCollectEventRewardVO> rewards) {
            this.CollectItemName = collectItemName;
            this.Rewards = rewards;
        }

        /// <summary>集めたアイテムの名前</summary>
        public string CollectItemName { get; private set; }
        /// <summary>報酬リスト</summary>
        public List<ItemCollectEventRewardVO> Rewards { get; private set; }
    }
}
