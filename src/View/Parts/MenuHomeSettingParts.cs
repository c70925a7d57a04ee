/*
 * Shows the two home characters and the home background, and opens a selection popup when one of
 * them is tapped. Initialize stores the model and the two pick callbacks, then RefreshView binds
 * each slot to the model's current values. A character tap tells the model which side is being
 * edited and opens the character list; on OK the model commits the change and the slots are
 * rebound.
 */
using System;
using UnityEngine;
using Product.UI.Component;
using Product.View.Model;

namespace Product.View.Parts
{
	/// <summary>
	/// ホーム設定用パーツ
	/// </summary>
	public class MenuHomeSettingParts : MonoBehaviour
	{
		#region Serialize variables

		[SerializeField]
		MenuProfileCharacterParts leftCharacter;

		[SerializeField]
		MenuProfileCharacterParts rightCharacter;

		[SerializeField]
		MenuProfileBackgroundThumbParts currentBackground;

		#endregion

		#region Private variables

		private MenuHomeSettingInfo info;
		private Action<MenuUserProfileSelectableHomeCharacterInfo> onSelectCharacter;
		private Action<MenuUserProfileBackgroundSelectableInfo> onSelectBackground;

		#endregion

		public void Initialize(
			MenuHomeSettingInfo info,
			Action<MenuUserProfileSelectableHomeCharacterInfo> onSelectCharacter,
			Action<MenuUserProfileBackgroundSelectableInfo> onSelectBackground)
		{
			this.info = info;
			this.onSelectCharacter = onSelectCharacter;
			this.onSelectBackground = onSelectBackground;
			RefreshView();
		}

		private void OnSelectHomeCharacter(bool isLeft)
		{
			// Runs before info.HomeCharacters is read for the popup, so the list reflects the side
			// passed in (true for left).
			info.SelectHomeCharacterModel(isLeft);
			MenuProfileElementSelectParts.Show("UI_TITLE_HOME_CHARACTER_SETTINGS",
												"UI_BUTTON_OK",
												info.HomeCharacters,
												onSelectCharacter,
												() => {
													info.UpdateHomeCharacter();
													RefreshView();
												});
		}

		private void OnClickBackground(MenuUserProfileBackgroundInfo backgroundInfo)
		{
			// The tapped thumbnail's info is not used; the popup always shows the model's full
			// background list and rebinds the slots on OK.
			MenuProfileElementSelectParts.Show(info.Backgrounds, onSelectBackground, () => RefreshView());
		}

		private void RefreshView()
		{
			// Each slot's tap callback ignores the info it receives and only passes which side was
			// tapped.
			leftCharacter.Setup(info.LeftCharacter, (_) => this.OnSelectHomeCharacter(true));
			rightCharacter.Setup(info.RightCharacter, (_) => this.OnSelectHomeCharacter(false));
			currentBackground.Setup(info.HomeBackground, this.OnClickBackground);
		}
	}
}
