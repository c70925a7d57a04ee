/*
 * General message popup with up to two configurable buttons, an optional title and an optional
 * close callback. Every constructor overload forwards to the full one and fills missing arguments
 * with defaults. The defaults are an empty title and Normal button sizes, and any absent button
 * gets PopupContentButton.None, an empty text, no sound and a null action. Initialize passes the
 * message and the font options to SimplePopupParts, then refreshes the base layout so Size can use
 * the parts' measured height. Each button runs its own action and then closes the popup. OnClosed
 * invokes the close callback after the base handling.
 */
using System;
using UnityEngine;
using Product.UI.Component;

namespace Product.View.Parts {

    public class SimplePopupContent : PopupContentBase {
        /// <summary>
        /// Two buttons, no close callback.
        /// </summary>
        public SimplePopupContent(string title, string message, PopupContentColor colorType, PopupContentButton button1Type, string button1Text, ButtonSoundType button1Sound, Action button1Action
            , PopupContentButton button2Type, string button2Text, ButtonSoundType button2Sound, Action button2Action, bool isUseCustomFont, bool isRichText, bool isAlert = false) :
                this(title, message, colorType, button1Type, PopupContentButtonSize.Normal, button1Text, button1Sound, button1Action, button2Type, PopupContentButtonSize.Normal, button2Text, button2Sound, button2Action, isUseCustomFont, null, isRichText, isAlert) { }

        /// <summary>
        /// Two buttons with a close callback. Here onClosedCallback comes before isRichText; the
        /// one-button overload with a size takes it after isRichText.
        /// </summary>
        public SimplePopupContent(string title, string message, PopupContentColor colorType, PopupContentButton button1Type, string button1Text, ButtonSoundType button1Sound, Action button1Action
            , PopupContentButton button2Type, string button2Text, ButtonSoundType button2Sound, Action button2Action, bool isUseCustomFont, Action onClosedCallback, bool isRichText, bool isAlert = false) :
                this(title, message, colorType, button1Type, PopupContentButtonSize.Normal, button1Text, button1Sound, button1Action, button2Type, PopupContentButtonSize.Normal, button2Text, button2Sound, button2Action, isUseCustomFont, onClosedCallback, isRichText, isAlert) { }

        /// <summary>
        /// Two buttons without a title: the title becomes string.Empty.
        /// </summary>
        public SimplePopupContent(string message, PopupContentColor colorType, PopupContentButton button1Type, string button1Text, ButtonSoundType button1Sound, Action button1Action
            , PopupContentButton button2Type, string button2Text, ButtonSoundType button2Sound, Action button2Action, bool isUseCustomFont, bool isRichText, bool isAlert = false) :
                this(string.Empty, message, colorType, button1Type, PopupContentButtonSize.Normal, button1Text, button1Sound, button1Action, button2Type, PopupContentButtonSize.Normal, button2Text, button2Sound, button2Action, isUseCustomFont, null, isRichText, isAlert) { }

        /// <summary>
        /// One button. The second slot gets PopupContentButton.None, an empty text,
        /// ButtonSoundType.None and a null action.
        /// </summary>
        public SimplePopupContent(string title, string message, PopupContentColor colorType, PopupContentButton button1Type, string button1Text, ButtonSoundType button1Sound, Action button1Action
            , bool isUseCustomFont, bool isRichText, bool isAlert = false) :
                this(title, message, colorType, button1Type, PopupContentButtonSize.Normal, button1Text, button1Sound, button1Action, PopupContentButton.None, PopupContentButtonSize.Normal, string.Empty, ButtonSoundType.None, null, isUseCustomFont, null, isRichText, isAlert) { }


        /// <summary>
        /// One button with an explicit size and a close callback.
        /// </summary>
        public SimplePopupContent(string title, string message, PopupContentColor colorType, PopupContentButton button1Type, PopupContentButtonSize button1SizeType, string button1Text, ButtonSoundType button1Sound, Action button1Action
            , bool isUseCustomFont, bool isRichText, Action onClosedCallback, bool isAlert = false) :
                this(title, message, colorType, button1Type, button1SizeType, button1Text, button1Sound, button1Action, PopupContentButton.None, PopupContentButtonSize.Normal, string.Empty, ButtonSoundType.None, null, isUseCustomFont, onClosedCallback, isRichText, isAlert) { }

        /// <summary>
        /// One button and no title.
        /// </summary>
        public SimplePopupContent(string message, PopupContentColor colorType, PopupContentButton button1Type, string button1Text, ButtonSoundType button1Sound, Action button1Action
            , bool isUseCustomFont, bool isRichText, bool isAlert = false) :
                this(string.Empty, message, colorType, button1Type, PopupContentButtonSize.Normal, button1Text, button1Sound, button1Action, PopupContentButton.None, PopupContentButtonSize.Normal, string.Empty, ButtonSoundType.None, null, isUseCustomFont, null, isRichText, isAlert) { }

