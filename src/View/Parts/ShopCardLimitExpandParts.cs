/*
 * Shows the two card-limit expansion offers in the shop, one for student cards and one for yokai
 * cards. Initialize stores the model and a callback, then fills each offer's labels from the
 * model's product info. Student is selected by true and yokai by false throughout. A button press
 * runs the callback and asks the model for a dry run. That leads to a max-limit alert, a
 * not-enough-money popup, or a confirm popup. Confirming requests the expansion under a loading
 * indicator. Completion refreshes the header, shows a result popup and hides the indicator.
 */
namespace Product.View.Parts {
	using UnityEngine;
	using UnityEngine.UI;
	using Product.UI.Component;
	using Product.View.Model;
	using Product.DM;

	public class ShopCardLimitExpandParts : MonoBehaviour {
		/// <summary>
		/// The label set for one offer. It is a struct, so SetCardExpandInfo takes it by ref to
		/// reach the serialized field.
		/// </summary>
		[System.Serializable]
		public struct CardExpandComponent {
			public BasicText ButtonLabel;
			public BasicText BeforeMoney;
			public BasicText AfterMoney;
			public BasicText BeforeLimit;
			public BasicText AfterLimit;
		}

		[SerializeField] CardExpandComponent studentCardExpandInfo;
		[SerializeField] CardExpandComponent yokaiCardExpandInfo;
		[SerializeField] BasicButton studentCardExpandButton, yokaiCardExpandButton;

		void Awake() {
			// The editor wired each button to its OnClick handler.
			studentCardExpandButton.ClickHandler.AddListener(OnClickStudentCardLimitExpand); yokaiCardExpandButton.ClickHandler.AddListener(OnClickYokaiCardLimitExpand);
		}

		ShopModel model;
		System.Action onCardLimitExpand;

		public void Initialize(ShopModel model, System.Action onCardLimitExpand) {
			this.model = model;
			this.onCardLimitExpand = onCardLimitExpand;
			SetCardExpandInfo(model.GetCardLimitExpandProduct(true), ref studentCardExpandInfo);
			SetCardExpandInfo(model.GetCardLimitExpandProduct(false), ref yokaiCardExpandInfo);
		}

		public void OnClickStudentCardLimitExpand() {
			ExecuteCardLimitExpand(true);
		}

		public void OnClickYokaiCardLimitExpand() {
			ExecuteCardLimitExpand(false);
		}

		/// <summary>
		/// Both money amounts are formatted with AmountAppearanceHasOverLimit(8). The after-limit
		/// label adds the localized max-expansion text when the limit is already at its maximum, so
		/// a limit of 300 at max shows 300 followed by that text.
		/// </summary>
		private void SetCardExpandInfo(ShopCardLimitExpandProductInfo product, ref CardExpandComponent component) {
			component.ButtonLabel.text = product.UseMessage;
			component.BeforeMoney.text = product.Amount.AmountAppearanceHasOverLimit(8);
			component.AfterMoney.text = $"{product.ConsumedAmount.AmountAppearanceHasOverLimit(8)}";
			component.BeforeLimit.text = product.BeforeCardLimit.ToString();
			component.AfterLimit.text = $"{product.AfterCardLimit}{(product.IsAlreadyMaxCardLimit ? Localizer.Localize("UI_DES_EXPANSION_MAX") : string.Empty)}";

			//helpを表示させた時に座標がずれないように固定サイズで表示させる
			var fixedBeforeMoneySize = component.BeforeMoney.preferredWidth;
			var sizeDeltaOfBeforeMoney = component.BeforeMoney.rectTransform.sizeDelta;
			sizeDeltaOfBeforeMoney.x = fixedBeforeMoneySize;
			component.BeforeMoney.rectTransform.sizeDelta = sizeDeltaOfBeforeMoney;

			var fixedBeforeLimitSize = component.BeforeLimit.preferredWidth;
			var sizeDeltaOfBeforeLimit = component.BeforeLimit.rectTransform.sizeDelta;
			sizeDeltaOfBeforeLimit.x = fixedBeforeLimitSize;
			component.BeforeLimit.rectTransform.sizeDelta = sizeDeltaOfBeforeLimit;
		}


		private void ExecuteCardLimitExpand(bool isStudent) {
			// The callback runs before the dry run, whatever the outcome.
			this.onCardLimitExpand.SafeInvoke();
			var result = model.CardLimitExpandDryrun(isStudent);
			// A dry run that is already at the maximum limit ends with an alert, before the money
			// check.
			if (result.IsAlreadyMaxCardLimit) {
				PopupBaseParts.CreateSimpleAlert(
					ScreenRoot.Popup,
					"UI_DES_EXPANSION_LIMIT_OVER_ERROR");
				return;
			}

			if (result.NotEnough) {
				// When there is not enough money, the buyer is sent through the money shortage
				// popup toward the age confirmation and then the money shop.
				ShopAgeConfirmParts.Show("UI_TITLE_SHOP_EXPANSION", model);
				return;
			}
			// Product info is read again for the confirm popup, so it reflects the model at press
			// time.
			var info = model.GetCardLimitExpandProduct(isStudent);

			var content = new ShopSimpleConfirmContent(info,
				onClickOk: () => {
					// The indicator is shown before the request and is hidden only in
					// OnCompleteCardLimitExpand.
					ScreenManager.ShowLoadingIndicator(affectCamera: true);
					model.CardLimitExpand(isStudent, resultInfo => OnCompleteCardLimitExpand(resultInfo, isStudent));
				});
			PopupBaseParts.Create(
				ScreenRoot.Popup,
				CommonPopupAttr.None,
				content);
		}

		private void OnCompleteCardLimitExpand(ShopCardLimitExpandResultInfo info, bool isStudent) {
			// The header is refreshed before the result popup, so it already reflects the
			// expansion.
			ScreenManager.UpdateHeader();
			PopupBaseParts.Create(
				ScreenRoot.Popup,
				CommonPopupAttr.ShowCloseButton,
				new ShopSimpleResultContent(info, isStudent)
			);
			ScreenManager.HideLoadingIndicator();
		}
	}
}
