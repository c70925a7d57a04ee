/*
 * Converts one gained item into the texts and flags for a result-screen drop: its name, image,
 * count, additional-drop flag and slayer bonus.
 */
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// クエスト結果画面・ドロップしたアイテム一つ分
    /// </summary>
    public class QuestResultDropItemInfo
    {
        public QuestResultDropItemInfo(QuestGainedItemVO vo)
        {
            Name = vo.Name;
            AssetPath = vo.ThumbnailAssetPath;
            // The count text is always built, even when IsNeedAmount hides it.
            Amount = string.Format(Localizer.Localize("UI_PARAM_ITEM_QUANTITY"), vo.Amount);
            // A single item needs no count.
            IsNeedAmount = 1 < vo.Amount;
            IsAdditional = vo.IsAdditional;
            // Any bonus above zero turns on the effect. Zero or a negative bonus leaves
            // SlayerBonusText empty; for example, a bonus of 20 fills the localized slayer format
            // with 20.
            ExistSlayerEffect = 0 < vo.SlayerBonus;
            SlayerBonusText = ExistSlayerEffect ? string.Format(Localizer.Localize("UI_PARAM_SLAYER_BONUS_FORMAT"), vo.SlayerBonus) : string.Empty;
        }

        /// <summary>アイテム名</summary>
        public string Name { get; private set; }

        /// <summary>サムネイルのアセットパス</summary>
        public string AssetPath { get; private set; }

        /// <summary>入手数のテキスト</summary>
        public string Amount { get; private set; }

        /// <summary>入手数を表示するか</summary>
        public bool IsNeedAmount { get; private set; }

        /// <summary>追加ドロップか</summary>
        public bool IsAdditional { get; private set; }

        /// <summary>討伐効果（スレイヤーボーナス）があるか</summary>
        public bool ExistSlayerEffect { get; private set; }

        /// <summary>討伐効果のテキスト</summary>
        public string SlayerBonusText { get; private set; }
    }
}
