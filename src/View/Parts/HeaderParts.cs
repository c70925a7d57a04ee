/*
 * Keeps the header status bar current. UpdateView creates or reuses a HeaderInfo and writes level,
 * experience bar, stamina, next stamina recovery time, coin, money and clock. It also shows a
 * blinking menu badge when new contents exist. Between full updates, IntervalUpdate refreshes
 * stamina, recovery time and clock. The menu and shop buttons open their popups.
 * CreateFadeAnimation fades the header and switches tap blocking in the same way as the footer.
 */
using UnityEngine;
using Product.View.Model;
using Product.UI.Component;
using UnityEngine.UI;
using Product.UI;

namespace Product.View.Parts
{
	/// <summary>
	/// ヘッダーパーツ
	/// </summary>
	[AddComponentMenu("")]
	public class HeaderParts : IntervalUpdateBaheviour
	{
        
		[SerializeField]
		private BasicText levelText;

		[SerializeField]
		private BasicSlider levelBar;

		[SerializeField]
		private BasicText staminaText;

		[SerializeField]
		private BasicText coinText;

		[SerializeField]
		private BasicText moneyText;

		[SerializeField]
		private BasicText timeText;

		[SerializeField]
		private BasicButton menu;

		[SerializeField]
		private BasicButton shop;

        [SerializeField]
        private BasicText nextRepaireStaminaAtText;

        [SerializeField]
		private CanvasGroup canvasGroup;

		[SerializeField]
		private Graphic menuNewBadge;
        
        private HeaderInfo info;

		private AbstractGoTween badgeTween;

        void Awake()
        {
            // Sets the refresh period used for IntervalUpdate.
            UpdateInterval = 1f;
            // The editor wired the menu and shop buttons to OnClickMenu and OnClickShop.
            menu.ClickHandler.AddListener(OnClickMenu);
            shop.ClickHandler.AddListener(OnClickShop);
        }

        protected override void IntervalUpdate()
        {
            // info is created in UpdateView, so these refreshes expect UpdateView to have run
            // first.
            staminaText.text = info.Stamina;
            nextRepaireStaminaAtText.text = info.NextRepaireStaminaAt;
            timeText.text = info.Now;
        }
        
        /// <summary>
        /// メニュー表示
        /// </summary>
        public void OnClickMenu()
        {
            MenuParts.Show();
        }

        /// <summary>
        /// ショップ選択
        /// </summary>
        public void OnClickShop()
        {
            ShopAgeConfirmParts.Show();
	    }

		public static HeaderParts Create()
		{
			return ScreenManager.AddParts<HeaderParts>(ScreenRoot.Header, "Common/HeaderParts", ResourceCacheKey.Common);
		}

		public void UpdateView()
		{
			if( info == null) info = new HeaderInfo();
			levelText.text	= info.Level;
			staminaText.text 	= info.Stamina;
            nextRepaireStaminaAtText.text = info.NextRepaireStaminaAt;
			coinText.text		= info.Coin;
			moneyText.text 		= info.Money;
			timeText.text		= info.Now;

			// The bar's maximum is NextLevelExp and its value LevelExp, so 30 of 120 fills a
			// quarter of the bar.
			levelBar.maxValue	= info.NextLevelExp;
			levelBar.value 		= info.LevelExp;

			var isNewContents = info.ExistNewContents;
			menuNewBadge.gameObject.SetActive(isNewContents);
			// The previous blink is destroyed before a new one is built, so repeated UpdateView
			// calls don't leave old tweens behind. The new blink plays only when the badge is
			// visible.
			UIAnimationExtentions.SafeDestroy(badgeTween);
			badgeTween = menuNewBadge.BadgeBlink();
			if (isNewContents) 
			{
				badgeTween.play();
			}
		}

        public AbstractGoTween CreateFadeAnimation(float start, float end, float duration)
        {
        // 非表示アニメ後に通常のボタンがタップできてしまうため念のため直接止める
        canvasGroup.blocksRaycasts = end > 0;
            // Tap blocking is set when the fade is created: off for a fade to 0, on for any fade
            // above 0.
            return canvasGroup.FadeFromTo(start, end, duration, 0, GoEaseType.Linear, null);
        }

	    void OnDisable()
		{
			// Destroyed on disable, and UpdateView builds a fresh blink next time.
			UIAnimationExtentions.SafeDestroy(badgeTween);
			badgeTween = null;
		}
	}
}
