using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// ガチャ画面のガチャ1件の表示情報
    /// </summary>
    /// <remarks>
    /// One draw of the carousel. The held amount is read from the user's data when the info is
    /// made, so a new info is made each time the carousel is built. A ten-fold draw costs ten
    /// times the single cost.
    /// </remarks>
    public class GachaInfo
    {
        /// <summary>10連の回数</summary>
        private const int TenTimes = 10;

        public GachaInfo(GachaVO vo)
        {
            Id = vo.Id;
            Name = vo.Name;
            Description = vo.Description;
            AssetPath = vo.AssetPath;
            ResourceType = vo.ResourceType;
            ResourceAmount = vo.ResourceAmount;
            AdditionalCount = vo.AdditionalCount;
            HasAmount = vo.HasAmount;
        }

        /// <summary>ガチャマスタID</summary>
        public int Id { get; private set; }

        /// <summary>ガチャ名</summary>
        public string Name { get; private set; }

        /// <summary>ガチャの説明</summary>
        public string Description { get; private set; }

        /// <summary>バナー画像のアセットパス</summary>
        public string AssetPath { get; private set; }

        /// <summary>消費リソース種別</summary>
        public ResourceType ResourceType { get; private set; }

        /// <summary>1回分の消費量</summary>
        public int ResourceAmount { get; private set; }

        /// <summary>10連のおまけ回数</summary>
        public int AdditionalCount { get; private set; }

        /// <summary>所持量</summary>
        public int HasAmount { get; private set; }

        /// <summary>1回引けるだけ持っているか</summary>
        public bool EnoughResource { get { return ResourceAmount <= HasAmount; } }

        /// <summary>10連を引けるだけ持っているか</summary>
        public bool EnoughResource10 { get { return ResourceAmount * TenTimes <= HasAmount; } }

        /// <summary>
        /// 排出率ボタンを出すか（ガチャポイントのガチャには出さない）
        /// </summary>
        public bool IsNeedShowEmissionRate { get { return ResourceType != ResourceType.GachaPoint; } }

        /// <summary>所持量の表示</summary>
        public string HasAmountText { get { return FormatAmount(HasAmount); } }

        /// <summary>1回ボタンの回数表示</summary>
        public string Count1Text { get { return FormatCount(1); } }

        /// <summary>10連ボタンの回数表示</summary>
        public string Count10Text { get { return FormatCount(TenTimes); } }

        /// <summary>1回ボタンの消費量表示</summary>
        public string ResourceAmount1Text { get { return FormatAmount(ResourceAmount); } }

        /// <summary>10連ボタンの消費量表示</summary>
        public string ResourceAmount10Text { get { return FormatAmount(ResourceAmount * TenTimes); } }

        /// <summary>
        /// 10連のおまけ回数の表示（おまけが無ければ空）
        /// </summary>
        public string AdditionalCountText
        {
            get
            {
                return AdditionalCount <= 0 ? string.Empty : string.Format(Localizer.Localize("UI_PARAM_GACHA_ADDITIONAL_COUNT_FORMAT"), AdditionalCount);
            }
        }

        /// <summary>
        /// 実行確認の文言
        /// </summary>
        /// <param name="oneTime">true: 1回, false: 10連</param>
        public string GetConfirmMessage(bool oneTime)
        {
            var amount = oneTime ? ResourceAmount : ResourceAmount * TenTimes;
            // e.g. "Use Money 300 to draw 10 times?" for a ten-fold money draw.
            return string.Format(
                Localizer.Localize("UI_DES_GACHA_EXECUTE_CONFIRM_FORMAT"),
                Localizer.Localize(ResourceType.ToNameDicKey()),
                FormatAmount(amount),
                FormatCount(oneTime ? 1 : TenTimes));
        }

        private string FormatAmount(int amount)
        {
            return string.Format(Localizer.Localize(ResourceType.ToAmountFormatDicKey()), amount);
        }

        private static string FormatCount(int count)
        {
            return string.Format(Localizer.Localize("UI_PARAM_GACHA_COUNT_FORMAT"), count);
        }
    }
}
