/*
 * Turns one collector VO into a card status, its thumbnail path and a formatted increase-rate
 * text.
 */
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// アイテム収集イベント・収集士（編成すると収集アイテムが増えるカード）一枚分
    /// </summary>
    public class ItemCollectEventSlayerInfo
    {
        public ItemCollectEventSlayerInfo(ItemCollectEventSlayerVO vo)
        {
            // A student card takes precedence. When StudentCardVO is null, the yokai card VO is
            // passed on as it is.
            Status = vo.StudentCardVO != null ? new CardStatusInfo(vo.StudentCardVO) : new CardStatusInfo(vo.YokaiCardVO);
            // The thumbnail is read from the status just built, so both card kinds share one
            // source.
            AssetPath = Status.ThumbnailAssetPath;
            // The rate value goes into the localized rate format unchanged.
            RateText = string.Format(Localizer.Localize("UI_PARAM_SLAYER_RATE_FORMAT"), vo.Rate);
        }

        /// <summary>カードのステータス</summary>
        public CardStatusInfo Status { get; private set; }

        /// <summary>サムネイルのアセットパス</summary>
        public string AssetPath { get; private set; }

        /// <summary>収集アイテムの増加率のテキスト</summary>
        public string RateText { get; private set; }
    }
}
