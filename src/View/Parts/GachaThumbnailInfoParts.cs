/*
 * Fills one card thumbnail row used in two lists. The history overload shows the card name, the
 * source gacha and the date and disables tapping; the emission overload shows the card's winning
 * ratio against the total and makes a long tap open a popup with the card's status and skills.
 * Both finish in InitializeBase, which reads the shared GachaThumbnailInfo fields to set the name
 * and the thumbnail parts.
 */
using System;
using Product.UI;
using Product.View.Model;
using UnityEngine;

namespace Product.View.Parts
{
    /// <summary>
    /// ガチャサムネイルパーツクラス
    /// </summary>
    public class GachaThumbnailInfoParts : MonoBehaviour
    {
        /// <summary>
        /// 出現情報
        /// </summary>
        [Serializable]
        private class EmissionInfoObject
        {
            public Product.UI.Component.BasicText RateText;
        }

        /// <summary>
        /// 履歴オブジェクト
        /// </summary>
        [Serializable]
        private class HistoryInfoObject
        {
            public Product.UI.Component.BasicText GachaNameText;
            public Product.UI.Component.BasicText DateText;
        }

        /// <summary>
        /// カードパーツ
        /// </summary>
        [SerializeField]
        private CardThumbnailParts parts;

        /// <summary>
        /// サムネイルボタン
        /// </summary>
        [SerializeField]
        private Product.UI.Component.BasicButton thumbButton;

        /// <summary>
        /// カード名テキスト
        /// </summary>
        [SerializeField]
        private Product.UI.Component.BasicText cardNameText;

        /// <summary>
        /// 出現情報
        /// </summary>
        [SerializeField]
        private EmissionInfoObject emissionObj;

        /// <summary>
        /// 履歴
        /// </summary>
        [SerializeField]
        private HistoryInfoObject historyObj;

        /// <summary>
        /// キャッシュされたRectTransform
        /// </summary>
        private RectTransform cachedRectTransform;

        /// <summary>
        /// キャッシュされたRectTransform
        /// </summary>
        public RectTransform CachedRectTransform
        {
            get
            {
                return this.cachedRectTransform ?? (this.cachedRectTransform = this.GetComponent<RectTransform>());
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="info">ガチャ履歴情報</param>
        public void Initialize(GachaHistoryInfo info)
        {
            // thumbButton is optional; both overloads skip the button setup when it is not
            // assigned.
            if (this.thumbButton != null)
            {
                // ガチャ履歴ではタップ不可
                this.thumbButton.IsEnabled = false;
                // Listeners are cleared so a row earlier set up from an emission entry no longer
                // opens a popup.
                this.thumbButton.LongTapHandler.RemoveAllListeners();
            }

            this.cardNameText.text = info.Name;
            this.historyObj.GachaNameText.text = info.RouteGacha;
            this.historyObj.DateText.text = info.Date;

            this.InitializeBase(info);
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="totalWinningRatio">総当選比</param>
        /// <param name="info">出現情報</param>
        public void Initialize(int totalWinningRatio, GachaEmissionInfo info)
        {
            if (this.thumbButton != null)
            {
                // カード出現情報ではタップ可能
                this.thumbButton.IsEnabled = true;
                // Clearing first keeps a reused row from stacking popups from earlier entries.
                this.thumbButton.LongTapHandler.RemoveAllListeners();
                this.thumbButton.LongTapHandler.AddListener(() =>
                {
                    // The lambda captures this call's info, so the popup shows the status and
                    // skill list of the entry last passed in.
                    PopupBaseParts.Create(
                        ScreenRoot.Popup,
                        CommonPopupAttr.ShowCloseButton,
                        new CardStatusContent(info.Status),
                        new CardSkillListContent(info.Status.Skills));
                });
            }

            // The entry builds its ratio text from the totalWinningRatio the caller passes.
            this.emissionObj.RateText.text = info.GetWinningRatioText(totalWinningRatio);

            this.InitializeBase(info);
        }

        private void InitializeBase(GachaThumbnailInfo info)
        {
            // Set here for both overloads, after the history overload has already set it from the
            // same info.
            this.cardNameText.text = info.Name;
            // カードサムネイルパーツ初期化
            this.parts.Setup(
                info.AssetPath,
                0,
                info.Rare,
                info.IsEvolution,
                info.IsStudent);
        }
    }
}
