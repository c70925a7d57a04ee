/*
 * Gathers the item side of a cleared quest's result: the coin text, one drop info per gained item
 * in result order, the over-limit and first-clear flags, and the item-collect event summary when
 * there is one.
 */
using System.Collections.Generic;
using System.Linq;
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// クエスト結果画面・獲得アイテムの情報
    /// </summary>
    public class QuestResultGainItemInfo : IQuestResultInfo
    {
        /// <summary>
        /// クリア時のリザルトから作る
        /// </summary>
        public QuestResultGainItemInfo(BattleResultVO result)
        {
            GainCoin = result.GainedCoin.ToString();
            // Each drop builds its own QuestResultDropItemInfo, which formats its count and slayer
            // bonus.
            GainItems = result.GainedItems.Select(i => new QuestResultDropItemInfo(i)).ToList();
            IsItemLimitOver = result.IsItemLimitOver;
            HasFirstClearReward = result.HasFirstClearReward;
            // A missing event result stays null rather than becoming an empty info, so callers
            // test for null before showing the event section.
            ItemCollectEventResult = result.ItemCollectEventResult == null ? null : new ItemCollectEventResultInfo(result.ItemCollectEventResult);
        }

        /// <summary>獲得コインのテキスト</summary>
        public string GainCoin { get; private set; }

        /// <summary>ドロップしたアイテム</summary>
        public List<QuestResultDropItemInfo> GainItems { get; private set; }

        /// <summary>所持上限を超えてプレゼントボックスに送られたか</summary>
        public bool IsItemLimitOver { get; private set; }

        /// <summary>初回クリア報酬があるか</summary>
        public bool HasFirstClearReward { get; private set; }

        /// <summary>アイテム収集イベントの結果（イベント外はnull）</summary>
        public ItemCollectEventResultInfo ItemCollectEventResult { get; private set; }
    }
}
