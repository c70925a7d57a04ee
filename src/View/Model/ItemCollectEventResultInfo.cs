/*
 * Builds the post-quest summary of an item-collect event: the collected item's name and one
 * ready-made text per received reward.
 */
using System.Linq;
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// アイテム収集イベント・クエスト後に受け取った報酬の情報
    /// </summary>
    public class ItemCollectEventResultInfo
    {
        public ItemCollectEventResultInfo(BattleItemCollectEventResultVO vo)
        {
            CollectItemName = vo.CollectItemName;
            // The localized quantity format is fetched once and reused for every reward. Each text
            // is the reward name, a space, then the formatted amount.
            var quantityFormat = Localizer.Localize("UI_PARAM_ITEM_QUANTITY");
            RewardNames = vo.Rewards
                .Select(r => r.Name + " " + string.Format(quantityFormat, r.Amount))
                .ToArray();
        }

        /// <summary>集めたアイテムの名前</summary>
        public string CollectItemName { get; private set; }

        /// <summary>受け取った報酬（名前と数量）</summary>
        public string[] RewardNames { get; private set; }
    }
}
