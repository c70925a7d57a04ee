/*
 * Popups that let the user pick one value from a list, either an enum value or a character, and
 * report the choice when OK is pressed. The abstract base fixes the layout, the cancel and OK
 * buttons and their sounds. In Initialize it passes the SelectInfo built by a subclass constructor
 * to SelectInfoParts. Both buttons close the popup. Each subclass extends the OK handler: it reads
 * the parts' SelectedValue, turns it back into its own type and calls the decide callback.
 */
using System;
using System.Collections.Generic;
using Product.DM;
using Product.UI.Component;
using Product.View.Model;
using UnityEngine;

namespace Product.View.Parts {

    /// <summary>
    /// Selection over the values of an enum type. The chosen value is passed back as Enum.
    /// </summary>
    public class EnumSelectInfoContent : SelectInfoContent {
        private readonly Action<Enum> onDecide;

        public EnumSelectInfoContent(string titleDicKey, Type enumType, Enum activeValue, Func<Enum, string> funcGetName, Action<Enum> onDecide) {
            this.info = new EnumSelectInfo(enumType, activeValue, funcGetName);
            this.titleDicKey = titleDicKey;
            this.onDecide = onDecide;
        }

        /// <summary>
        /// Same as the constructor above, with an extra selectedValue that is forwarded to
        /// EnumSelectInfo.
        /// </summary>
        public EnumSelectInfoContent(string titleDicKey, Type enumType, Enum activeValue, Enum selectedValue, Func<Enum, string> funcGetName, Action<Enum> onDecide) {
            this.info = new EnumSelectInfo(enumType, activeValue, selectedValue, funcGetName);
            this.titleDicKey = titleDicKey;
            this.onDecide = onDecide;
        }
        
        public override void OnButton2Click() {
            base.OnButton2Click();
            // The base handler has already invoked the close action, so onDecide runs after
            // closing. It gets SelectedValue cast to Enum.
            onDecide.SafeInvoke(this.parts.SelectedValue as Enum);
        }
    }
    
    public class CharacterSelectInfoContent : SelectInfoContent {
        private readonly CharacterInfo[] characters;
        private readonly Action<CharacterInfo> onDecide;

        /// <summary>
        /// Id put at the head of the choice list to stand for no character. Its label comes from
        /// the UI_TITLE_NONE_SELECT key.
        /// </summary>
        private const int NotSelectId = 0;

        public CharacterSelectInfoContent(string titleDicKey, CharacterInfo[] characters, CharacterInfo activeCharacter, Action<CharacterInfo> onDecide) {
            // The id list always starts with NotSelectId. For characters with ids 5 and 8 the
            // choices are 0, 5, 8, and a null activeCharacter starts on 0.
            var idList = new List<int> { NotSelectId };
            idList.AddRange(characters.Select(c => c.Id));
            this.info = new IntSelectInfo(idList.ToArray(), activeCharacter?.Id ?? NotSelectId, id => {
                if (id == NotSelectId) {
                    return Localizer.Localize("UI_TITLE_NONE_SELECT");
                }
                // Any id other than NotSelectId is labelled with the Name of the first character
                // whose Id matches.
                return characters.FirstOrDefault(c => c.Id == id).Name;
            });
            this.titleDicKey = titleDicKey;
            this.characters = characters;
            this.onDecide = onDecide;
        }

        public CharacterSelectInfoContent(string titleDicKey, CharacterInfo[] characters, CharacterInfo activeCharacter, CharacterInfo selectedCharacter, Action<CharacterInfo> onDecide) {
            var idList = new List<int> { NotSelectId };
            idList.AddRange(characters.Select(c => c.Id));
            // A null selectedCharacter is passed as -1 rather than NotSelectId.
            this.info = new IntSelectInfo(idList.ToArray(), activeCharacter?.Id ?? NotSelectId, selectedCharacter?.Id ?? -1, id => {
                if (id == NotSelectId) {
                    return Localizer.Localize("UI_TITLE_NONE_SELECT");
                }
                return characters.FirstOrDefault(c => c.Id == id).Name;
            });
            
            this.titleDicKey = titleDicKey;
            this.characters = characters;
            this.onDecide = onDecide;
        }

        public override void OnButton2Click() {
            base.OnButton2Click();
            // SelectedValue is cast to int. Choosing the NotSelectId entry matches no character
            // unless one has Id 0, so onDecide then receives null.
            var id = (int)this.parts.SelectedValue;
            onDecide.SafeInvoke(characters.FirstOrDefault(c => c.Id == id));
        }
    }

    /// <summary>
    /// Shared base class. Subclass constructors must set info and titleDicKey, because Initialize
    /// hands info to the parts and TitleKey returns titleDicKey.
    /// </summary>
    public abstract class SelectInfoContent : PopupContentBase {

        protected SelectInfoParts parts;
        protected Action closeAction;
        protected string titleDicKey;
        protected SelectInfo info;

        public override string ContentPath { get { return "Parts/Common/SelectInfoParts"; } }
        public override float ParentWidth { get { return 584f; } }
        public override Vector2 Size { get { return new Vector2(440f, 572f); } }
        public override RectOffset Padding { get { return new RectOffset(0, 0, 20, 28); } }
        public override PopupContentColor Color { get { return PopupContentColor.Red; } }
        public override string TitleKey { get { return titleDicKey; } }
        public override PopupContentButton[] ButtonTypes { get { return new PopupContentButton[] {PopupContentButton.Negative, PopupContentButton.Positive }; } }
        public override string[] ButtonTexts { get { return new string[] {"UI_BUTTON_CANCEL", "UI_BUTTON_OK" }; } }
        public override ButtonSoundType[] ButtonSoundTypes { get { return new ButtonSoundType[] { ButtonSoundType.Cancel, ButtonSoundType.Ok }; } }

        public override void Initialize(BasePopupParts parts) {
            base.Initialize(parts);

            // parts.Close is kept so that the button handlers can close the popup later.
            this.closeAction = parts.Close;
            // From here on, this.parts means the SelectInfoParts component, not the BasePopupParts
            // argument of the same name.
            this.parts =  this.contentObj.GetComponent<SelectInfoParts>();
            this.parts.ResetView(this.info);
        }

        /// <summary>
        /// Cancel runs the base handler and then closes, reporting no selection.
        /// </summary>
        public override void OnButton1Click() {
            base.OnButton1Click();
            closeAction.SafeInvoke();
        }

        /// <summary>
        /// Subclasses call this before they read SelectedValue, so closing happens before their
        /// decide callback runs.
        /// </summary>
        public override void OnButton2Click() {
            base.OnButton2Click();
            closeAction.SafeInvoke();
        }
    }
}
