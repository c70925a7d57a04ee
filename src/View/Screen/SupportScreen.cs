/*
 * Shows the support menu. Its preloader loads one background and records whether a back button is
 * shown, and each button opens a help, tutorial, notification, FAQ or inquiry view built from a
 * SupportModel created in OnPreactive.
 */
using UnityEngine;
using Product.UI;
using Product.UI.Component;
using Product.View.Parts;
using Product.View.Model;

namespace Product.View.Screen
{
	public class SupportScreen : BaseScreen
	{
		/// <summary>
		/// total is fixed at 1, so Done turns true once the background's callback has run.
		/// </summary>
		public class Preloader : IPreload
		{
			public bool IsShowBackButton { get; private set; }

			public Preloader(bool isShowBackButton)
			{
				IsShowBackButton = isShowBackButton;
			}

			#region IPreload
			private int count = 0, total;

			public bool Done{ get{ return count == total;} }

			public void Load()
			{
				count = 0;
				total = 1;
				ResourceManager.LoadAsync ("bg001|album_bg", ScreenManager.CurrentScreen.CacheKey, path => {
					count++;
				} );
			}
			#endregion
		}

		/* シーンエレメント */
		[SerializeField]
		private GameObject backButtonObj;

		[SerializeField]
		private BasicButton easyTutorial, help, notification, faq, inquiry, back;

		// The editor wired the easy tutorial, help, notification, FAQ, inquiry and back buttons to their OnClick handlers.
		void Awake()
		{
			easyTutorial.ClickHandler.AddListener(OnClickEasyTutorial); help.ClickHandler.AddListener(OnClickHelp); notification.ClickHandler.AddListener(OnClickNotification);
			faq.ClickHandler.AddListener(OnClickFAQ); inquiry.ClickHandler.AddListener(OnClickInquiry); back.ClickHandler.AddListener(OnClickBack);
		}


		/* モデル */
		private SupportModel viewModel;
		private bool enableNotificationTransition;

		public override void OnPreactive()
		{	
			ScreenManager.AddBackground ("bg001|album_bg", CacheKey);

			//呼出し副模組のみ終了ボタンがあるので、その判断
			var isShowBackButton = (Preload as Preloader).IsShowBackButton;
			backButtonObj.SetActive(isShowBackButton);

			// Notification transitions are allowed only when the back button is hidden; the flag
			// is passed on to GetNotificationList.
			this.enableNotificationTransition = !isShowBackButton;


			// Created on every preactivation; all click handlers read this instance.
			viewModel = new SupportModel();
		}


		//ヘルプボタンが押された時に呼ばれる
		public void OnClickHelp() {
			HelpListParts.Show (viewModel.GetHelpList());
		}

		//「やさしいチュートリアル」ボタンが押された時に呼ばれる
		public void OnClickEasyTutorial() {
			SupportEasyTutorialParts.Show (viewModel.GetEasyTutorialList ());
		}

		//「お知らせ」ボタンが押された時に呼ばれる
		public void OnClickNotification()
		{
			// The indicator stays up until the notification list arrives in the callback, which
			// hides it and shows the list.
			ScreenManager.ShowLoadingIndicator (true);

			viewModel.GetNotificationList (infoList => {
				ScreenManager.HideLoadingIndicator();
				NotificationListParts.Show (infoList);
			}, this.enableNotificationTransition);
		}

		//「よくある質問」ボタンが押された時に呼ばれる
		public void OnClickFAQ()
		{
			HelpListParts.Show (viewModel.GetFaqList (), true);
		}

		//問い合わせて
		public void OnClickInquiry()
		{
			PopupBaseParts.Create (
				ScreenRoot.Popup,
				CommonPopupAttr.ShowCloseButton,
				new InquiryContent(viewModel.InquryInfo)
			);
		}

		//「戻る」ボタンが押された時に呼ばれる
		public void OnClickBack()
		{
			//画面を戻る
			ScreenManager.BackScreen();
		}
	}
}
