/*
 * Popup that lists selectable characters or backgrounds in a grid and reports each pick through a
 * callback. Show creates it, binds a CellProvider that fetches and sets up one cell per element,
 * sets the title and OK labels, and stores two endings. OK runs the caller's confirm action; any
 * other close passes back the entry that was selected at opening, so the caller can return to it.
 * Picks reach the caller as soon as a cell is tapped, and the grid fills one frame after setup.
 */
using System;
using System.Collections;
using UnityEngine;
using Product.UI.Component;
using Product.View.Model;

namespace Product.View.Parts
{
	/// <summary>
	/// キャラ選択メニューの詳細パーツ
	/// </summary>
	public class MenuProfileElementSelectParts : BasePopupParts
	{
		#region Serialize variables

		[SerializeField]
		BasicText popupTitleText;

		[SerializeField]
		BasicText okButtonLabel;

		[SerializeField]
		BasicGridList elementList;

		[SerializeField]
		BasicButton okButton;

		// The editor wired the OK button to OnClickOk.
		void Awake() { okButton.ClickHandler.AddListener(OnClickOk); }

		#endregion

		private class CellProvider<T0, T1> : ICellProvider
			where T0 : IMenuUserProfileElementListInfo
			where T1 : IMenuProfileElementParts
		{
			private readonly T0[] elements;
			private readonly Action<T1, T0> onCellInitialize;
			private readonly string cellPrefabPath;
			/// <summary>
			/// Every cell is laid out at 186 by 294, whatever the element type.
			/// </summary>
			private readonly Vector2 size = new Vector2(186, 294);
			public CellProvider(T0[] elements, Action<T1, T0> onCellInitialize, string cellPrefabPath)
			{
				this.elements = elements;
				this.onCellInitialize = onCellInitialize;
				this.cellPrefabPath = cellPrefabPath;
			}
			public int Len
			{
				get { return this.elements.Length; }
			}
			public Vector2 Size
			{
				get { return this.size; }
			}
			public RectTransform GetCell(int index)
			{
				// Out-of-range indexes give null; for a three-element array, index 3 or -1 returns
				// null.
				if (index < 0 || this.Len <= index) { return null; }
				// Each request fetches the cell prefab under the current screen's cache key, then
				// runs the setup callback with the element at that index.
				var cellPrefab = ResourceManager.GetSync<GameObject>(this.cellPrefabPath, ScreenManager.CurrentScreen.CacheKey);
				var cell = cellPrefab.GetComponent<T1>();
				this.onCellInitialize.SafeInvoke(cell, this.elements[index]);
				return cell.CachedRectTransform;
			}
			public void ReturnCell(GameObject cell)
			{
				// The cell unsubscribes from its info before it goes back to the recycle pool, so
				// a reused cell no longer follows its old entry.
				cell.GetComponent<T1>().Clear();
				ResourceManager.ReturnRecyclePool(cell);
			}
		}

		#region Private variables

		private Action onClickOk;
		private Action onCancel;

		private bool isClickOk;

		#endregion

		public static void Show<T>(string titleKey, string okButtonLabelKey, T[] characters, Action<T> onSelectedCharacter, Action onClickOK)
			where T : MenuUserProfileSelectableCharacterInfo
		{
			var parts = ScreenManager.AddParts<MenuProfileElementSelectParts>(ScreenRoot.Popup, "Parts/Menu/MenuProfileElementSelectParts", ScreenManager.CurrentScreen.CacheKey);
			parts.Initialize(characters, onSelectedCharacter);
			parts.SetLabel(titleKey, okButtonLabelKey);
			parts.onClickOk = onClickOK;
			// Captured once at opening. On cancel this entry goes back to the callback, or null
			// when nothing was selected.
			var currentSelected = characters.FirstOrDefault(c => c.IsSelected);
			parts.onCancel = () => { onSelectedCharacter.SafeInvoke(currentSelected); };
			parts.backgroundAlpha = 0.5f;
			parts.Open();
		}

		public static void Show(
			MenuUserProfileBackgroundSelectableInfo[] backgrounds,
			Action<MenuUserProfileBackgroundSelectableInfo> onSelectedBackground,
			Action onClickOK)
		{
			var parts = ScreenManager.AddParts<MenuProfileElementSelectParts>(ScreenRoot.Popup, "Parts/Menu/MenuProfileElementSelectParts", ScreenManager.CurrentScreen.CacheKey);
			parts.Initialize(backgrounds, onSelectedBackground);
			parts.SetLabel("UI_TITLE_HOME_BACKGROUND_SETTINGS", "UI_BUTTON_OK");
			parts.onClickOk = onClickOK;
			var currentSelected = backgrounds.FirstOrDefault(c => c.IsSelected);
			parts.onCancel = () => { onSelectedBackground.SafeInvoke(currentSelected); };
			parts.backgroundAlpha = 0.5f;
			parts.Open();
		}

		public override void Open()
		{
			base.Open();
			// Reset after the base open so a reopened popup does not carry over an earlier OK.
			this.isClickOk = false;
		}

		public void OnClickOk()
		{
			// Set before Close so that OnClosed picks the confirm action.
			this.isClickOk = true;
			Close();
		}

		protected override void OnClosed()
		{
			base.OnClosed();
			(this.isClickOk ? this.onClickOk : this.onCancel).SafeInvoke();
		}

		private void Initialize<T>(T[] characters, Action<T> onSelectedCharacter)
			where T : MenuUserProfileSelectableCharacterInfo
		{
			this.elementList.Clear();
			this.elementList.Provider = new CellProvider<T, MenuProfileCharacterParts>(characters,
				(MenuProfileCharacterParts cell, T info) =>
				{
					cell.Setup(info, (character) => onSelectedCharacter.SafeInvoke(character));
				},
				"Parts/Menu/MenuProfileCharacterParts");
			// Reports the preselected entry at once, so the caller starts in step with the list.
			onSelectedCharacter.SafeInvoke(characters.FirstOrDefault(c => c.IsSelected));
			StartCoroutine(this.PopulateList());
		}

		private void Initialize(
			MenuUserProfileBackgroundSelectableInfo[] backgrounds,
			Action<MenuUserProfileBackgroundSelectableInfo> onSelectedBackground)
		{
			this.elementList.Clear();
			this.elementList.Provider = new CellProvider<MenuUserProfileBackgroundSelectableInfo, MenuProfileBackgroundThumbParts>(backgrounds,
				(MenuProfileBackgroundThumbParts cell, MenuUserProfileBackgroundSelectableInfo info) =>
				{
					cell.Setup(info, (bg) => onSelectedBackground.SafeInvoke(bg));
				},
				"Parts/Menu/MenuProfileBackgroundThumbParts");
			onSelectedBackground.SafeInvoke(backgrounds.FirstOrDefault(b => b.IsSelected));
			StartCoroutine(this.PopulateList());
		}

		private IEnumerator PopulateList()
		{
			// Waits one frame before populating, then scrolls to the top, where a normalized
			// position of 1 is the top.
			yield return null;
			this.elementList.Populate(0);
			this.elementList.verticalNormalizedPosition = 1f;
		}

		private void SetLabel(string titleKey, string buttonKey)
		{
			this.popupTitleText.ClearText();
			this.popupTitleText.DicKey = titleKey;
			this.okButtonLabel.ClearText();
			this.okButtonLabel.DicKey = buttonKey;
		}
	}
}
