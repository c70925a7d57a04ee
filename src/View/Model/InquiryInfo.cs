using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// お問い合わせ情報クラス
    /// 注意書きと、問い合わせ種別ごとのメーラーURL
    /// </summary>
    public class InquiryInfo
    {
        /// <summary>
        /// 問い合わせ前の注意書き
        /// </summary>
        public string AttentionText { get { return Localizer.Localize("UI_DES_CONTACT_ATTENTION"); } }

        /// <summary>
        /// 不具合報告
        /// </summary>
        public string BugReportUrl { get { return SupportDM.GetMailerUrl(SupportDM.MailType.Bug); } }

        /// <summary>
        /// ご意見・ご要望
        /// </summary>
        public string DemandReportUrl { get { return SupportDM.GetMailerUrl(SupportDM.MailType.Demand); } }

        /// <summary>
        /// 課金に関する問い合わせ
        /// </summary>
        public string ChargeReportUrl { get { return SupportDM.GetMailerUrl(SupportDM.MailType.Charge); } }

        /// <summary>
        /// データ復旧の依頼
        /// </summary>
        public string DataRecoveryReportUrl { get { return SupportDM.GetMailerUrl(SupportDM.MailType.DataRecovery); } }

        /// <summary>
        /// その他の問い合わせ
        /// </summary>
        public string OtherReportUrl { get { return SupportDM.GetMailerUrl(SupportDM.MailType.Other); } }
    }
}
