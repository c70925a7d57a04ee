using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// 排出率画面のカード1件
    /// </summary>
    public class GachaEmissionInfo : GachaThumbnailInfo
    {
        /// <summary>
        /// このカードが属するレア度の排出率（%）
        /// </summary>
        private float rareRate;

        /// <param name="vo">排出カード</param>
        /// <param name="rareRate">属するレア度の排出率（%）</param>
        public GachaEmissionInfo(GachaEmissionVO vo, float rareRate)
            : base(vo)
        {
            this.rareRate = rareRate;
            Weight = vo.Weight;
            IsNew = vo.IsNew;
            // Only cards have a status; long tap on a plain item has nothing to show.
            if (vo.Student != null)
            {
                Status = new CardStatusInfo(vo.Student);
            }
            else if (vo.Yokai != null)
            {
                Status = new CardStatusInfo(vo.Yokai);
            }
        }

        /// <summary>排出の重み</summary>
        public int Weight { get; private set; }

        /// <summary>新着か</summary>
        public bool IsNew { get; private set; }

        /// <summary>カードのステータス（アイテムは null）</summary>
        public CardStatusInfo Status { get; private set; }

        /// <summary>
        /// このカードの排出率の表示
        /// </summary>
        /// <param name="totalWinningRatio">同じレア度のカードの重みの合計</param>
        /// <remarks>
        /// The card's share of its rarity's rate: e.g. a rarity at 3% whose cards weigh 1 and 2
        /// gives 1% and 2%.
        /// </remarks>
        public string GetWinningRatioText(int totalWinningRatio)
        {
            var rate = totalWinningRatio <= 0 ? 0f : rareRate * Weight / totalWinningRatio;
            return string.Format(Localizer.Localize("UI_PARAM_GACHA_RATE_FORMAT"), rate);
        }
    }
}
