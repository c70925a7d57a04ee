/*
 * Describes one evolution material for display: its name, its thumbnail, localized owned and
 * required counts, and a shortage flag that compares the player's stock with the requirement.
 */
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// ユニット進化品情報クラス
    /// ViewクラスとDMのBO/VOの仲介役
    /// </summary>
    public class UnitEvolutionItemInfo
    {
        /// <summary>
        /// 名前
        /// </summary>
        public string Name { get; private set; }
        /// <summary>
        /// 所持数
        /// </summary>
        public string Amount { get; private set; }
        /// <summary>
        /// 必要数
        /// </summary>
        public string RequiredCount { get; private set; }
        /// <summary>
        /// 必要最低数以下
        /// </summary>
        public bool IsNotEnoughCount { get; private set; }
        /// <summary>
        /// 妖怪未進化素材のスライスパス
        /// </summary>
        public string AssetPath { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="requiredItem">価値オブジェクト</param>
        public UnitEvolutionItemInfo(ItemVO requiredItem)
        {
            Name = requiredItem.Name;
            // The owned count comes from ItemDM by id, while requiredItem.Amount is the amount the
            // evolution needs, not the stock.
            var owned = ItemDM.GetItem(requiredItem.Id).Amount;
            var required = requiredItem.Amount;
            Amount = string.Format(Localizer.Localize("UI_PARAM_ITEM_QUANTITY"), owned);
            RequiredCount = string.Format(Localizer.Localize("UI_TITLE_AWAKENING_REQUIRED_ITEM"), required);
            // Strictly less: owning 3 of 3 required is enough, while owning 2 sets the flag.
            IsNotEnoughCount = owned < required;
            AssetPath = requiredItem.ThumbnailAssetPath;
        }
    }
}
