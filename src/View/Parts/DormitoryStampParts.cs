/*
 * Shows a stamp's sprite. For an event stamp that has not been gained, it keeps the stamp's
 * requirement text so that a tap opens a simple alert with it.
 */
using Product.DM;
using Product.UI.Component;
using Product.View.Model;
using UnityEngine;
using UnityEngine.UI;

namespace Product.View.Parts
{
	public class DormitoryStampParts : MonoBehaviour
	{
		[SerializeField]
		private BasicButton button;

		[SerializeField]
		private Image buttonImage;

		private RectTransform cachedRectTransform;

		private string unlockDescription = string.Empty;

		// The editor wired the button to OnClick.
		private void Awake() { button.ClickHandler.AddListener(OnClick); }

		public RectTransform CachedRectTransform => cachedRectTransform ?? (cachedRectTransform = base.transform as RectTransform);

		public void ResetView(StampInfo info)
		{
			buttonImage.sprite = ResourceManager.GetSync<Sprite>(info.AssetPath, ScreenManager.CurrentScreen.CacheKey);
			// Cleared first so a reused instance does not keep the text of an earlier stamp.
			unlockDescription = string.Empty;
			if (info.StampType == StampType.Event)
			{
				EventStampInfo eventStampInfo = info as EventStampInfo;
				if (eventStampInfo != null && !eventStampInfo.IsGained)
				{
					unlockDescription = eventStampInfo.RequireDescription;
				}
			}
			// Both button flags take the same value, so a locked event stamp stays tappable (to
			// show its alert) while drawn gray; other stamps are disabled and not gray.
			bool flag = !string.IsNullOrEmpty(unlockDescription);
			button.IsEnabled = flag;
			button.IsGray = flag;
		}

		public void OnClick()
		{
			if (!string.IsNullOrEmpty(unlockDescription))
			{
				PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, unlockDescription);
			}
		}
	}
}
