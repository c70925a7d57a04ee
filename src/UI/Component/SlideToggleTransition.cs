/*
 * Slides a Transform's local position to onPosition or offPosition over 0.5 seconds with a cubic
 * ease-out when the toggle changes. Any slide still running is cancelled first. The serialized
 * positions and the horizontal flag are exposed read-only through properties.
 */
using UnityEngine;

namespace Product.UI.Component
{
    /// <summary>
    /// スライドして切り替わるToggleTransition
    /// </summary>
    public class SlideToggleTransition : BaseToggleTransition
    {
        [SerializeField]
        protected Transform Target;
        [SerializeField]
        private Vector2 onPosition;

        [SerializeField]
        private Vector2 offPosition;
        [SerializeField]
        protected bool slideHorizontal = true;

        AbstractGoTween tween;

        /// <summary>
        /// These give other code read-only access to the serialized values, which are set in the
        /// Inspector.
        /// </summary>
        public Vector2 OnPosition { get { return this.onPosition; } }
        public Vector2 OffPosition { get { return this.offPosition; } }
        public bool SlideHorizontal { get { return this.slideHorizontal; } }

        public override void OnValueChange(bool isOn)
        {
            // Destroying the old tween first stops two moves from driving the same Transform at
            // once.
            if (tween != null)
            {
                tween.destroy();
                tween = null;
            }
            base.OnValueChange(isOn);
        }

        protected override void On()
        {
            if (Target == null) return;
            tween = Target.LocalMoveTo(onPosition, 0.5f, GoEaseType.CubicOut);
            Go.addTween(tween);
        }

        protected override void Off()
        {
            if (Target == null) return;
            tween = Target.LocalMoveTo(offPosition, 0.5f, GoEaseType.CubicOut);
            Go.addTween(tween);
        }
    }
}
