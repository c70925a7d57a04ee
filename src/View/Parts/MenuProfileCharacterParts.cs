/*
 * Character cell built on CharacterPartParts, used for the profile character slots and as a cell
 * in the selection popup. Setup draws the character, then either sends taps straight to the
 * callback or, for any selectable info type, sets up the selected icon, focus frame, gray-out,
 * button state and a subscription to selection changes. Clear drops the subscription and resets
 * the effect color to white, so a reused cell starts untinted.
 */
using System;
using UnityEngine;
using Product.UI.Component;
using Product.View.Model;

namespace Product.View.Parts
{
	/// <summary>
	/// For キャラ選択メニュー
	/// </summary>
	public class MenuProfileCharacterParts : CharacterPartParts, IMenuProfileElementParts
	{
		[SerializeField]
		private GraphicColorGroup colorGroup;

		[SerializeField]
		private GameObject focusFrame;

		[SerializeField]
		private GameObject selectedIcon;

		[SerializeField]
		private BasicButton characterButton;

		private MenuUserProfileCharacterInfo info;
		private Action onSelected;

		// The editor wired the character button to OnClick.
		void Awake() { characterButton.ClickHandler.AddListener(OnClick); }

		private RectTransform cachedTransform;
		public RectTransform CachedRectTransform
		{
			get { return this.cachedTransform ?? (this.cachedTransform = this.transform as RectTransform); }
		}

		public void Setup<T>(T info, Action<T> onSelected) where T : MenuUserProfileCharacterInfo
		{
			this.info = info;

			this.Initialize(info);

			var callback = new Action(() => onSelected.SafeInvoke(info));
			// Unlike the background cell, any T other than the base character info type takes the
			// selectable path, so every selectable subtype gets selection handling.
			if (typeof(T) != typeof(MenuUserProfileCharacterInfo))
			{
				this.InitializeSelectable(info as MenuUserProfileSelectableCharacterInfo, callback);
				return;
			}
			this.onSelected = callback;
		}

		public void Clear()
		{
			var selectableInfo = this.info as MenuUserProfileSelectableCharacterInfo;
			if (selectableInfo != null)
			{
				selectableInfo.RemoveSelectedHandler();
			}

			this.colorGroup.EffectColor = Color.white;
		}

		public void OnClick()
		{
			this.onSelected.SafeInvoke();
		}

		private void Initialize(MenuUserProfileCharacterInfo characterInfo)
		{
			if (selectedIcon != null)
			{
				this.selectedIcon.SetActive(false);
			}
			if (focusFrame != null)
			{
				this.focusFrame.SetActive(false);
			}
			this.Setup(characterInfo.AssetPath, characterInfo.Name, characterInfo.NameLabelColor);
			this.colorGroup.OverwriteGraphicInfo();
		}

		private void InitializeSelectable(MenuUserProfileSelectableCharacterInfo selectableInfo, Action onSelectedCharacter)
		{
			var popupInfo = selectableInfo as MenuUserProfileSelectableCharacterPopupInfo;
			// Popup entries show the icon for the saved current setting, and other selectable
			// entries show it while they are selected.
			this.selectedIcon.SetActive(popupInfo != null ? popupInfo.IsCurrentSetting : selectableInfo.IsSelected);
			var homeInfo = selectableInfo as MenuUserProfileSelectableHomeCharacterInfo;
			if (homeInfo != null && !popupInfo.IsCurrentSetting)
			{
				// When IsOppositeSelected is true the icon is shown and the button is disabled, so
				// that entry cannot be tapped.
				this.selectedIcon.SetActive(homeInfo.IsOppositeSelected);
				this.characterButton.IsEnabled = !homeInfo.IsOppositeSelected;
			}

			// Popup entries show selection with the focus frame; other selectable entries turn
			// gray when unselected and show the icon when selected.
			Action<bool> updateSelected = popupInfo != null
				? new Action<bool>(this.UpdatePopupSelected)
				: new Action<bool>(this.UpdateSelected);
			selectableInfo.AddSelectedHandler(updateSelected);

			this.onSelected = () =>
			{
				// Taps on the entry that is already selected are ignored.
				if (selectableInfo.IsSelected) { return; }
				onSelectedCharacter.SafeInvoke();
			};

			// Applies the current selection at once; for non-popup entries this also overrides the
			// icon state set above.
			updateSelected.Invoke(selectableInfo.IsSelected);
		}

		private void UpdateSelected(bool isSelected)
		{
			this.colorGroup.EffectColor = isSelected ? Color.white : ViewConst.GrayOutColor;
			this.selectedIcon.SetActive(isSelected);
		}

		private void UpdatePopupSelected(bool isSelected)
		{
			this.focusFrame.SetActive(isSelected);
		}
	}
}
