/*
 * A popup showing one skill's details during a quest, with Cancel and Use buttons. Cancel closes
 * it. Use checks info.CanUse at the moment of the press. If the skill can be used, it closes the
 * popup and then runs the use action. Otherwise it opens an alert about not having enough TP and
 * leaves this popup open.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Product.View.Model;
using Product.UI.Component;

namespace Product.View.Parts
{
    public class QuestSkillDetailContent : PopupContentBase
    {
        QuestSkillDetailParts content;
        Model.SkillInfo info;

        Action useAction;
        Action closeAction;

        public QuestSkillDetailContent(Model.SkillInfo info, Action useAction)
            : base()
        {
            this.info = info;
            this.useAction = useAction;
        }

        public override string ContentPath { get { return "Parts/QuestSkillDetailParts"; } }
        public override Vector2 Size { get { return new Vector2(544f, 170f); } }
        public override RectOffset Padding { get { return new RectOffset(0, 0, 20, 20); } }
        /// <summary>
        /// Returns 20, the same as the base value.
        /// </summary>
        public override float Spaceing { get { return 20f; } }
        public override PopupContentButton[] ButtonTypes { get { return new PopupContentButton[] { PopupContentButton.Negative, PopupContentButton.Positive }; } }
        public override string[] ButtonTexts { get { return new string[] { "UI_BUTTON_CANCEL", "UI_BUTTON_USE" }; } }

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

        public override void Initialize(BasePopupParts parts)
        {
            base.Initialize(parts);
            closeAction = parts.Close;
            content = contentObj.GetComponent<QuestSkillDetailParts>();
            content.Initialize(info);
        }

        public override void OnButton1Click()
        {
            base.OnButton1Click();
            closeAction.SafeInvoke();
        }

        public override void OnButton2Click()
        {
            base.OnButton2Click();

            // Checked on each press rather than at construction, so the result reflects the
            // current state of info.
            if (info.CanUse)
            {
                // Closes before the use action runs, so the skill's effect starts with this popup
                // already dismissed.
                closeAction.SafeInvoke();
                useAction.SafeInvoke();
            }
            else
            {
                // A separate alert popup on the shared popup root. This popup is not closed and
                // the use action does not run.
                PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_NOT_ENOUGH_TP", true, true);
            }
        }
    }
}
