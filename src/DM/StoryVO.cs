/*
 * Turns story master rows plus caller-supplied read, new and lock flags into read-only view
 * objects for chapters, episodes, read results and playback sequences. Chapter and episode types
 * share small abstract bases that hold the name, title and flags, while each subclass copies its
 * own master fields in the constructor. Some lock states are fixed at construction from values
 * passed in, but several properties query the data store or master tables again on every read, so
 * their results can change over the object's life. Event episodes are built through
 * StoryEventEpisodeVO.Create, which picks the subclass by event kind, and StorySequenceVO loads
 * its ordered actions from the matching action table while constructing.
 */
using System;
using System.Collections.Generic;
using Product.DM.Private;


namespace Product.DM
{
    /// <summary>
    /// Common part of every chapter list entry: the display name and the new flag, both set once by
    /// the subclass constructor and never changed afterwards.
    /// </summary>
    public abstract class StoryChapterBaseVO
    {
        public string Name { get; private set; }
        public bool HasNew { get; private set; }

        protected StoryChapterBaseVO(string name, bool hasNew)
        {
            Name = name;
            HasNew = hasNew;
        }
    }

    /// <summary>
    /// Main story chapter; whether it has new content and whether every episode is read come from
    /// the caller, not from the master row.
    /// </summary>
    public class StoryMainChapterVO : StoryChapterBaseVO
    {
        public int Id { get; private set; }
        public string Title { get; private set; }
        public string AssetPath { get; private set; }
        public bool IsAllRead { get; private set; }

        public StoryMainChapterVO(StoryMainChapterMaster master, bool hasNew, bool isAllRead) : base(master.Name, hasNew)
        {
            Id = master.Id;
            Title = master.Title;
            AssetPath = master.AssetPath;
            IsAllRead = isAllRead;
        }
    }

    public class StoryCharacterChapterVO : StoryChapterBaseVO
    {
        public int Id { get; private set; }
        public CharacterBelongType BelongType { get; private set; }

        /// <summary>
        /// Builds a CharacterVO from the master id and hands it to the other constructor, so Name,
        /// Id and BelongType all come from that CharacterVO.
        /// </summary>
        public StoryCharacterChapterVO(int characterMId, bool hasNew) : this(new CharacterVO(characterMId), hasNew)
        {
        }

        public StoryCharacterChapterVO(CharacterVO character, bool hasNew) : base(character.Name, hasNew)
        {
            Id = character.Id;
            BelongType = character.BelongType;
        }
    }

    /// <summary>
    /// Event chapter; Id is the master's EventId rather than a row id, and SortId and AssetPath are
    /// copied unchanged from the master.
    /// </summary>
    public class StoryEventChapterVO : StoryChapterBaseVO
    {
        public EventKind Kind { get; private set; }
        public int Id { get; private set; }
        public int SortId { get; private set; }
        public string AssetPath { get; private set; }

        public StoryEventChapterVO(StoryEventChapterMaster master, bool hasNew) : base(master.Name, hasNew)
        {
            Kind = master.EventKind;
            Id = master.EventId;
            SortId = master.SortId;
            AssetPath = master.EventAssetPath;
        }
    }

    /// <summary>
    /// Common part of every episode: name, title and the read flag, all fixed at construction.
    /// </summary>
    public abstract class StoryEpisodeBaseVO
    {
        public string Name { get; private set; }
        public string Title { get; private set; }
        public bool IsRead { get; private set; }

        protected StoryEpisodeBaseVO(string name, string title, bool isRead)
        {
            Name = name;
            Title = title;
            IsRead = isRead;
        }
    }

    public class StoryMainEpisodeVO : StoryEpisodeBaseVO
    {
        public int StoryChapterMId { get; private set; }
        public int Index { get; private set; }
        public int RequireUserLv { get; private set; }
        public int RewardItemMId { get; private set; }
        public int RewardItemAmount { get; private set; }
        public List<int> UnlockCharacterIds { get; private set; }
        /// <summary>
        /// Fixed at construction from the caller's value; this class never recomputes it.
        /// </summary>
        public bool IsLock { get; private set; }

