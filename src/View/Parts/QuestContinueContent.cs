/*
 * A red Continue prompt shown during a quest. It has No and Yes buttons, and the Yes button is
 * usable only when the ContinueInfo says a continue is possible. The enabled and gray arrays are
 * fixed in the constructor, so they do not change while the popup is up. Each button runs its
 * caller callback first and then closes the popup through the Close method captured in Initialize.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using Product;
using Product.UI.Component;

namespace Product.View.Parts
{
    public class QuestContinueContent : PopupContentBase
    {
        QuestContinueParts content;
        Model.ContinueInfo contentInfo;

        Action okCallback;
        Action cancelCallback;
        Action closeAction;

        /// <summary>
        /// The two arrays hold opposite values for the Yes slot. Slot 0 (No) is always enabled and
        /// never gray.
        /// </summary>
        bool[] buttonIsEnabled;
        bool[] buttonIsGray;

        public QuestContinueContent(Model.ContinueInfo continueInfo, Action okCallback, Action cancelCallback)
            : base()
        {
            contentInfo = continueInfo;
            this.okCallback = okCallback;
            this.cancelCallback = cancelCallback;
            // For example, when IsContinuable is false, the result is enabled {true, false} and
            // gray {false, true}, so only No can be pressed.
            buttonIsEnabled = new bool[] { true, continueInfo.IsContinuable };
            buttonIsGray = new bool[] { false, !continueInfo.IsContinuable };
        }

        public override string ContentPath { get { return "Parts/QuestContinueParts"; } }
        public override float ParentWidth { get { return 544.0f; } }
        public override Vector2 Size { get { return new Vector2(544f, 224f); } }
        public override RectOffset Padding { get { return new RectOffset(0, 0, 20, 42); } }
        public override string TitleKey { get { return "UI_TITLE_CONTINUE"; } }
        public override PopupContentColor Color { get { return PopupContentColor.Red; } }

        public override PopupContentButton[] ButtonTypes { get { return new PopupContentButton[] { PopupContentButton.Negative, PopupContentButton.Positive }; } }
        public override string[] ButtonTexts { get { return new string[] { "UI_BUTTON_CONTINUE_NO", "UI_BUTTON_CONTINUE_YES" }; } }
        public override ButtonSoundType[] ButtonSoundTypes { get { return new ButtonSoundType[] { ButtonSoundType.Cancel, ButtonSoundType.Ok }; } }
        public override bool[] ButtonIsEnabled { get { return buttonIsEnabled; } }
        public override bool[] ButtonIsGray { get { return buttonIsGray; } }

        public override void Initialize(BasePopupParts parts)
        {
            base.Initialize(parts);

            content = contentObj.GetComponent<QuestContinueParts>();
            content.Initialize(contentInfo);
            // Captured after the parts are initialized. Both handlers need it to close the popup.
            closeAction = parts.Close;
        }

        public override void OnButton1Click()
        {
            base.OnButton1Click();
            // The cancel callback runs before the popup closes.
            cancelCallback.SafeInvoke();
            closeAction.SafeInvoke();
        }

        public override void OnButton2Click()
        {
            base.OnButton2Click();
            // The continue callback runs before the popup closes.
            okCallback.SafeInvoke();
            closeAction.SafeInvoke();
        }
    }
}
