/*
 * Builds one rarity block of the rate screen from a GachaRateVO: the rarity, its rate and
 * formatted rate text, one entry per card, and the sum of the card weights. All values are read
 * once, at construction.
 */
using System.Linq;
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// 排出率画面のレア度1件（見出し行と、その下に並ぶカード）
    /// </summary>
    public class GachaRateInfo : GachaRateInfoCell
    {
        /// <param name="showNo">表示番号（1から）</param>
        /// <param name="vo">レア度ごとの排出率</param>
        public GachaRateInfo(int showNo, GachaRateVO vo)
        {
            ShowNo = showNo;
            Rare = vo.Rare;
            Rate = vo.Rate;
            // The localized text is used as a format string with the rate as {0}, so the
            // dictionary row must contain that placeholder.
            RateText = string.Format(Localizer.Localize("UI_PARAM_GACHA_RATE_FORMAT"), vo.Rate);
            // Each card entry gets the whole rarity's rate. With no cards the array is empty and
            // the weight sum is 0.
            Cards = vo.Cards.Select(c => new GachaEmissionInfo(c, vo.Rate)).ToArray();
            // Each card's rate is its weight's share of this sum.
            TotalWinningRatio = vo.Cards.Sum(c => c.Weight);
        }

        /// <summary>表示番号</summary>
        public int ShowNo { get; private set; }

        /// <summary>レア度</summary>
        public int Rare { get; private set; }

        /// <summary>排出率（%）</summary>
        public float Rate { get; private set; }

        /// <summary>排出率の表示</summary>
        public string RateText { get; private set; }

        /// <summary>このレア度で排出されるカード</summary>
        public GachaEmissionInfo[] Cards { get; private set; }

        /// <summary>このレア度のカードの重みの合計</summary>
        public int TotalWinningRatio { get; private set; }
    }
}