        /// <summary>
        /// Evaluated on every read, so the same object stops reporting tutorial as soon as
        /// AccountDM.IsEndTutorial turns true.
        /// </summary>
        public bool IsTutorial
        {
            get
            {
                // Only counts as tutorial while the tutorial is unfinished and the episode is one
                // of the three configured indexes in the tutorial chapter.
                return !AccountDM.IsEndTutorial &&
                       StoryChapterMId == AppParameter.TutorialStoryChapterMId &&
                       (
                           Index == AppParameter.TutorialStory1MIndex ||
                           Index == AppParameter.TutorialStory2MIndex ||
                           Index == AppParameter.TutorialStory3MIndex
                       );
            }
        }

        /// <summary>
        /// Read and lock flags are decided by the caller; everything else is copied from the master
        /// row.
        /// </summary>
        public StoryMainEpisodeVO(StoryMainEpisodeMaster master, bool isRead, bool isLock) : base(master.Name, master.Title, isRead)
        {
            StoryChapterMId = master.StoryChapterMId;
            Index = master.StoryIndex;
            RequireUserLv = master.RequireUserLv;
            RewardItemMId = master.RewardItemMId;
            RewardItemAmount = master.RewardItemAmount;
            // A comma-separated id list such as "3,7" becomes [3, 7]; a null list gives an empty
            // list, but an empty string or a trailing comma makes int.Parse throw.
            UnlockCharacterIds = master.UnlockCharacterMIdList == null ? new List<int>() : master.UnlockCharacterMIdList.Split(',').Select(int.Parse).ToList();

            IsLock = isLock;
        }

        /// <summary>
        /// Episodes match on chapter and index only, not on any master id.
        /// </summary>
        public bool EqualMaster(StoryMainEpisodeMaster master)
        {
            return StoryChapterMId == master.StoryChapterMId && Index == master.StoryIndex;
        }
    }

    /// <summary>
    /// Fields shared by character episodes and letters; the two constructors copy the same
    /// character id, story index and reward from different master types, and each subclass decides
    /// IsLock its own way.
    /// </summary>
    public abstract class StoryCharacterEpisodeBaseVO : StoryEpisodeBaseVO
    {
        public int CharacterMId { get; private set; }
        public int Index { get; private set; }
        public int RewardItemMId { get; private set; }
        public int RewardItemAmount { get; private set; }

        public abstract bool IsLock { get; }

        protected StoryCharacterEpisodeBaseVO(StoryCharacterEpisodeMaster master, bool isRead) : base(master.Name, master.Title, isRead)
        {
            CharacterMId = master.CharacterMId;
            Index = master.StoryIndex;
            RewardItemMId = master.RewardItemMId;
            RewardItemAmount = master.RewardItemAmount;
        }

        /// <summary>
        /// Letter masters supply only a title here, so Name is always string.Empty for letters.
        /// </summary>
        protected StoryCharacterEpisodeBaseVO(StoryLetterEpisodeMaster master, bool isRead) : base(string.Empty, master.Title, isRead)
        {
            CharacterMId = master.CharacterMId;
            Index = master.StoryIndex;
            RewardItemMId = master.RewardItemMId;
            RewardItemAmount = master.RewardItemAmount;
        }
    }

    public class StoryCharacterEpisodeVO : StoryCharacterEpisodeBaseVO
    {
        /// <summary>
        /// Picks rows for this character and story index whose care level requirement is unset or
        /// no higher than the current level, in id order.
        /// </summary>
        private static readonly string BackgroundConditionFormat = "WHERE character_m_id={0}\n            AND require_story_index = {1}\n            AND ((require_care_lv IS NULL) OR (require_care_lv <= {2}))\n            ORDER BY id ASC";
        /// <summary>
        /// Same query shape as the background condition: {0} is the character id, {1} the story
        /// index and {2} the current care level, so character 12, index 3 and level 5 select voice
        /// rows for index 3 that need care level 5 or less, or no care level at all.
        /// </summary>
        private static readonly string VoiceConditionFormat = "WHERE character_m_id={0}\n            AND require_story_index = {1}\n            AND ((require_care_lv IS NULL) OR (require_care_lv <= {2}))\n            ORDER BY id ASC";

        public int RequireIntimacyPoint { get; private set; }
        public int RequireCareLv { get; private set; }
        public int CurrentIntimacyPoint{ get; private set; }
        public int CurrentCareLv{ get; private set; }

