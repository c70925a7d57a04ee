/*
 * A popup for editing a line of free text, with a caller-chosen title, placeholder, description
 * and length and line limits. The OK button is enabled only while the text is non-empty. Each time
 * editing ends, the parts call OnEditEnd, which recomputes the two button flags and asks the base
 * parts to redraw. The ButtonIsEnabled and ButtonIsGray getters read those flags. On OK, the
 * current input goes to the decide callback and the popup then closes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Product.UI.Component;

namespace Product.View.Parts
{
    public class EditMessageContent : PopupContentBase
    {
        private readonly string titleKey;
        private readonly string text;
        private readonly string placeholderKey;
        private readonly string descriptionKey;
        private readonly int maxLength;
        private readonly int maxLineCount;

        Action<string> decideCallback;
        Action closeAction;

        EditMessageParts content;
        /// <summary>
        /// Only OnEditEnd changes these two flags, and they are always each other's opposite once
        /// it has run. The initial values (disabled, gray) apply only until Initialize runs.
        /// </summary>
        bool isDecideButtonEnable;
        bool isDecideButtonGray = true;

        public EditMessageContent(string titleKey, string text, string placeholderKey, string descriptionKey, int maxLength, int maxLineCount, Action<string> decideCallback)
        {
            this.titleKey = titleKey;
            this.text = text;
            this.placeholderKey = placeholderKey;
            this.descriptionKey = descriptionKey;
            this.maxLength = maxLength;
            this.maxLineCount = maxLineCount;
            this.decideCallback = decideCallback;
        }

        public override string TitleKey { get { return titleKey; } }
        public override string ContentPath { get { return "Parts/Guild/EditMessageParts"; } }
        public override Vector2 Size { get { return new Vector2(520.0f, 517); } }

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
        /// Index 0 is the cancel button and is always enabled. Index 1 follows the live flag, so a
        /// fresh array reflects the latest edit each time it is read.
        /// </summary>
        public override bool[] ButtonIsEnabled { get { return new bool[] { true, isDecideButtonEnable }; } }
        public override bool[] ButtonIsGray { get { return new bool[] { false, isDecideButtonGray }; } }

        public override void Initialize(BasePopupParts parts)
        {
            base.Initialize(parts);
            // The host's Close method is kept here so that both button handlers can close the
            // popup without holding the parts themselves.
            closeAction = parts.Close;
            content = contentObj.GetComponent<EditMessageParts>();
            // OnEditEnd is registered as the parts' end-of-edit callback, so every edit refreshes
            // the OK button state.
            content.Initialize(text, placeholderKey, descriptionKey, maxLength, maxLineCount, OnEditEnd);
            // Applies the button rule to the starting text at once. For example, an empty or null
            // text gives a gray, disabled OK button before the user types anything.
            OnEditEnd(text);
        }

        public override void OnButton1Click()
        {
            base.OnButton1Click();
            closeAction.SafeInvoke();
        }

        public override void OnButton2Click()
        {
            // The callback receives the input before the popup closes, so content is still valid
            // when InputText is read.
            base.OnButton2Click();
            decideCallback.SafeInvoke(content.InputText);
            closeAction.SafeInvoke();
        }

       /// <summary>
       /// The parameter shadows the text field and is the freshly edited string. Null and "" both
       /// count as empty. After the flags are set, UpdateView lets the base parts re-read
       /// ButtonIsEnabled and ButtonIsGray.
       /// </summary>
       void OnEditEnd(string text)
        {
            isDecideButtonGray = string.IsNullOrEmpty(text);
            isDecideButtonEnable = !isDecideButtonGray;
            contentBaseParts.UpdateView();
        }
    }
}
