/*
 * Gives every reward of an item-collect event one shape: the collect item it needs, the amount
 * required, a thumbnail, a display name and an amount granted. Each public constructor maps a
 * different reward master (item, voice, background, story or stamp) into the protected
 * constructor. Non-item rewards use fixed icon paths, parse their threshold from RequireVariable1
 * and grant an amount of 1. The loop subclass derives repeating thresholds from its parent event
 * and checks whether the current lap has reached them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Product.DM.Private;

namespace Product.DM
{
    /// <summary>
    /// 収集クエストイベント 変動しない部分のリワードVO
    /// </summary>
    public class ItemCollectEventRewardVO : IComparable<ItemCollectEventRewardVO>
    {
        protected ItemCollectEventRewardVO(EventRewardType rewardType, int requireEventItemMId, int requireEventItemAmount, string thumbnailAssetPath, string name, int amount)
        {
            RewardType = rewardType;
            RequireEventItemMId = requireEventItemMId;
            RequireEventItemAmount = requireEventItemAmount;
            ThumbnailAssetPath = thumbnailAssetPath;
            Name = name;
            Amount = amount;
        }

        /// <summary>
        /// The event master is fetched by event id to find the collected item. ItemMaster.Get runs
        /// twice, once for the thumbnail and once for the name.
        /// </summary>
        public ItemCollectEventRewardVO(QuestEventItemCollectRewardItemMaster master) : this(
            EventRewardType.Item,
            QuestEventItemCollectMaster.Get(master.EventId).ItemMId,
            master.RequireEventItemAmount,
            ItemMaster.Get(master.ItemMId).ThumbnailAssetPath,
            ItemMaster.Get(master.ItemMId).Name,
            master.ItemAmount)
        {
        }

        /// <summary>
        /// RequireVariable1 goes through int.Parse, so non-numeric text throws FormatException
        /// during construction.
        /// </summary>
        public ItemCollectEventRewardVO(RewardVoiceEventMaster master) : this(
            EventRewardType.Voice,
            QuestEventItemCollectMaster.Get(master.EventId).ItemMId,
            int.Parse(master.RequireVariable1),
            "ui_item|item_voice_icon",
            string.Format(Localizer.Localize("UI_NAME_EVENT_REWORD_VOICE"),
                CharacterMaster.Get(master.CharacterMId).Name, master.Name),
            1)
        {
        }

        public ItemCollectEventRewardVO(BackgroundEventMaster master) : this(
            EventRewardType.Background,
            QuestEventItemCollectMaster.Get(master.EventId).ItemMId,
            int.Parse(master.RequireVariable1),
            "ui_item|item_background_icon",
            master.Name,
            1)
        {
        }

        public ItemCollectEventRewardVO(StoryEventEpisodeMaster master) : this(
            EventRewardType.Story,
            QuestEventItemCollectMaster.Get(master.EventId).ItemMId,
            int.Parse(master.RequireVariable1),
            "ui_item|item_story_icon",
            string.Format(Localizer.Localize("UI_TITLE_EVENT_REWARD_STORY_LIST_FORMAT"), master.Name),
            1)
        {
        }

        public ItemCollectEventRewardVO(StampEventMaster master) : this(
            EventRewardType.Stamp,
            QuestEventItemCollectMaster.Get(master.EventId).ItemMId,
            int.Parse(master.RequireVariable1),
            "ui_item|item_stamp_icon",
            master.Name,
            1)
        {
        }
        
        public EventRewardType RewardType { get; private set; }

        public int RequireEventItemMId { get; private set; }

        public int RequireEventItemAmount { get; private set; }

        public string ThumbnailAssetPath { get; private set; }

        public string Name { get; private set; }

        public int Amount { get; private set; }

        public virtual bool IsGained
        {
            get
            {
                Dictionary<int, UserItem> items = DataStore.Instance.ItemData.Items;
                // A missing item entry counts as zero held.
                int currentAmount = items.ContainsKey(RequireEventItemMId)?items[RequireEventItemMId].Amount:0;
                return RequireEventItemAmount <= currentAmount;
            }
        }
        
        public int CompareTo(ItemCollectEventRewardVO other)
        {
            // Orders ascending by required amount; ItemCollectEventVO sorts Rewards with this, so
            // the last entry holds the highest regular threshold.
            return RequireEventItemAmount - other.RequireEventItemAmount;
        }
    }

    /// <summary>
    /// 収集クエストイベント ループ報酬VO
    /// </summary>
    public class ItemCollectEventLoopRewardVO : ItemCollectEventRewardVO, IComparable<ItemCollectEventLoopRewardVO>
    {
        private QuestEventItemCollectRewardLoopMaster master;

        private ItemCollectEventVO eventVO;

        /// <summary>
        /// The threshold is the loop step times (Index + 1). With a step of 100, index 0 needs 100
        /// and index 2 needs 300, both counted past the last regular reward.
        /// </summary>
        public ItemCollectEventLoopRewardVO(QuestEventItemCollectRewardLoopMaster master, ItemCollectEventVO eventVO):base(
            EventRewardType.Item,
            eventVO.CollectItemMId, 
            eventVO.LoopRewardRequireItemAmount * (master.Index + 1),
            ItemMaster.Get(master.ItemMId).ThumbnailAssetPath,
            ItemMaster.Get(master.ItemMId).Name,
            master.ItemAmount)
        {
            this.master = master;
            this.eventVO = eventVO;
        }

        public override bool IsGained
        {
            get
            {
                // Counts the items held beyond the last regular reward and wraps that by the full
                // loop length. With the last regular reward at 1000, a step of 100, three loop
                // rewards (length 300) and 1250 held, the count is 250, so the rewards needing 100
                // and 200 are gained and the one needing 300 is not. At 1300 the count wraps to 0
                // and the lap starts over. Below 1000 the difference is negative, and C# % keeps
                // the sign, so nothing counts as gained. This needs at least one regular reward.
                ItemCollectEventRewardVO maxRewards = eventVO.Rewards[eventVO.Rewards.Count - 1];
                int amount = eventVO.CurrentCollectItemAmount - maxRewards.RequireEventItemAmount;
                return RequireEventItemAmount <= amount % (eventVO.LoopRewardRequireItemAmount * eventVO.LoopRewards.Count);
            }
        }

        public int CompareTo(ItemCollectEventLoopRewardVO other)
        {
            // Orders by master Index. List<ItemCollectEventLoopRewardVO>.Sort picks this
            // comparison over the base one because it matches the list's element type.
            return master.Index - other.master.Index;
        }
    }
}