        /// <summary>
        /// Locked if either threshold is unmet; both intimacy and care level must reach their
        /// requirements.
        /// </summary>
        public override bool IsLock
        {
            get
            {
                // Example: required 100 points and care level 2, current 120 points and care level
                // 1, gives locked because 1 < 2 even though the points are met.
                return CurrentIntimacyPoint < RequireIntimacyPoint ||
                       CurrentCareLv < RequireCareLv;
            }
        }

        /// <summary>
        /// Built on every read from the current care level, so the result can change between calls;
        /// null when no master rows are returned.
        /// </summary>
        public BackgroundVO[] UnlockedBackgrounds
        {
            get
            {
                // The care level used here comes from a fresh DormitoryCharacterVO, not from
                // CurrentCareLv, so it can differ from the level this object was built with.
                var vo = new DormitoryCharacterVO(CharacterMId);

                var condition = string.Format(BackgroundConditionFormat, CharacterMId, Index, vo.CareInfo.Lv);
                var masters = BackgroundMaster.GetList(condition);
                // Each returned row becomes one BackgroundVO, kept in the id order the condition
                // asks for.
                return masters == null ? null : masters.Select(m => new BackgroundVO(m)).ToArray();
            }
        }

        /// <summary>
        /// Same pattern as UnlockedBackgrounds over the voice master: rebuilt on every read from
        /// the current care level, and null when no rows come back.
        /// </summary>
        public RewardVoiceVO[] UnlockedVoices
        {
            get
            {
                var vo = new DormitoryCharacterVO(CharacterMId);

                var condition = string.Format(VoiceConditionFormat, CharacterMId, Index, vo.CareInfo.Lv);
                var masters = RewardVoiceMaster.GetList(condition);
                return masters == null ? null : masters.Select(m => new RewardVoiceVO(m)).ToArray();
            }
        }

        /// <summary>
        /// Current intimacy and care level are stored as given, so IsLock reflects the values at
        /// construction time.
        /// </summary>
        public StoryCharacterEpisodeVO(StoryCharacterEpisodeMaster master, int currentIntimacyPoint, int currentCareLv, bool isRead) : base(master, isRead)
        {
            RequireIntimacyPoint = master.RequireIntimacyPoint;
            RequireCareLv = master.RequireCareLv;
            CurrentIntimacyPoint= currentIntimacyPoint;
            CurrentCareLv = currentCareLv;
        }

        /// <summary>
        /// Matches on character id and story index only, like the main episode check.
        /// </summary>
        public bool EqualMaster(StoryCharacterEpisodeMaster master)
        {
            return CharacterMId == master.CharacterMId && Index == master.StoryIndex;
        }
    }

    /// <summary>
    /// Letter episode whose lock depends on the live care level and, when set, on holding enough of
    /// a required item.
    /// </summary>
    public class StoryLetterEpisodeVO : StoryCharacterEpisodeBaseVO
    {
        /// <summary>
        /// Kept so CurrentCareLv can look up the character's care record on every read.
        /// </summary>
        private StoryLetterEpisodeMaster master;

        /// <summary>
        /// Null when the letter needs no item; IsLock then skips the item check.
        /// </summary>
        public ItemVO RequireItem { get; private set; }
        public int RequireCareLv { get; private set; }

        /// <summary>
        /// Worked out on every read from the data store; a character with no care record counts as
        /// point 0 at time 0.
        /// </summary>
        public int CurrentCareLv
        {
            get
            {
                var careInfo =
                    DataStore.Instance.CharacterData.CareInfos;
                // The level itself is computed inside CharacterCareInfoVO from the point and last
                // care time; this getter only picks the stored record or the zero fallback.
                var careInfoVO = careInfo.ContainsKey(master.CharacterMId) ?new CharacterCareInfoVO(master.CharacterMId, careInfo[master.CharacterMId].Point, careInfo[master.CharacterMId].LastCareAt) : new CharacterCareInfoVO(master.CharacterMId, 0, 0);
                return careInfoVO.Lv;
            }
        }

