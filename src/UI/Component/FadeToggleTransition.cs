/*
 * Fades a Graphic's alpha to 1 when the toggle turns on and to 0 when it turns off, over 0.5
 * seconds with a cubic ease-out. The running tween is kept so that a new value change can cancel
 * it first.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Product.UI.Component
{
    /// <summary>
    /// フェードするToggleTransition
    /// </summary>
    public class FadeToggleTransition : BaseToggleTransition
    {
        [SerializeField]
        protected Graphic Target;

        AbstractGoTween tween;

        public override void OnValueChange(bool isOn)
        {
            // The running tween is destroyed before the base handling runs, so an interrupted fade
            // does not keep going alongside the new one.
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
            // The fade starts from the current alpha, so a toggle reversed mid-fade continues from
            // where it was instead of jumping.
            tween = Target.FadeFromTo(Target.color.a, 1f, 0.5f, GoEaseType.CubicOut);
            Go.addTween(tween);
        }

        protected override void Off()
        {
            if (Target == null) return;
            tween = Target.FadeFromTo(Target.color.a, 0f, 0.5f, GoEaseType.CubicOut);
            Go.addTween(tween);
        }
    }
}
