/*
 * Thumbnail cell for a home background, used both for the current-background slot and as a cell in
 * the selection popup's grid. Setup loads the image and name, then chooses how taps behave. For
 * the selectable info type it shows the selection state, follows the info's later selection
 * changes and ignores taps on the entry already selected; otherwise a tap just reports the info.
 * Clear removes that subscription before the cell is reused.
 */
using System;
using UnityEngine;
using Product.UI.Component;
using Product.View.Model;
using Image = UnityEngine.UI.Image;
using UnityEngine.EventSystems;

namespace Product.View.Parts
{
	/// <summary>
	/// For ホーム背景選択メニュー
	/// </summary>
	public class MenuProfileBackgroundThumbParts : MonoBehaviour, IMenuProfileElementParts, IPointerClickHandler
	{
		#region Serialize variables

		[SerializeField]
		private Image thumbnail;

		[SerializeField]
		private BasicText backgroundName;

		[SerializeField]
		private GameObject focusFrame;

		[SerializeField]
		private GameObject selectedIcon;

		#endregion

		private MenuUserProfileBackgroundInfo info;
		private Action onSelected;

		private RectTransform cachedTransform;

		public RectTransform CachedRectTransform
		{
			get { return this.cachedTransform ?? (this.cachedTransform = this.transform as RectTransform); }
		}

		public void Setup<T>(T info, Action<T> onSelected) where T : MenuUserProfileBackgroundInfo
		{
			this.info = info;

			this.Initialize(info);

			var callback = new Action(() => onSelected.SafeInvoke(info));
			// The check compares the generic type argument, not the runtime type, so a selectable
			// info passed as its base type takes the plain path.
			if (typeof(T) == typeof(MenuUserProfileBackgroundSelectableInfo))
			{
				this.InitializeSelectable(info as MenuUserProfileBackgroundSelectableInfo, callback);
				return;
			}
			this.onSelected = callback;
		}

		public void Clear()
		{
			var selectableInfo = this.info as MenuUserProfileBackgroundSelectableInfo;
			if (selectableInfo != null)
			{
				selectableInfo.RemoveSelectedHandler();
			}
		}

		public void OnClick()
		{
			this.onSelected.SafeInvoke();
		}

		/// <summary>The editor wired the thumbnail's tap to OnClick.</summary>
		public void OnPointerClick(PointerEventData eventData) { OnClick(); }

		private void Initialize(MenuUserProfileBackgroundInfo backgroundInfo)
		{
			// The icon and frame are only touched here when assigned, and both start hidden until
			// the selectable setup shows them.
			if (selectedIcon != null)
			{
				this.selectedIcon.SetActive(false);
			}

			if (focusFrame != null)
			{
				this.focusFrame.SetActive(false);
			}

			this.thumbnail.sprite = ResourceManager.GetSync<Sprite>(backgroundInfo.AssetPath, ScreenManager.CurrentScreen.CacheKey);

			this.backgroundName.text = backgroundInfo.Name;

			// Selectable cells get larger light-yellow text with a blue outline, while the
			// current-background slot swaps the colors to blue text with a light-yellow outline.
			bool isSelectableInfo = backgroundInfo is MenuUserProfileBackgroundSelectableInfo;
			this.backgroundName.SizeType = isSelectableInfo
				? FontSizeType.Content_L_Large
				: FontSizeType.Content_L;
			this.backgroundName.ColorType = isSelectableInfo
				? FontColorType.LightYellow
				: FontColorType.Blue;
			// outline は alpha 0.5 だと発光して見えないので、alpha を調整して色を指定
			var outlineColor = EnumExtentions.ConvertToColor(
				(isSelectableInfo ? FontColorType.Blue : FontColorType.LightYellow));
			outlineColor.a = 0.7f;
			this.backgroundName.EffectColor = outlineColor;
		}

		private void InitializeSelectable(MenuUserProfileBackgroundSelectableInfo selectableInfo, Action onSelectedCharacter)
		{
			this.selectedIcon.SetActive(selectableInfo.IsSelected);

			// Keeps the focus frame in step with selection changes made elsewhere in the list;
			// Clear removes this handler.
			selectableInfo.AddSelectedHandler(this.UpdateSelected);

			this.onSelected = () =>
			{
				// Tapping the entry that is already selected does nothing.
				if (selectableInfo.IsSelected) { return; }
				onSelectedCharacter.SafeInvoke();
			};

			// Applies the current selection to the frame now instead of waiting for a change.
			this.UpdateSelected(selectableInfo.IsSelected);
		}

		private void UpdateSelected(bool isSelected)
		{
			this.focusFrame.SetActive(isSelected);
		}
	}
}
