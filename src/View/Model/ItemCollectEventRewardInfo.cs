/*
 * Converts one event reward VO, normal or loop alike, into display strings and flags. These cover
 * the reward's name, image and count, the image and count of the collect item needed to earn it,
 * and whether it is already earned.
 */
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// アイテム収集イベント・報酬一つ分（通常・ループ共通）
    /// </summary>
    public class ItemCollectEventRewardInfo
    {
        public ItemCollectEventRewardInfo(ItemCollectEventRewardVO vo)
        {
            // The reward count and the required count both use this same localized quantity
            // format.
            var quantityFormat = Localizer.Localize("UI_PARAM_ITEM_QUANTITY");
            Name = vo.Name;
            ThumbnailAssetPath = vo.ThumbnailAssetPath;
            AmountText = string.Format(quantityFormat, vo.Amount);
            // Voices, backgrounds, stories and stamps come one at a time; only counts above one
            // are shown.
            IsNeedShowAmount = 1 < vo.Amount;
            // The required item's thumbnail comes from a new ItemVO built from the required item
            // ID, not from the reward VO itself.
            RequireItemThumbnailAssetPath = new ItemVO(vo.RequireEventItemMId).ThumbnailAssetPath;
            RequireAmountText = string.Format(quantityFormat, vo.RequireEventItemAmount);
            // Only this constructor sets IsGained, so it does not change after construction.
            IsGained = vo.IsGained;
        }

        /// <summary>報酬名</summary>
        public string Name { get; private set; }

        /// <summary>報酬のサムネイルのアセットパス</summary>
        public string ThumbnailAssetPath { get; private set; }

        /// <summary>報酬の数のテキスト</summary>
        public string AmountText { get; private set; }

        /// <summary>報酬の数を表示するか</summary>
        public bool IsNeedShowAmount { get; private set; }

        /// <summary>必要な収集アイテムのサムネイルのアセットパス</summary>
        public string RequireItemThumbnailAssetPath { get; private set; }

        /// <summary>必要な収集アイテムの数のテキスト</summary>
        public string RequireAmountText { get; private set; }

        /// <summary>獲得済みか</summary>
        public bool IsGained { get; private set; }
    }
}