        /// <summary>
        /// Both slots are PopupContentButton.None, so only the close callback reaches the caller.
        /// </summary>
        public SimplePopupContent(string title, string message, PopupContentColor colorType, Action onClosedCallback, bool isUseCustomFont, bool isRichText, bool isAlert = false) :
                this(title, message, colorType, PopupContentButton.None, PopupContentButtonSize.Normal, string.Empty, ButtonSoundType.None, null, PopupContentButton.None, PopupContentButtonSize.Normal, string.Empty, ButtonSoundType.None, null, isUseCustomFont, onClosedCallback, isRichText, isAlert) { }

        /// <summary>
        /// Full constructor that every other overload calls. The button arrays always have two
        /// entries, index 0 for button 1 and index 1 for button 2, even when a slot is
        /// PopupContentButton.None.
        /// </summary>
        public SimplePopupContent(string title, string message, PopupContentColor colorType, PopupContentButton button1Type, PopupContentButtonSize button1SizeType, string button1Text, ButtonSoundType button1Sound, Action button1Action
            , PopupContentButton button2Type, PopupContentButtonSize button2SizeType, string button2Text, ButtonSoundType button2Sound, Action button2Action, bool isUseCustomFont, Action onClosed, bool isRichText, bool isAlert = false) {
            this.title = title;
            this.colorType = colorType;
            this.buttonTypes = new PopupContentButton[] { button1Type, button2Type };
            this.buttonSizeTypes = new PopupContentButtonSize[] { button1SizeType, button2SizeType };
            this.buttonTexts = new string[] { button1Text, button2Text };
            this.buttonSounds = new ButtonSoundType[] { button1Sound, button2Sound };
            this.message = message;
            this.isAlert = isAlert;
            this.button1Action = button1Action;
            this.button2Action = button2Action;
            this.isUseCustomFont = isUseCustomFont;
            this.isRichText = isRichText;
            this.onClosedCallback = onClosed;
        }

        public override string ContentPath { get { return "Common/PopupParts/SimplePopupParts"; } }
        /// <summary>
        /// Alerts use a parent width of 500 instead of 544.
        /// </summary>
        public override float ParentWidth { get { return isAlert ? 500 : 544; } }
        public override Vector2 Size {
            get {
                // Before Initialize, content is null and the height is 100; after it, the height
                // is the parts' Height. The width is the parent width minus 64: 436 for an alert,
                // 480 otherwise.
                var h = this.content == null ? 100f : this.content.Height;
                return new Vector2(ParentWidth - 64f, h);
            }
        }
        /// <summary>
        /// Alerts get a bottom padding of 42 instead of 20.
        /// </summary>
        public override RectOffset Padding { get { return new RectOffset(0, 0, 20, isAlert ? 42 : 20); } }
        public override string TitleKey { get { return this.title; } }
        public override PopupContentColor Color { get { return colorType; } }
        public override PopupContentButton[] ButtonTypes { get { return this.buttonTypes; } }
        public override PopupContentButtonSize[] ButtonSizeTypes { get { return this.buttonSizeTypes; } }
        public override string[] ButtonTexts { get { return this.buttonTexts; } }
        public override ButtonSoundType[] ButtonSoundTypes { get { return this.buttonSounds; } }
        public override bool IsUseCustomFont { get { return this.isUseCustomFont; } }

        private string title = string.Empty;

        private PopupContentColor colorType;
        private PopupContentButton[] buttonTypes;
        private PopupContentButtonSize[] buttonSizeTypes;
        private string[] buttonTexts;
        private ButtonSoundType[] buttonSounds;
        private Action button1Action;
        private Action button2Action;
        private Action onClosedCallback;
        private Action closeAction;
        private SimplePopupParts content;
        /// <summary>
        /// Defaults to true, but the full constructor always overwrites it, and isRichText as well.
        /// </summary>
        private bool isUseCustomFont = true;
        private bool isRichText = true;
        private string message = string.Empty;
        private bool isAlert;

        public override void Initialize(BasePopupParts parts) {
            base.Initialize(parts);
            this.closeAction = parts.Close;
            this.content = contentObj.GetComponent<SimplePopupParts>();
            // The message is laid out here, so Size reports the real height only after Initialize.
            this.content.Initialize(message, this.isUseCustomFont, this.isRichText);
            // Re-lays out the base popup now that Size returns the parts' height instead of the
            // fallback of 100.
            contentBaseParts.UpdateView();
        }

        /// <summary>
        /// Base handling, then the caller's action, then close. The action therefore runs while the
        /// popup is still open.
        /// </summary>
        public override void OnButton1Click() {
            base.OnButton1Click();
            button1Action.SafeInvoke();
            closeAction.SafeInvoke();
        }

        public override void OnButton2Click() {
            base.OnButton2Click();
            button2Action.SafeInvoke();
            closeAction.SafeInvoke();
        }

        /// <summary>
        /// onClosedCallback runs after the base close handling. It is null when an overload without
        /// it was used.
        /// </summary>
        public override void OnClosed() {
            base.OnClosed();
            onClosedCallback.SafeInvoke();
        }
    }
}
