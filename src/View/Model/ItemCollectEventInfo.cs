/*
 * Turns an item-collect event VO into display data on top of the common EventInfo. Counts become
 * strings once, at construction. Normal rewards, loop rewards and collectors are each mapped one
 * for one into their own info types.
 */
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// アイテム収集イベントの情報
    /// </summary>
    public class ItemCollectEventInfo : EventInfo
    {
        /// <summary>
        /// The base constructor runs first with the same VO. Every property here is set only in
        /// this constructor.
        /// </summary>
        public ItemCollectEventInfo(ItemCollectEventVO vo) : base(vo)
        {
            CurrentCollectItemAmount = vo.CurrentCollectItemAmount.ToString();
            NextCollectItemAmount = vo.NextCollectItemAmount.ToString();
            // Rewards keep the VO's order; nothing is sorted here.
            Rewards = vo.Rewards.Select(r => new ItemCollectEventRewardInfo(r)).ToArray();
            LoopRewards = vo.LoopRewards.Select(r => new ItemCollectEventRewardInfo(r)).ToArray();
            Slayers = vo.Slayers.Select(s => new ItemCollectEventSlayerInfo(s)).ToArray();
        }

        /// <summary>現在持っている収集アイテムの数</summary>
        public string CurrentCollectItemAmount { get; private set; }

        /// <summary>次の報酬までに必要な収集アイテムの数</summary>
        public string NextCollectItemAmount { get; private set; }

        /// <summary>報酬（必要数の少ない順）</summary>
        public ItemCollectEventRewardInfo[] Rewards { get; private set; }

        /// <summary>ループ報酬</summary>
        public ItemCollectEventRewardInfo[] LoopRewards { get; private set; }

        /// <summary>収集士</summary>
        public ItemCollectEventSlayerInfo[] Slayers { get; private set; }
    }
}
