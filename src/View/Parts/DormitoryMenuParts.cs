/*
 * Sets up a menu button from a menu info: enabled and grey states, label key and font size, a
 * sprite at its native size, and the click action the button forwards to. ResetView can be called
 * again to rebind the same button to a different info.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Product.UI.Component;
using Product.View.Model;

namespace Product.View.Parts
{
	public class DormitoryMenuParts : MonoBehaviour
	{
		[SerializeField]
		private BasicButton button;

		[SerializeField]
		private BasicText buttonText;

		[SerializeField]
		private Image buttonImage;
		
		private Action onClick;

		private RectTransform cachedRectTransform;

		// The editor wired the button to OnMenuClick.
		void Awake() { this.button.ClickHandler.AddListener(this.OnMenuClick); }

		public RectTransform CachedRectTransform
		{
			get
			{
				return this.cachedRectTransform ?? (this.cachedRectTransform = this.transform as RectTransform);
			}
		}

		public void ResetView(DormitoryMenuInfo info)
		{
			this.button.IsEnabled = info.IsEnabled;
			// A disabled entry is also greyed, so the two flags always agree.
			this.button.IsGray = !info.IsEnabled;

			this.buttonText.DicKey = info.DicKey;
			this.buttonText.SizeType = info.FontSize;
			this.buttonImage.sprite = ResourceManager.GetSync<Sprite>(info.AssetPath, ScreenManager.CurrentScreen.CacheKey);
			this.buttonImage.SetNativeSize();

			this.onClick = info.OnClick;
		}

		public void OnMenuClick()
		{
			this.onClick.SafeInvoke();
		}
	}
}
