using System;

using Product.UI.Component;
using Product.View.Parts;

namespace Product.View.Screen
{
    public partial class DeckEditListScreen
    {
        /// <summary>
        /// 未保存の変更があれば破棄してよいか確認してから移動する
        /// </summary>
        /// <remarks>
        /// Called when the player leaves the screen or the scene. With no unsaved change (the deck
        /// still matches the last saved one, as after OnSaveButton) the move runs at once; otherwise
        /// a popup asks first: OK leaves and drops the edits, Cancel stays on the screen.
        /// </remarks>
        /// <param name="moveAction">移動処理</param>
        void ShowConfirmPopupIfNeed(Action moveAction)
        {
            if (!this.model.IsChangeDeck())
            {
                moveAction.SafeInvoke();
                return;
            }

            PopupBaseParts.CreateSimple(ScreenRoot.Popup, "UI_TITLE_UNIT_EDIT_DISCARD_CONFIRM", "UI_DES_UNIT_EDIT_DISCARD_CONFIRM",
                PopupContentButton.Negative, "UI_BUTTON_CANCEL", ButtonSoundType.Cancel, null,
                PopupContentButton.Positive, "UI_BUTTON_OK", ButtonSoundType.Ok, moveAction, true, true);
        }
    }
}
