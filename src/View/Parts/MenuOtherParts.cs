/*
 * Popup of external links: each button opens a URL from the MenuOtherInfo given to Show, and the
 * close button closes the popup.
 */
using UnityEngine;

namespace Product.View.Parts
{
	/// <summary>
	/// その他パーツ
	/// </summary>
	public class MenuOtherParts : BasePopupParts
	{
		private Model.MenuOtherInfo info;

		[SerializeField]
		private Product.UI.Component.BasicButton trade, payment, randomItem, privacy, termsOfUse, license, close;

		// The editor wired each link button to its OnClick handler and the close button to Close.
		void Awake()
		{
			trade.ClickHandler.AddListener(OnClickTrade); payment.ClickHandler.AddListener(OnClickPayment); randomItem.ClickHandler.AddListener(OnClickRandomItem);
			privacy.ClickHandler.AddListener(OnClickPrivacy); termsOfUse.ClickHandler.AddListener(OnClickTermsOfUse); license.ClickHandler.AddListener(OnClickLicense);
			close.ClickHandler.AddListener(Close);
		}

		/// <summary>
		/// Creates the popup under the popup root with the current screen's cache key, stores the
		/// info before opening, and dims the backdrop to half alpha.
		/// </summary>
		public static void Show(Model.MenuOtherInfo info)
		{
			var parts = ScreenManager.AddParts<MenuOtherParts>(ScreenRoot.Popup, "Parts/Menu/MenuOtherParts", ScreenManager.CurrentScreen.CacheKey);
			parts.info = info;
			parts.backgroundAlpha = 0.5f;
			parts.Open();
		}

		/// <summary>
		/// Each handler reads its URL from info when clicked, so it depends on Show having assigned
		/// info first.
		/// </summary>
		public void OnClickTrade()
		{
			Application.OpenURL(this.info.TradeUrl);
		}

		public void OnClickPayment()
		{
			Application.OpenURL(this.info.PaymentUrl);
		}

		public void OnClickRandomItem()
		{
			Application.OpenURL(this.info.RandomItemUrl);
		}

		public void OnClickPrivacy()
		{
			Application.OpenURL(this.info.PrivacyPolicyUrl);
		}

		public void OnClickTermsOfUse()
		{
			Application.OpenURL(this.info.TermOfUseUrl);
		}

		public void OnClickLicense()
		{
			Application.OpenURL(this.info.LicenseUrl);
		}
	}
}
