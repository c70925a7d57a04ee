/*
 * Loads an item-collect event with everything tied to it: regular rewards from five reward
 * masters, loop rewards and slayers. It then answers progress questions from the user's current
 * count of the collected item. CreateCurrentEventVO picks the event running at a given time.
 * Regular rewards are sorted by required amount and loop rewards by index. Loop rewards keep a
 * reference to this event and read Rewards and LoopRewards when checked, so both lists must be
 * complete before IsGained or NextCollectItemAmount is used.
 */
using System.Collections.Generic;
using System.Linq;
using Product.DM.Private;

namespace Product.DM
{
    /// <summary>
    /// 収集クエストイベントVO
    /// </summary>
    public class ItemCollectEventVO : EventVO
    {
        private QuestEventItemCollectMaster master;

        public ItemCollectEventVO(QuestEventItemCollectMaster master)
        {
            // The master is assigned first because the loop reward constructors below read
            // CollectItemMId and LoopRewardRequireItemAmount from this object while it is still
            // being built.
            this.master = master;
            Rewards = new List<ItemCollectEventRewardVO>();
            string whereCondition = $"WHERE event_id = {master.EventId}";
            
            // 通常報酬追加
            Rewards.AddRange(QuestEventItemCollectRewardItemMaster.GetList(whereCondition).Select(m => new ItemCollectEventRewardVO(m)));
            
            // こえ追加
            whereCondition = $"WHERE event_kind = {(int)EventKind.ItemCollect} AND event_id = {master.EventId}";
            // Voice, background, story and stamp masters share this clause, which filters on event
            // kind as well as event id, unlike the item reward query.
            Rewards.AddRange(RewardVoiceEventMaster.GetList(whereCondition).Select(m => new ItemCollectEventRewardVO(m)));
            
            // 背景追加
            Rewards.AddRange(BackgroundEventMaster.GetList(whereCondition).Select(m => new ItemCollectEventRewardVO(m)));
            
            // ストーリー追加
            Rewards.AddRange(StoryEventEpisodeMaster.GetList(whereCondition).Select(m => new ItemCollectEventRewardVO(m)));
            
            // スタンプ追加
            Rewards.AddRange(StampEventMaster.GetList(whereCondition).Select(m => new ItemCollectEventRewardVO(m)));
            
            // 並び直し
            Rewards.Sort();
            
            // Loop rewards are built after Rewards is sorted, and each one receives this event so
            // it can read the finished lists later.
            LoopRewards = new List<ItemCollectEventLoopRewardVO>();
            // 通常報酬追加
            whereCondition = $"WHERE event_id = {master.EventId}";
            LoopRewards.AddRange(QuestEventItemCollectRewardLoopMaster.GetList(whereCondition).Select(m => new ItemCollectEventLoopRewardVO(m,this)));
            
            // 並び直し
            LoopRewards.Sort();
            
            // 収集士取得
            whereCondition = $"WHERE event_id = {master.EventId} ORDER BY order_index";
            // Slayers keep the order_index order given by the query.
            Slayers = QuestEventItemCollectSlayerMaster.GetList(whereCondition).Select(m => new ItemCollectEventSlayerVO(m)).ToList();
        }
        
        /// <summary>
        /// 指定時刻に開催中のアイテム収集クエストイベントのうち、一番スタートが早いもののVOを生成する
        /// </summary>
        /// <returns>イベント未開催の場合null</returns>
        public static ItemCollectEventVO CreateCurrentEventVO(long? now = null)
        {
            // Picks the event whose half-open window [start_at, end_at) contains now, taking the
            // earliest start if several overlap. Returns null when none is running.
            if (now == null) now = Clock.Now();
            string whereCondition = $"WHERE start_at <= {now} AND {now} < end_at ORDER BY start_at LIMIT 1";
            QuestEventItemCollectMaster master = QuestEventItemCollectMaster.GetList(whereCondition).FirstOrDefault();
            return master == null ? null : new ItemCollectEventVO(master);
        }

        #region EventVO interface
        public override EventKind Kind
        {
            get{ return EventKind.ItemCollect; }
        }

        public override int Id
        {
            get { return master.EventId; }
        }

        public override string Name
        {
            get { return master.Name; }
        }

        public override string EventAssetPath
        {
            get { return master.EventAssetPath; }
        }

        public override EventTutorialVO Tutorial
        {
            // A new EventTutorialVO is built, and its master query runs, on every read.
            get { return new EventTutorialVO(this.master); }
        }

        public override bool IsReadTutorial
        {
            // True when this event id is in the set of ids recorded for the item-collect kind in
            // the user's quest data.
            get { return DataStore.Instance.QuestData.EventTutorialInfo[Kind].Contains(master.EventId); }
        }
        #endregion
        
        /// <summary>
        /// リワード（場合によって変動する事があるもの以外）
        /// </summary>
        public List<ItemCollectEventRewardVO> Rewards { get; private set; }

        /// <summary>
        /// ループリワード
        /// </summary>
        public List<ItemCollectEventLoopRewardVO> LoopRewards { get; private set; }
        
        /// <summary>
        /// 収集士
        /// </summary>
        public List<ItemCollectEventSlayerVO> Slayers { get; private set; }
        
        /// <summary>
        /// 収集アイテムMId
        /// </summary>
        public int CollectItemMId { get { return this.master.ItemMId; } }
        
        public int LoopRewardRequireItemAmount { get { return this.master.LoopRewardRequireItemAmount; } }
        
        /// <summary>
        /// 現在所持している収集アイテム数
        /// </summary>
        public int CurrentCollectItemAmount
        {
            get
            {
                Dictionary<int, UserItem> items = DataStore.Instance.ItemData.Items;
                // A missing item entry counts as zero held.
                return items.ContainsKey(this.master.ItemMId)?items[this.master.ItemMId].Amount:0;
            }
        }

        /// <summary>
        /// リワード獲得に必要な収集アイテム数（ループ判定有）<br />
        /// リワードの中に通常報酬の取りこぼしがある瞬間も有る為注意
        /// </summary>
        public int NextCollectItemAmount
        {
            get
            {
                int currentAmount = CurrentCollectItemAmount;
                // Rewards is sorted ascending, so this finds the nearest unmet threshold. With
                // thresholds 100 and 300 and 150 held, it returns 150.
                ItemCollectEventRewardVO nextReward = Rewards.FirstOrDefault(r => currentAmount < r.RequireEventItemAmount);
                if (nextReward == null)
                {
                    // ループ判定
                    int loopCheckAmount = Rewards[Rewards.Count - 1].RequireEventItemAmount;
                    // Past every regular reward, the remainder within the current step is
                    // subtracted from the step. With the last reward at 1000, a step of 100 and
                    // 1250 held, the remainder is 50, so 50 more are needed; at exactly 1000 the
                    // answer is a full 100. This needs at least one regular reward, and a step of
                    // zero throws DivideByZeroException.
                    int loopAmount = (currentAmount - loopCheckAmount) % master.LoopRewardRequireItemAmount;
                    return master.LoopRewardRequireItemAmount - loopAmount;
                }

                return nextReward.RequireEventItemAmount - currentAmount;
            }
        }
    }
}
