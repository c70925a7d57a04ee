using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// メニュー「その他」の情報クラス
    /// 規約・法令表記などの各ページのURL
    /// </summary>
    public class MenuOtherInfo
    {
        /// <summary>
        /// 特定商取引法に基づく表記
        /// </summary>
        public string TradeUrl { get { return TermsDM.Get(TermsType.Trade).Url; } }

        /// <summary>
        /// 資金決済法に基づく表記
        /// </summary>
        public string PaymentUrl { get { return TermsDM.Get(TermsType.Payment).Url; } }

        /// <summary>
        /// ランダムアイテム提供割合に関する表示
        /// </summary>
        public string RandomItemUrl { get { return TermsDM.Get(TermsType.RandomItem).Url; } }

        /// <summary>
        /// プライバシーポリシー
        /// </summary>
        public string PrivacyPolicyUrl { get { return TermsDM.Get(TermsType.Privacy).Url; } }

        /// <summary>
        /// 利用規約
        /// </summary>
        public string TermOfUseUrl { get { return TermsDM.Get(TermsType.TermsOfUse).Url; } }

        /// <summary>
        /// ライセンス
        /// </summary>
        public string LicenseUrl { get { return TermsDM.Get(TermsType.License).Url; } }
    }
}
