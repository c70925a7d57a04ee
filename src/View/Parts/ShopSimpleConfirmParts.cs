/*
 * Fills a simple purchase confirmation with the currency amount and the product count, each before
 * and after the purchase. Every number goes through AmountAppearanceHasOverLimit. The two before
 * labels are then resized to fit their text.
 */
using UnityEngine;
using Product.UI.Component;
using Product.View.Model;

namespace Product.View.Parts
{
	/// <summary>
	/// ショップ：シンプルの購入確認画面
	/// </summary>
	public class ShopSimpleConfirmParts : MonoBehaviour
	{
        [SerializeField] private BasicText confirmText;
        [SerializeField] private BasicText beforeAmountText;
        [SerializeField] private BasicText afterAmountText;
        [SerializeField] private BasicText productNameText;
        [SerializeField] private BasicText productBeforeCountText;
        [SerializeField] private BasicText productAfterCountText;

        public void Initialize(string confirmText, 
            int beforeAmount, int afterAmount,
            string productName, int productBeforeCount, int productAfterCount)
        {
            this.confirmText.text = confirmText;

            beforeAmountText.text = beforeAmount.AmountAppearanceHasOverLimit();
            afterAmountText.text = afterAmount.AmountAppearanceHasOverLimit();
            productNameText.text = productName;
            productBeforeCountText.text = productBeforeCount.AmountAppearanceHasOverLimit();
            productAfterCountText.text = productAfterCount.AmountAppearanceHasOverLimit();

            // Width is set to the preferred width of the text just assigned, and the height is
            // kept; the after labels keep their layout size.
            float textWidth = beforeAmountText.preferredWidth;
            var sizeA = beforeAmountText.rectTransform.sizeDelta;
            sizeA.x = textWidth;
            beforeAmountText.rectTransform.sizeDelta = sizeA;

            float textWidth2 = productBeforeCountText.preferredWidth;
            var sizeB = productBeforeCountText.rectTransform.sizeDelta;
            sizeB.x = textWidth2;
            productBeforeCountText.rectTransform.sizeDelta = sizeB;
        }
    }
}
