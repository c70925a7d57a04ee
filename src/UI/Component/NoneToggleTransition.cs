/*
 * Switches two optional GameObjects between active and inactive when the toggle changes: on shows
 * OnTarget and hides OffTarget, and off does the reverse.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Product.UI.Component
{
    /// <summary>
    /// アクティブ切り替えのToggleTransition
    /// </summary>
    public class NoneToggleTransition : BaseToggleTransition
    {
        [SerializeField]
        protected GameObject OnTarget;
        [SerializeField]
        protected GameObject OffTarget;

        /// <summary>
        /// Calls On or Off directly without the base implementation, so the switch happens
        /// immediately with no tween.
        /// </summary>
        public override void OnValueChange(bool isOn)
        {
            if (isOn)
            {
                On();
            }
            else
            {
                Off();
            }
        }

        protected override void On()
        {
            // Either target may be left unassigned, and null ones are skipped.
            if (OnTarget != null)
            {
                OnTarget.SetActive(true);
            }

            if (OffTarget != null)
            {
                OffTarget.SetActive(false);
            }
        }

        protected override void Off()
        {
            if (OnTarget != null)
            {
                OnTarget.SetActive(false);
            }

            if (OffTarget != null)
            {
                OffTarget.SetActive(true);
            }
        }
    }
}
