/*
 * Main menu popup. Show creates it with a new MenuModel, sets the profile badge from that model
 * and opens it. Most buttons close the menu and load another screen through AddScreenWithLoading
 * with a preloader, prefab path and cache key; most reuse the current screen's key, while shop and
 * guild search pass their own. The item list and other buttons open popups on top without closing
 * it. The model also supplies option, notification, link and stamp data, and takes back what the
 * option and stamp popups change.
 */
using UnityEngine;
using Product.View.Model;
using Product.View.Screen;

namespace Product.View.Parts
{
	/// <summary>
	/// メニュー用パーツ
	/// </summary>
	public class MenuParts : BasePopupParts
	{
		[SerializeField]
		private GameObject profileBadge;

		[SerializeField]
		private Product.UI.Component.BasicButton shop, support, news, option, userProfile;

		[SerializeField]
		private Product.UI.Component.BasicButton itemList, moneySummary, stamp, other, deviceLink, guildSearch, goToTitle, close;

		private MenuModel viewModel;

		// The editor wired the shop, support, news, option and profile buttons to OnShopClick, OnSupportClick, OnNewsClick,
		// OnOptionClick and OnUserProfileClick; the item list, money history, stamp, other, device link, guild search and
		// back-to-title buttons to their On...Click handlers, and the close button to Close.
		void Awake()
		{
			shop.ClickHandler.AddListener(OnShopClick); support.ClickHandler.AddListener(OnSupportClick); news.ClickHandler.AddListener(OnNewsClick);
			option.ClickHandler.AddListener(OnOptionClick); userProfile.ClickHandler.AddListener(OnUserProfileClick);
			itemList.ClickHandler.AddListener(OnItemListClick); moneySummary.ClickHandler.AddListener(OnMoneySummaryClick); stamp.ClickHandler.AddListener(OnStampClick);
			other.ClickHandler.AddListener(OnOtherClick); deviceLink.ClickHandler.AddListener(OnDeviceLinkClick); guildSearch.ClickHandler.AddListener(OnGuildSearchClick);
			goToTitle.ClickHandler.AddListener(OnGoToTitleClick); close.ClickHandler.AddListener(Close);
		}

		public static void Show()
		{
			// The model is assigned before Initialize, because Initialize reads it to toggle the
			// badge.
			MenuParts parts = ScreenManager.AddParts<MenuParts>(ScreenRoot.Popup, "Parts/Menu/MenuParts", ScreenManager.CurrentScreen.CacheKey, 0);
			parts.viewModel = new MenuModel();
			parts.Initialize();
			parts.Open();
		}

		public void Initialize()
		{
			this.profileBadge.SetActive(this.viewModel.ExistProfileNewContents);
		}

		public void OnItemListClick()
		{
			// Opens above the menu and leaves the menu open.
			ItemListParts.Show();
		}

		public void OnOptionClick()
		{
			this.Close();
			// The option content gets the current MenuInfo and writes the edited one back to the
			// model through the callback.
			var contents = new StoryMenuOptionContent(viewModel.MenuInfo, (info) => { this.viewModel.MenuInfo = info; });
			PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.ShowCloseButton, contents);
		}

		public void OnUserProfileClick()
		{
			Close();
			ScreenManager.AddScreenWithLoading(
				ScreenRoot.Content,
				new MenuUserProfileScreen.Preloader(),
				"Screen/MenuUserProfileScreen",
				ScreenManager.CurrentScreen.CacheKey);
		}

		public void OnSupportClick()
		{
			Close();
			ScreenManager.AddScreenWithLoading(
				ScreenRoot.Content,
				new SupportScreen.Preloader(false),
				"Screen/SupportScreen",
				ScreenManager.CurrentScreen.CacheKey);
		}

		public void OnShopClick()
		{
			Close();
			ScreenManager.AddScreenWithLoading(
				ScreenRoot.Content,
				new ShopScreen.Loader(),
				"Screen/ShopScreen",
				ResourceCacheKey.Shop);
		}

		public void OnNewsClick()
		{
			Close();
			// The indicator stays up until the notification request calls back; only then is it
			// hidden and the list popup shown, with the menu already closed.
			ScreenManager.ShowLoadingIndicator(true);
			this.viewModel.GetNotificationList((infoList) =>
			{
				ScreenManager.HideLoadingIndicator();
				NotificationListParts.Show(infoList, null);
			});
		}

		public void OnLobiClick()
		{
		}

		public void OnGuildSearchClick()
		{
			Close();
			// The model is built first because the guild preloader takes it.
			var model = new GuildNotJoinModel(GuildNotJoinViewMode.OnlySearch, null);
			ScreenManager.AddScreenWithLoading(ScreenRoot.Content,
				new GuildNotJoinTopScreen.Preload(model),
				"Screen/Guild/GuildNotJoinTopScreen",
				ResourceCacheKey.Guild);
		}

		public void OnDeviceLinkClick()
		{
			Close();
			ScreenManager.AddScreenWithLoading(
				ScreenRoot.Content,
				new DeviceLinkScreen.Preloader(true),
				"Screen/DeviceLinkScreen",
				ScreenManager.CurrentScreen.CacheKey);
		}

		public void OnMoneySummaryClick()
		{
			Close();
			ScreenManager.AddScreenWithLoading(
				ScreenRoot.Content,
				new MenuMoneyHistoryScreen.Preloader(),
				"Screen/MenuMoneyHistoryScreen",
				ScreenManager.CurrentScreen.CacheKey);
		}

		public void OnOtherClick()
		{
			// Opens above the menu without closing it, passing the link info held by the model.
			MenuOtherParts.Show(this.viewModel.OtherInfo);
		}

		public void OnGoToTitleClick()
		{
			// Confirmation dialog: Cancel only dismisses it, while OK calls
			// SceneManager.RestartGame.
			PopupBaseParts.CreateSimple(ScreenRoot.Popup,
					"UI_TITLE_MENU",
					"UI_DES_BACK2TITLE",
					PopupContentButton.Negative,
					"UI_BUTTON_CANCEL",
					UI.Component.ButtonSoundType.Cancel,
					null,
					PopupContentButton.Positive,
					"UI_BUTTON_OK",
					UI.Component.ButtonSoundType.Ok,
					SceneManager.RestartGame,
					true,
					true
				);
		}

		public void OnStampClick()
		{
			// One stamp list is fetched here; taps toggle favorites on that list in place, and the
			// final callback hands the same list to SetFavorite.
			this.Close();
			var stamps = this.viewModel.GetStamps();
			StampListParts.Show(
				this.viewModel.GvgPoint,
				stamps,
				(stamp) =>
				{
					var targetStamp = stamps.FirstOrDefault(stamp.Equals);
					// Adding a favorite is refused once the favorites already number
					// FavoriteStampsLimit, but removing one always succeeds. With a limit of 5 and
					// 5 favorites, tapping a non-favorite shows the alert and changes nothing,
					// while tapping a favorite clears it and leaves 4.
					if (!targetStamp.IsFavorite && stamps.Count(s => s.IsFavorite) >= this.viewModel.FavoriteStampsLimit)
					{
						PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, this.viewModel.FavoriteStampsLimitError);
						return;
					}
					targetStamp.UpdateFavorite(!targetStamp.IsFavorite);
				},
				() =>
				{
					// Passes the locally toggled list back to the model.
					this.viewModel.SetFavorite(stamps);
				},
				StampListParts.Category.All,
				StampListParts.ViewAttributes.NeedFavoriteIcon);
		}
	}
}
