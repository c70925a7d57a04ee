/*
 * A two-button popup for renaming a deck. It loads the DeckEditNameParts prefab and fills it with
 * the current name. Cancel closes the popup. OK reads the name currently held by the parts and
 * passes it to the callback given at construction.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Product.UI.Component;

namespace Product.View.Parts
{
    public class DeckEditNameContent : PopupContentBase
    {
        /// <summary>
        /// Receives the edited name when the OK button is pressed. It is called with whatever
        /// DeckEditNameParts reports at that moment.
        /// </summary>
        private Action<string> onClickDecideCallback;
        /// <summary>
        /// The starting name, kept until Initialize can pass it to the parts. It is not updated as
        /// the user types.
        /// </summary>
        private string deckName;

        private DeckEditNameParts content;
        /// <summary>
        /// Stored so that the cancel handler can close the popup that hosts this content.
        /// </summary>
        private BasePopupParts contentRoot;

        public DeckEditNameContent(string deckName, Action<string> onClickDecideCallback)
        {
            this.deckName = deckName;
            this.onClickDecideCallback = onClickDecideCallback;
        }

        public override string ContentPath { get { return "Parts/Deck/DeckEditNameParts"; } }
        public override float ParentWidth { get { return 584.0f; } }
        public override Vector2 Size { get { return new Vector2(584f, 148f); } }
        public override RectOffset Padding { get { return new RectOffset(0, 0, 20, 20); } }
        public override string TitleKey { get { return "UI_TITLE_UNIT_NAME_EDIT"; } }

        public override string[] ButtonTexts { get { return new string[] { "UI_BUTTON_CANCEL", "UI_BUTTON_OK" }; } }
        public override PopupContentButton[] ButtonTypes { get { return new PopupContentButton[] { PopupContentButton.Negative, PopupContentButton.Positive }; } }
        public override ButtonSoundType[] ButtonSoundTypes
        {
            get
            {
                return new ButtonSoundType[]
                {
                    ButtonSoundType.Cancel,
                    ButtonSoundType.Ok
                };
            }
        }

        /// <summary>
        /// base.Initialize must run first, because it creates contentObj and the DeckEditNameParts
        /// component is read from it.
        /// </summary>
        public override void Initialize(BasePopupParts parts)
        {
            base.Initialize(parts);
            contentRoot = parts;
            content = contentObj.GetComponent<DeckEditNameParts>();
            content.Initialize(deckName);
        }

        public override void OnButton1Click()
        {
            contentRoot.Close();
        }

        /// <summary>
        /// Unlike the cancel handler, this only passes the edited name to the callback and does not
        /// close the popup.
        /// </summary>
        public override void OnButton2Click()
        {
            onClickDecideCallback.SafeInvoke(content.DeckName);
        }
    }
}
