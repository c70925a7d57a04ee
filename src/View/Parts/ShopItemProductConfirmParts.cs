/*
 * Fills a purchase confirmation panel. It sets the consume and buying messages, the resource name,
 * the current amount and the amount left after buying. The current-amount label is given a fixed
 * width to match its text.
 */
namespace Product.View.Parts {
	using UnityEngine;
	using UnityEngine.UI;
	using Product.DM;
	using Product.UI.Component;
	using Product.View.Model;

	public class ShopItemProductConfirmParts : MonoBehaviour {
		[SerializeField] private BasicText consumeConfirmText;
		[SerializeField] private BasicText buyingConfirmText;
		[SerializeField] private BasicText resourceText;
		[SerializeField] private BasicText beforeAmountText;
		[SerializeField] private BasicText afterAmountText;

		/// <summary>
		/// amount is the current amount, shown as the before value. The after value comes from
		/// productInfo.
		/// </summary>
		public void Initialize(int amount, ShopItemProductInfo.ProductInfo productInfo) {
			this.consumeConfirmText.text = productInfo.ConsumeConfirmMessage;

			this.buyingConfirmText.text = productInfo.BuyingConfirmMessage;
			this.resourceText.DicKey = productInfo.ResourceName;
			// The before amount is formatted here with AmountAppearanceHasOverLimit(8), while
			// ConsumedAmount arrives as ready text.
			this.beforeAmountText.text = amount.AmountAppearanceHasOverLimit(8);
			this.afterAmountText.text = productInfo.ConsumedAmount;

			//helpを表示させた時に座標がずれないように固定サイズで表示させる
			var fixedBeforeAmountSize = this.beforeAmountText.preferredWidth;
			var sizeDeltaOfBeforeAmount = this.beforeAmountText.rectTransform.sizeDelta;
			sizeDeltaOfBeforeAmount.x = fixedBeforeAmountSize;
			this.beforeAmountText.rectTransform.sizeDelta = sizeDeltaOfBeforeAmount;
		}
	}
}
