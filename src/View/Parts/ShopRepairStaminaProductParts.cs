/*
 * One stamina recovery product row. Initialize sets the button state, writes the before and after
 * amounts and stamina values, hides the separator line on the first row, and stores a closure that
 * passes the product back. A tap on the button calls OnClickSelectProduct, which runs that
 * closure.
 */
using UnityEngine;
using System;
using Product.UI.Component;
using Product.View.Model;

namespace Product.View.Parts
{
    /// <summary>
    /// ショップ：スタミナ回復：商品
    /// </summary>
    public class ShopRepairStaminaProductParts : MonoBehaviour
    {
        [SerializeField] private BasicButton button;
        [SerializeField] private BasicText buttonText;
        [SerializeField] private BasicText beforeAmountText;
        [SerializeField] private BasicText afterAmountText;
        [SerializeField] private BasicText beforeStaminaText;
        [SerializeField] private BasicText afterStaminaText;
        [SerializeField] private GameObject topLine;

        private Action onSelectProduct;
        private RectTransform cachedTransform;
        
        // The editor wired the button to OnClickSelectProduct.
        void Awake() { button.ClickHandler.AddListener(OnClickSelectProduct); }

        public RectTransform CachedRectTransform {
            get { return cachedTransform ?? (cachedTransform = transform as RectTransform); }
        }

        public void Initialize(ShopRepairStaminaProductInfo.ProductInfo product, Action<ShopRepairStaminaProductInfo.ProductInfo> onSelectProduct, int index)
        {
            // The button is disabled only when ItemMId is above zero and NotEnough is true; a
            // product with ItemMId 0 stays enabled even when NotEnough is set, leaving the
            // decision to the selection handler.
            var disabled = product.ItemMId > 0 && product.NotEnough;
            button.IsEnabled = !disabled;
            button.IsGray = disabled;
            this.onSelectProduct = () => onSelectProduct.SafeInvoke(product);

            buttonText.text = product.UseMessage;
            // Amounts go through AmountAppearanceHasOverLimit, while stamina values use plain
            // ToString.
            beforeAmountText.text = product.Amount.AmountAppearanceHasOverLimit();
            afterAmountText.text = product.ConsumedAmount.AmountAppearanceHasOverLimit();
            beforeStaminaText.text = product.BeforeStamina.ToString();
            afterStaminaText.text = product.AfterStamina.ToString();

            // The separator above the row is shown on every row except index 0.
            topLine.SetActive(index > 0);

            // Only the two before labels are resized to their preferred text width, and only in x;
            // this must follow the text assignment because preferredWidth reflects the current
            // text.
            float textWidth = beforeAmountText.preferredWidth;
            var sizeA = beforeAmountText.rectTransform.sizeDelta;
            sizeA.x = textWidth;
            beforeAmountText.rectTransform.sizeDelta = sizeA;

            float textWidth2 = beforeStaminaText.preferredWidth;
            var sizeB = beforeStaminaText.rectTransform.sizeDelta;
            sizeB.x = textWidth2;
            beforeStaminaText.rectTransform.sizeDelta = sizeB;
        }

        public void OnClickSelectProduct()
        {
            onSelectProduct.SafeInvoke();
        }
    }
}
