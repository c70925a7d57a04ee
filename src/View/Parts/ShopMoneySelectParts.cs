/*
 * Selectable cell for a money product. Initialize writes the product's amounts, price and
 * remaining buy count, and stores a closure that reports the product id. A pointer click on the
 * cell calls OnClick, which runs that closure. Initialize is virtual so that a subclass can fill
 * its own fields after the shared ones.
 */
using System;
using UnityEngine;
using Product.UI.Component;
using Product.View.Model;

namespace Product.View.Parts
{
	/// <summary>
	/// ショップ：魔力購入：商品選択時に表示するパーツ
	/// </summary>
	public class ShopMoneySelectParts : MonoBehaviour, UnityEngine.EventSystems.IPointerClickHandler
	{
		// A tap on the product cell selects it.
		public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData) { this.OnClick(); }

        [SerializeField] private BasicText amountText;
        [SerializeField] private BasicText freeMoneyText;
        [SerializeField] private BasicText priceText;
        [SerializeField] private BasicText remainBuyCountText;

        private Action onSelectProduct;
        private RectTransform cachedTransform;

        public RectTransform CachedRectTransform {
            get { return cachedTransform ?? (cachedTransform = transform as RectTransform); }
        }

        public virtual void Initialize(ShopMoneyProductInfo.ProductInfo info, Action<int> onSelectProduct)
        {
            // The closure captures info, so OnClick always reports the Id of the product given to
            // the latest Initialize.
            this.onSelectProduct = () => { onSelectProduct.SafeInvoke(info.Id); };

            amountText.text = info.TotalAmount;
            // The amount label's width is set to the preferred width of its new text, so it must
            // be read after the text is assigned; only x changes and the height is kept.
            float textWidth = amountText.preferredWidth;
            var size = amountText.rectTransform.sizeDelta;
            size.x = textWidth;
            amountText.rectTransform.sizeDelta = size;

            freeMoneyText.text = info.FreeAmount;
            priceText.text = info.Price;
            remainBuyCountText.text = info.RemainBuyCount;
        }

        public void OnClick()
        {
            onSelectProduct.SafeInvoke();
        }
    }
}
