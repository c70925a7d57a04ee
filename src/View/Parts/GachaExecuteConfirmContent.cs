/*
 * A red confirmation popup shown before a gacha draw. It displays the draw's info and whether it
 * is a single draw. On OK, it hands back the same info and flag it was built with, then closes. On
 * cancel, it just closes. Both handlers rely on closeAction, which exists only after Initialize
 * has run.
 */
using System;
using UnityEngine;

namespace Product.View.Parts
{
    public class GachaExecuteConfirmContent : PopupContentBase
    {
        private GachaExecuteConfirmParts confirmParts;
        private View.Model.GachaInfo info;
        /// <summary>
        /// Passed unchanged to both the parts and the decide callback, so the confirmed draw type
        /// is always the one shown.
        /// </summary>
        private bool isOneTime;

        Action closeAction;
        Action<Model.GachaInfo, bool> onDecideCallback;

        public GachaExecuteConfirmContent(Model.GachaInfo info, bool isOneTime, Action<Model.GachaInfo, bool> onDecideCallback)
        {
            this.info = info;
            this.isOneTime = isOneTime;
            this.onDecideCallback = onDecideCallback;
        }

        /// <summary>
        /// The height is 200 until the parts exist, then follows GachaExecuteConfirmParts.Height.
        /// The width is fixed at 544.
        /// </summary>
        public override Vector2 Size { get { return new Vector2(544.0f, (confirmParts == null) ? 200f : confirmParts.Height); } }
        public override PopupContentColor Color { get { return PopupContentColor.Red; } }

        public override string TitleKey { get { return "UI_TITLE_GACHA_EXECUTE_CONFIRM"; } }
        public override PopupContentButton[] ButtonTypes { get { return new PopupContentButton[] { PopupContentButton.Negative, PopupContentButton.Positive }; } }

        public override string[] ButtonTexts { get { return new string[] { "UI_BUTTON_CANCEL", "UI_BUTTON_OK" }; } }

        public override UI.Component.ButtonSoundType[] ButtonSoundTypes
        {
            get
            {
                return new UI.Component.ButtonSoundType[]
                {
                    UI.Component.ButtonSoundType.Cancel,
                    UI.Component.ButtonSoundType.Ok
                };
            }
        }

        public override string ContentPath { get { return "Parts/Gacha/ExecuteConfirmParts"; } }

        public override void Initialize(BasePopupParts parts)
        {
            base.Initialize(parts);
            // Set after base.Initialize and before the parts are filled in.
            parts.AnimationId = 2;

            closeAction = parts.Close;
            confirmParts = contentObj.GetComponent<GachaExecuteConfirmParts>();
            confirmParts.Initialize(info, isOneTime);
            // Redraws so that Size is re-read with the real height of the parts.
            contentBaseParts.UpdateView();
        }

        public override void OnButton1Click()
        {
            base.OnButton1Click();
            // Called directly rather than through SafeInvoke, so it depends on Initialize having
            // assigned closeAction.
            closeAction();
        }

        public override void OnButton2Click()
        {
            base.OnButton2Click();
            // The decision is reported first and the popup is closed afterwards.
            onDecideCallback.SafeInvoke(info, isOneTime);
            closeAction();
        }
    }
}
