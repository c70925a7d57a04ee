/*
 * Shows one purchasable shop item. Initialize uses whether the product carries card status to
 * choose between a plain sprite thumbnail and a card thumbnail. It then fills the text fields,
 * greys out and disables the buy button when the purchase limit is reached, and stores a closure
 * that reports the product id. A tap on the buy button reaches OnClickBuy, which runs that
 * closure. A long tap on the card thumbnail opens a popup with the card's status and skills. Both
 * handlers act on state that only Initialize sets.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Product.UI.Component;
using Product.View.Model;

namespace Product.View.Parts
{
    /// <summary>
    /// ショップアイテム購入パーツ
    /// </summary>
    public class ShopItemProductParts : MonoBehaviour
    {
        /// <summary>スプライト</summary>
        [SerializeField] private Image thumbnail;
        /// <summary>経験値用、カードパーツ</summary>
        [SerializeField] private CardThumbnailParts thumbParts;
        /// <summary>商品名</summary>
        [SerializeField] private BasicText productName;
        /// <summary>消費数</summary>
        [SerializeField] private BasicText consumeAmount;
        /// <summary>説明文</summary>
        [SerializeField] private BasicText description;
        /// <summary>残り購入回数</summary>
        [SerializeField] private BasicText remainBuyCount;
        /// <summary>購入ボタン</summary>
        [SerializeField] private BasicButton buyButton;
        /// <summary>ボタンテキスト</summary>
        [SerializeField] private BasicText buttonLabel;
        /// <summary>カードサムネイルのボタン</summary>
        [SerializeField] private BasicButton cardThumbButton;

        /// <summary>購入ボタン</summary>
        private Action onClickBuy;
        /// <summary>Transform</summary>
        private RectTransform cachedTransform;
        /// <summary>カードステータス</summary>
        private CardStatusInfo statusInfo;

        // The editor wired the buy button to OnClickBuy and a long tap on the card thumbnail to OnCardThumbLongTap.
        void Awake() { buyButton.ClickHandler.AddListener(OnClickBuy); cardThumbButton.LongTapHandler.AddListener(OnCardThumbLongTap); }

        /// <summary>Transform</summary>
        public RectTransform CachedRectTransform {
            // Resolves the RectTransform on first access and reuses it afterwards; if the cast
            // yields null, the next access tries the cast again.
            get { return cachedTransform ?? (cachedTransform = transform as RectTransform); }
        }

        /// <summary>長押しされたとき</summary>
        public void OnCardThumbLongTap()
        {
            // statusInfo is set only by Initialize and is null for non-card products, so a long
            // tap does nothing on a non-card item or before initialization.
            if (statusInfo == null)
                return;

            // ポップアップ表示
            PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.ShowCloseButton,
                new CardStatusContent(statusInfo),
                new CardSkillListContent(statusInfo.Skills));
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="info">商品情報</param>
        /// <param name="onClickBuy">購入ボタン押下時等</param>
        public void Initialize(ShopItemProductInfo.ProductInfo info, Action<int> onClickBuy)
        {
            // A product counts as a card exactly when its Status is non-null, and this one flag
            // decides which of the two thumbnails is active.
            bool isCardType = info.Status != null;
            statusInfo = info.Status;

            // サムネイル
            thumbnail.gameObject.SetActive(!isCardType);
            // Reading activeSelf right after SetActive means the sprite is requested only for
            // non-card products.
            if (thumbnail.gameObject.activeSelf)
            {
                // The sprite is loaded asynchronously under the current screen's cache key and
                // assigned when the callback fires.
                ResourceManager.GetAsync<Sprite>(info.ThumbnailAssetPath, ScreenManager.CurrentScreen.CacheKey, sprite =>
                {
                    thumbnail.sprite = sprite;
                });
            }
            // カードの場合
            thumbParts.gameObject.SetActive(isCardType);
            if (thumbParts.gameObject.activeSelf)
            {
                // Card products are drawn by the card thumbnail parts from the status fields; the
                // last argument is the negation of IsYokai.
                thumbParts.Setup(
                    info.Status.ThumbnailAssetPath,
                    info.Status.Lv,
                    info.Status.Rarity,
                    info.Status.IsEvolution,
                    !info.Status.IsYokai);
            }

            // 各種テキスト
            productName.text = info.Name;
            consumeAmount.text = info.ConsumeAmount;
            description.text = info.Description;
            remainBuyCount.text = info.RemainBuyCount;
            // ボタン
            buyButton.IsGray = info.IsBuyLimit;
            buyButton.IsEnabled = !info.IsBuyLimit;

            // The closure captures info, so a later tap reports this product's Id; calling
            // Initialize again replaces the closure.
            this.onClickBuy = () => { onClickBuy.SafeInvoke(info.Id); };
        }

        /// <summary>購入ボタン押下時</summary>
        public void OnClickBuy()
        {
            // Runs the closure stored by Initialize, which passes the product id to the caller's
            // handler.
            onClickBuy.SafeInvoke();
        }
    }
}
