/*
 * Provides overloads for fading, colouring, blinking, moving, scaling, shaking and resizing UI
 * elements; each fills in trailing arguments of the full tween method and returns the tween it
 * builds. None of them does any work of its own, so how and when a tween runs is decided wholly by
 * the full forms. Changing a default here changes every caller of that short form at once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UIアニメーションの省略形
/// </summary>
/// <remarks>
/// Shorter forms of the tweens in UIAnimationExtentions, for callers that leave out the trailing
/// delay, ease or completion callback. A left-out delay is 0, a left-out ease is Linear, a
/// left-out callback is none, and a left-out time is DefaultTime. Each form passes straight on
/// to the full one, so the tween is made the same way (id 1, not yet playing).
/// </remarks>
public static class UIAnimationShortcutExtentions
{
    /// <summary>
    /// 時間を省略した時のアニメーション時間（秒）
    /// </summary>
    public const float DefaultTime = 0.25f;

    #region Fade (Graphic)

    /// <summary>
    /// With only the end points given, the fade runs for DefaultTime; FadeFromTo(0f, 1f) fades in
    /// over 0.25 s with no delay.
    /// </summary>
    public static AbstractGoTween FadeFromTo(this Graphic self, float start, float end)
    {
        return self.FadeFromTo(start, end, DefaultTime, 0f, GoEaseType.Linear, null);
    }

    public static AbstractGoTween FadeFromTo(this Graphic self, float start, float end, float time)
    {
        return self.FadeFromTo(start, end, time, 0f, GoEaseType.Linear, null);
    }

    public static AbstractGoTween FadeFromTo(this Graphic self, float start, float end, float time, GoEaseType ease)
    {
        return self.FadeFromTo(start, end, time, 0f, ease, null);
    }

    /// <summary>
    /// Overloads are chosen by type: a float fourth argument is taken as the delay, and a
    /// GoEaseType fourth argument as the ease.
    /// </summary>
    public static AbstractGoTween FadeFromTo(this Graphic self, float start, float end, float time, float delay, GoEaseType ease)
    {
        return self.FadeFromTo(start, end, time, delay, ease, null);
    }

    /// <summary>
    /// 完了コールバックと遅延を名前付きで指定する形
    /// </summary>
    public static AbstractGoTween FadeFromTo(this Graphic self, float start, float end, float time, Action<AbstractGoTween> onComplete, float delayTime = 0f)
    {
        // Unlike the other forms, the callback comes before the delay and the ease is fixed at
        // Linear. The optional delayTime goes into the delay slot of the full form.
        return self.FadeFromTo(start, end, time, delayTime, GoEaseType.Linear, onComplete);
    }

    /// <summary>
    /// No FadeTo overload here uses DefaultTime, so a time is always required.
    /// </summary>
    public static AbstractGoTween FadeTo(this Graphic self, float end, float time)
    {
        return self.FadeTo(end, time, 0f, GoEaseType.Linear, null);
    }

    public static AbstractGoTween FadeTo(this Graphic self, float end, float time, GoEaseType ease)
    {
        return self.FadeTo(end, time, 0f, ease, null);
    }

    #endregion

    #region Fade (CanvasGroup)

    /// <summary>
    /// The CanvasGroup forms mirror the Graphic ones, but CanvasGroup has no callback-and-delay
    /// form here, so a callback needs the full method.
    /// </summary>
    public static AbstractGoTween FadeFromTo(this CanvasGroup self, float start, float end)
    {
        return self.FadeFromTo(start, end, DefaultTime, 0f, GoEaseType.Linear, null);
    }

    public static AbstractGoTween FadeFromTo(this CanvasGroup self, float start, float end, float time)
    {
        return self.FadeFromTo(start, end, time, 0f, GoEaseType.Linear, null);
    }

    public static AbstractGoTween FadeFromTo(this CanvasGroup self, float start, float end, float time, GoEaseType ease)
    {
        return self.FadeFromTo(start, end, time, 0f, ease, null);
    }

    public static AbstractGoTween FadeFromTo(this CanvasGroup self, float start, float end, float time, float delay, GoEaseType ease)
    {
        return self.FadeFromTo(start, end, time, delay, ease, null);
    }

    public static AbstractGoTween FadeTo(this CanvasGroup self, float end, float time)
    {
        return self.FadeTo(end, time, 0f, GoEaseType.Linear, null);
    }

    public static AbstractGoTween FadeTo(this CanvasGroup self, float end, float time, GoEaseType ease)
    {
        return self.FadeTo(end, time, 0f, ease, null);
    }

    #endregion

    #region Color (Graphic)

    /// <summary>
    /// The colour forms always take an explicit delay; only the ease and callback are filled in.
    /// </summary>
    public static AbstractGoTween ColorTo(this Graphic self, Color end, float time, float delay)
    {
        return self.ColorTo(end, time, delay, GoEaseType.Linear, null);
    }

    public static AbstractGoTween ColorTo(this Graphic self, Color end, float time, float delay, GoEaseType ease)
    {
        return self.ColorTo(end, time, delay, ease, null);
    }

    public static AbstractGoTween ColorFromTo(this Graphic self, Color start, Color end, float time, float delay, GoEaseType ease)
    {
        return self.ColorFromTo(start, end, time, delay, ease, null);
    }

    /// <summary>
    /// 点滅（待ち時間なし、等速）
    /// </summary>
    public static AbstractGoTween Blink(this Graphic self, float start, float end, float time)
    {
        // The full Blink called here takes a delay and an ease but no callback, so this form
        // passes only 0 and Linear.
        return self.Blink(start, end, time, 0f, GoEaseType.Linear);
    }

    #endregion

    #region Transform

    public static AbstractGoTween LocalMoveTo(this Transform self, Vector3 end)
    {
        // The full Transform move and scale methods take no delay, so these forms fill in only the
        // time, ease or callback. This one also uses DefaultTime.
        return self.LocalMoveTo(end, DefaultTime, GoEaseType.Linear, null);
    }

    public static AbstractGoTween LocalMoveTo(this Transform self, Vector3 end, float time, GoEaseType ease)
    {
        return self.LocalMoveTo(end, time, ease, null);
    }

    public static AbstractGoTween LocalMoveFromTo(this Transform self, Vector3 start, Vector3 end, float time, GoEaseType ease)
    {
        return self.LocalMoveFromTo(start, end, time, ease, null);
    }

    public static AbstractGoTween LocalScaleTo(this Transform self, Vector3 end, float time)
    {
        return self.LocalScaleTo(end, time, GoEaseType.Linear, null);
    }

    public static AbstractGoTween LocalScaleTo(this Transform self, Vector3 end, float time, GoEaseType ease)
    {
        return self.LocalScaleTo(end, time, ease, null);
    }

    /// <summary>
    /// 完了コールバックを名前付きで指定する形
    /// </summary>
    public static AbstractGoTween LocalScaleTo(this Transform self, Vector3 end, float time, Action<AbstractGoTween> onComplete)
    {
        // The callback is given but the ease is fixed at Linear; to pass both, call the full form.
        return self.LocalScaleTo(end, time, GoEaseType.Linear, onComplete);
    }

    public static AbstractGoTween LocalScaleFromTo(this Transform self, Vector3 start, Vector3 end, float time)
    {
        return self.LocalScaleFromTo(start, end, time, GoEaseType.Linear, null);
    }

    public static AbstractGoTween LocalScaleFromTo(this Transform self, Vector3 start, Vector3 end, float time, GoEaseType ease)
    {
        return self.LocalScaleFromTo(start, end, time, ease, null);
    }

    public static AbstractGoTween Shake(this Transform self, Vector3 magnitude, GoShakeType shakeType, int frameMod, bool isLocal, float time, GoEaseType ease)
    {
        // Only the callback is left out; magnitude, shakeType, frameMod, isLocal, time and ease
        // all pass through unchanged.
        return self.Shake(magnitude, shakeType, frameMod, isLocal, time, ease, null);
    }

    #endregion

    #region RectTransform

    /// <summary>
    /// As with colours, the anchored move forms keep the delay and fill in a Linear ease with no
    /// callback.
    /// </summary>
    public static AbstractGoTween AnchoredMoveFromTo(this RectTransform self, Vector2 start, Vector2 end, float time, float delay)
    {
        return self.AnchoredMoveFromTo(start, end, time, delay, GoEaseType.Linear, null);
    }

    public static AbstractGoTween AnchoredMoveTo(this RectTransform self, Vector2 end, float time, float delay)
    {
        return self.AnchoredMoveTo(end, time, delay, GoEaseType.Linear, null);
    }

    /// <summary>
    /// AnchoredPositionTo and AnchoredPositionFromTo are separate full methods from the
    /// AnchoredMove ones and take no delay, so these forms pass the ease through instead.
    /// </summary>
    public static AbstractGoTween AnchoredPositionTo(this RectTransform self, Vector2 end, float time, GoEaseType ease)
    {
        return self.AnchoredPositionTo(end, time, ease, null);
    }

    public static AbstractGoTween AnchoredPositionFromTo(this RectTransform self, Vector2 start, Vector2 end, float time, GoEaseType ease)
    {
        return self.AnchoredPositionFromTo(start, end, time, ease, null);
    }

    /// <summary>
    /// The size tweens also take no delay; a left-out ease is Linear.
    /// </summary>
    public static AbstractGoTween SizeDeltaFromTo(this RectTransform self, Vector2 start, Vector2 end, float time)
    {
        return self.SizeDeltaFromTo(start, end, time, GoEaseType.Linear, null);
    }

    public static AbstractGoTween SizeDeltaFromTo(this RectTransform self, Vector2 start, Vector2 end, float time, GoEaseType ease)
    {
        return self.SizeDeltaFromTo(start, end, time, ease, null);
    }

    #endregion
}