        /// <summary>
        /// Care level is checked first; with no required item, meeting the care level alone
        /// unlocks.
        /// </summary>
        public override bool IsLock
        {
            get
            {
                // Example: required care level 3 with current level 2 locks at once without
                // looking at items; at level 3 or above the item check decides.
                if (CurrentCareLv < RequireCareLv)
                {
                    return true;
                }
                if (RequireItem == null)
                {
                    return false;
                }


                // Uses the first owned entry for the item id; having none, or fewer than required,
                // keeps the letter locked.
                var ownedItem = DataStore.Instance.ItemData.Items.Values.FirstOrDefault(
                    userItem => {return userItem.ItemMId == RequireItem.Id;});
                return ownedItem == null || RequireItem.Amount > ownedItem.Amount;
            }
        }

        /// <summary>
        /// isRead comes from the caller; the lock state is not stored but worked out on each IsLock
        /// read.
        /// </summary>
        public StoryLetterEpisodeVO(StoryLetterEpisodeMaster master, bool isRead) : base(master, isRead)
        {
            this.master = master;
            // When an item id is set, the amount must be set as well, otherwise reading Value
            // throws.
            RequireItem = master.RequireItemMId.HasValue
                ? new ItemVO(master.RequireItemMId.Value, master.RequireItemAmmount.Value)
                : null;
            // A missing care requirement becomes 0, so that condition always holds.
            RequireCareLv = master.RequireCareLv.HasValue ? master.RequireCareLv.Value : 0;
        }
    }

    /// <summary>
    /// Event episode unlocked by collecting the event's item; the required amount is parsed from
    /// RequireVariable1.
    /// </summary>
    public class StoryItemCollectEventEpisodeVO : StoryEventEpisodeVO
    {
        /// <summary>
        /// Name of the item-collect event, taken from QuestEventItemCollectMaster rather than from
        /// the episode master.
        /// </summary>
        public string EventName { get; private set; }
        public ItemVO RequireCollectionItem { get; private set; }
        public int RequireCollectionItemAmount { get; private set; }

        private bool isLock;

        public override bool IsLock
        {
            get { return isLock; }
        }

        public StoryItemCollectEventEpisodeVO(StoryEventEpisodeMaster master, bool isRead) : base(master, isRead)
        {
            // The item-collect master is looked up by the episode's EventId and supplies both the
            // event name and the item to collect.
            var itemCollectMaster = QuestEventItemCollectMaster.Get(master.EventId);
            EventName = itemCollectMaster.Name;
            RequireCollectionItem = ItemDM.GetItem(itemCollectMaster.ItemMId);
            // RequireVariable1 must hold a decimal integer; a null or non-numeric value makes
            // int.Parse throw, and the episode cannot be built.
            RequireCollectionItemAmount = int.Parse(master.RequireVariable1);

            // Lock state is fixed at construction and compares current holdings against the
            // required amount.
            isLock = RequireCollectionItem.Amount < RequireCollectionItemAmount;
        }
    }

    /// <summary>
    /// Event episode for the GvgPoint kind, locked when the held amount of the item named in its
    /// master is below the required amount.
    /// </summary>
    public class StoryGvgPointEpisodeVO : StoryEventEpisodeVO
    {
        public ItemVO RequireCollectionItem { get; private set; }
        public int RequireCollectionItemAmount { get; private set; }

        private bool isLock;

        public override bool IsLock
        {
            get { return isLock; }
        }

        /// <summary>
        /// RequireVariable1 holds the item id and RequireVariable2 the amount, the same layout the
        /// GvG point stamp uses.
        /// </summary>
        public StoryGvgPointEpisodeVO(StoryEventEpisodeMaster master, bool isRead) : base(master, isRead)
        {
            // Both variables must be decimal integers, otherwise int.Parse throws during
            // construction.
            RequireCollectionItem = ItemDM.GetItem(int.Parse(master.RequireVariable1));
            RequireCollectionItemAmount = int.Parse(master.RequireVariable2);
            // Example: holding 40 of the item with 50 required gives locked; holding 50 or more
            // unlocks. The result is fixed at construction.
            isLock= RequireCollectionItem.Amount < RequireCollectionItemAmount;
        }
    }

