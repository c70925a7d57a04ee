/*
 * A red popup showing the details of one mission, with an optional Challenge button. The button is
 * shown only when the mission's challenge is enabled at construction time. Pressing it does not
 * call the challenge handler directly. It sets a flag and closes the popup, and OnClosed then runs
 * the handler after the base parts are disposed. The closing order is click, close, OnClosed, then
 * the callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using Product;
using Product.UI.Component;

namespace Product.View.Parts
{
    public class MissionDetailContent : PopupContentBase
    {
        MissionDetailParts content;
        Model.MissionInfo info;

        Action closeAction = null;
        Action<Model.MissionInfo> onClickChallenge;

        /// <summary>
        /// Tells OnClosed whether the close came from the Challenge button or from some other path.
        /// </summary>
        bool isClickChallenge = false;

        /// <summary>
        /// Built once in the constructor, so later changes to info.ChallengeInfo.EnableChallenge do
        /// not show or hide the button.
        /// </summary>
        private readonly PopupContentButton[] buttonTypes;
        public MissionDetailContent(Model.MissionInfo info, Action<Model.MissionInfo> onClickChallenge)
        {
            this.info = info;
            this.onClickChallenge = onClickChallenge;
            buttonTypes = new PopupContentButton[2];
            // Only the first slot can be a button. For example, when EnableChallenge is false,
            // both slots are None and the popup has no buttons.
            buttonTypes[0] = info.ChallengeInfo.EnableChallenge ? PopupContentButton.Positive : PopupContentButton.None;
            buttonTypes[1] = PopupContentButton.None;
        }

        public override string TitleKey { get { return "UI_TITLE_MISSION_DETAIL"; } }
        public override string ContentPath { get { return "Parts/Mission/MissionDetailParts"; } }
        /// <summary>
        /// The width uses the base ParentWidth of 544, giving 544 by 336.
        /// </summary>
        public override Vector2 Size { get { return new Vector2(ParentWidth, 336); } }
        public override RectOffset Padding { get { return new RectOffset(0, 0, 20, 42); } }
        public override PopupContentColor Color { get { return PopupContentColor.Red; } }
        public override PopupContentButton[] ButtonTypes { get { return buttonTypes; } }
        /// <summary>
        /// The first button uses the Middle size to fit the challenge label. The empty second slot
        /// keeps Normal.
        /// </summary>
        public override PopupContentButtonSize[] ButtonSizeTypes { get { return new PopupContentButtonSize[] { PopupContentButtonSize.Middle, PopupContentButtonSize.Normal }; } }
        public override string[] ButtonTexts { get { return new string[] { "UI_BUTTON_CHALLENGE", string.Empty }; } }
        public override ButtonSoundType[] ButtonSoundTypes
        {
            get
            {
                return new ButtonSoundType[]
                {
                    ButtonSoundType.Ok,
                    ButtonSoundType.None,
                };
            }
        }

        public override void Initialize(BasePopupParts parts)
        {
            base.Initialize(parts);
            closeAction = parts.Close;
            content = contentObj.GetComponent<MissionDetailParts>();
            content.Initialize(info);
        }

        public override void OnButton1Click()
        {
            // The flag must be set before closing, because OnClosed reads it.
            isClickChallenge = true;
            closeAction.SafeInvoke();
        }

        public override void OnClosed()
        {
            // The base parts are disposed first, so the challenge handler runs after the popup's
            // view is gone.
            base.OnClosed();
            if (isClickChallenge)
            {
                onClickChallenge.SafeInvoke(info);
            }
            // Reset on every close, so a later close that is not triggered by the button does not
            // fire the handler again.
            isClickChallenge = false;
        }
    }
}