    /// <summary>
    /// Common fields for event episodes; instances are obtained through Create, and each subclass
    /// supplies IsLock.
    /// </summary>
    public abstract class StoryEventEpisodeVO : StoryEpisodeBaseVO
    {
        public EventKind Kind { get; private set; }
        public int Id { get; private set; }
        public int Index { get; private set; }
        public int RewardItemMId { get; private set; }
        public int RewardItemAmount { get; private set; }


        public abstract bool IsLock { get; }

        /// <summary>
        /// Only item-collect and GvG point kinds are supported; any other kind throws.
        /// </summary>
        public static StoryEventEpisodeVO Create(StoryEventEpisodeMaster master, bool isRead)
        {
            // Example: a master with EventKind.GvgPoint yields a StoryGvgPointEpisodeVO, which
            // reads its item id and amount from the master's two variables.
            switch (master.EventKind)
            {
                case EventKind.ItemCollect:
                    return new StoryItemCollectEventEpisodeVO(master, isRead);
                case EventKind.GvgPoint:
                    return new StoryGvgPointEpisodeVO(master, isRead);
                default:
                    throw new NotImplementedException(string.Format("event kind {0} is not implement.",
                        master.EventKind));
            }
        }

        /// <summary>
        /// Id is the master's EventId, not a per-episode id.
        /// </summary>
        protected StoryEventEpisodeVO(StoryEventEpisodeMaster master, bool isRead) : base(master.Name, master.Title, isRead)
        {
            Kind = master.EventKind;
            Id = master.EventId;
            Index = master.StoryIndex;
            RewardItemMId = master.RewardItemMId;
            RewardItemAmount = master.RewardItemAmount;
        }
    }

    /// <summary>
    /// Common part of every read-episode result: the reward item it carries.
    /// </summary>
    public abstract class ReadEpisodeResultBaseVO
    {
        public ItemVO RewardItem { get; private set; }

        protected ReadEpisodeResultBaseVO(ItemVO rewardItem)
        {
            RewardItem = rewardItem;
        }
    }

    /// <summary>
    /// Result of reading a main episode, adding the unlocked story episode and the list of unlocked
    /// characters to the reward.
    /// </summary>
    public class ReadMainEpisodeResultVO : ReadEpisodeResultBaseVO
    {
        public StoryMainEpisodeVO UnlockedStory { get; private set; }
        public List<CharacterVO> UnlockCharacters { get; private set; }

        public ReadMainEpisodeResultVO(StoryMainEpisodeVO unlockedStory, List<CharacterVO> unlockCharacters, ItemVO rewardItem) : base(rewardItem)
        {
            UnlockedStory = unlockedStory;
            UnlockCharacters = unlockCharacters;
        }
    }

    /// <summary>
    /// Result of reading a character episode; the background and voice arrays are stored as passed,
    /// with no null check.
    /// </summary>
    public class ReadCharacterEpisodeResultVO : ReadEpisodeResultBaseVO
    {
        public BackgroundVO[] UnlockedBackgrounds { get; private set; }
        public RewardVoiceVO[] UnlockedVoices { get; private set; }

        public ReadCharacterEpisodeResultVO(BackgroundVO[] unlockedBackgrounds, RewardVoiceVO[] unlockedVoices, ItemVO rewardItem) : base(rewardItem)
        {
            UnlockedBackgrounds = unlockedBackgrounds;
            UnlockedVoices = unlockedVoices;
        }
    }

    /// <summary>
    /// Letter read results carry only the reward item, as do event read results.
    /// </summary>
    public class ReadLetterEpisodeResultVO : ReadEpisodeResultBaseVO
    {
        public ReadLetterEpisodeResultVO(ItemVO rewardItem) : base(rewardItem)
        {
        }
    }

    public class ReadEventEpisodeResultVO : ReadEpisodeResultBaseVO
    {
        public ReadEventEpisodeResultVO(ItemVO rewardItem) : base(rewardItem)
        {
        }
    }

    /// <summary>
    /// One step of story playback: its index, whether it may be skipped, the jump index, and its
    /// ordered actions.
    /// </summary>
    public class StorySequenceVO
    {
        public int SequenceIndex { get; private set; }
        public bool Skippable { get; private set; }
        public int JumpIndex { get; private set; }
        public StoryActionVO[] Actions { get; private set; }

        public StorySequenceVO(StoryMainSequenceMaster master) : this(master.SequenceIndex, master.Skippable, master.JumpIndex)
        {
            // Actions come back ordered by turn and then number, which is the playback order.
            var condition = string.Format(@"WHERE id = {0} ORDER BY turn ASC, number ASC", master.ActionMId);
            // Each action row becomes one StoryActionVO, so Actions keeps the turn-then-number
            // order of the query.
            Actions = StoryMainActionMaster.GetList(condition).Select(a => new StoryActionVO(a)).ToArray();
        }

        public StorySequenceVO(StoryCharacterSequenceMaster master) : this(master.SequenceIndex, master.Skippable, master.JumpIndex)
        {
            // Character stories use the same query against their own action table; the letter and
            // event constructors below repeat it for their tables.
            var condition = string.Format(@"WHERE id = {0} ORDER BY turn ASC, number ASC", master.ActionMId);
            Actions = StoryCharacterActionMaster.GetList(condition).Select(a => new StoryActionVO(a)).ToArray();
        }

        public StorySequenceVO(StoryLetterSequenceMaster master) : this(master.SequenceIndex, master.Skippable, master.JumpIndex)
        {
            var condition = string.Format(@"WHERE id = {0} ORDER BY turn ASC, number ASC", master.ActionMId);
            Actions = StoryLetterActionMaster.GetList(condition).Select(a => new StoryActionVO(a)).ToArray();
        }

        public StorySequenceVO(StoryEventSequenceMaster master) : this(master.SequenceIndex, master.Skippable, master.JumpIndex)
        {
            var condition = string.Format(@"WHERE id = {0} ORDER BY turn ASC, number ASC", master.ActionMId);
            Actions = StoryEventActionMaster.GetList(condition).Select(a => new StoryActionVO(a)).ToArray();
        }

        /// <summary>
        /// Shared setup for every story type; each public constructor then loads its own action
        /// table.
        /// </summary>
        private StorySequenceVO(int sequenceIndex, bool skippable, int jumpIndex)
        {
            SequenceIndex = sequenceIndex;
            Skippable = skippable;
            JumpIndex = jumpIndex;
        }
    }

    /// <summary>
    /// Flat copy of one action row; the four constructors copy the same ten fields from the four
    /// story action tables, and how Param1 to Param6 are read depends on ActionType.
    /// </summary>
    public class StoryActionVO
    {
        public int Id { get; private set; }
        public int Turn { get; private set; }
        public int Number { get; private set; }
        public StoryActionType ActionType { get; private set; }
        public string Param1 { get; private set; }
        public string Param2 { get; private set; }
        public string Param3 { get; private set; }
        public string Param4 { get; private set; }
        public string Param5 { get; private set; }
        public string Param6 { get; private set; }

        public StoryActionVO(StoryMainActionMaster master)
        {
            Id = master.Id;
            Turn = master.Turn;
            Number = master.Number;
            ActionType = master.ActionType;
            Param1 = master.Param1;
            Param2 = master.Param2;
            Param3 = master.Param3;
            Param4 = master.Param4;
            Param5 = master.Param5;
            Param6 = master.Param6;
        }

        public StoryActionVO(StoryCharacterActionMaster master)
        {
            Id = master.Id;
            Turn = master.Turn;
            Number = master.Number;
            ActionType = master.ActionType;
            Param1 = master.Param1;
            Param2 = master.Param2;
            Param3 = master.Param3;
            Param4 = master.Param4;
            Param5 = master.Param5;
            Param6 = master.Param6;
        }

        public StoryActionVO(StoryLetterActionMaster master)
        {
            Id = master.Id;
            Turn = master.Turn;
            Number = master.Number;
            ActionType = master.ActionType;
            Param1 = master.Param1;
            Param2 = master.Param2;
            Param3 = master.Param3;
            Param4 = master.Param4;
            Param5 = master.Param5;
            Param6 = master.Param6;
        }

        public StoryActionVO(StoryEventActionMaster master)
        {
            Id = master.Id;
            Turn = master.Turn;
            Number = master.Number;
            ActionType = master.ActionType;
            Param1 = master.Param1;
            Param2 = master.Param2;
            Param3 = master.Param3;
            Param4 = master.Param4;
            Param5 = master.Param5;
            Param6 = master.Param6;
        }
    }
}
