/*
 * Builds tweens for UI graphics, transforms, audio and plain values as extension methods. Almost
 * every builder follows one pattern: resolve an easing function from GoEaseType, then configure a
 * GoTweenConfig. Its onBegin snaps the property to the start value, and its onUpdate sets the
 * property to a lerp between start and end at easeFunc(elapsed, 0, 1, duration). The config is
 * wrapped in a GoTween whose completion forwards to the caller through SafeInvoke. The "To"
 * overloads read the current value at call time and forward to the matching "FromTo" overload.
 * Visual tweens take id 1 and sound fades id 2. Nothing here keeps the returned tween; callers
 * hold it and can finish or drop it with CompleteImmediate and SafeDestroy.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using System;

public static class UIAnimationExtentions
{
    /// <summary>
    /// バッヂの点滅ツイーンを作成する.
    /// </summary>
    /// <param name="self">The self.</param>
    /// <returns></returns>
    public static AbstractGoTween BadgeBlink(this Graphic self)
    {
        // Alpha swings between 0.35 and 1.0 over 0.5 s per pass with linear easing and no pause
        // between passes.
        const float START = 0.35f;
        const float END = 1.0f;
        const float TIME = 0.5f;
        const float DELAY = 0f;
        var ease = GoEaseType.Linear;
        // Returns the whole chain built by Blink, so stopping or destroying it stops the loop, not
        // only the inner fade.
        return self.Blink(START, END, TIME, DELAY, ease);
    }

    /// <summary>
    /// ストーリー既読判定テキストの点滅ツイーンを作成する.
    /// </summary>
    /// <param name="self">The self.</param>
    /// <returns></returns>
    public static AbstractGoTween StoryReadTextBlink(this Graphic self)
    {
        // Slower than BadgeBlink: 1 s per pass with QuadOut easing, and DELAY goes to Blink's
        // period, a 1.5 s wait after each pass rather than before the first.
        const float START = 0.35f;
        const float END = 1.0f;
        const float TIME = 1.0f;
        const float DELAY = 1.5f;
        var ease = GoEaseType.QuadOut;
        return self.Blink(START, END, TIME, DELAY, ease);
    }

    /// <summary>
    /// 点滅ツイーンを作成する.
    /// </summary>
    /// <param name="self">The self.</param>
    /// <param name="start">The start.</param>
    /// <param name="end">The end.</param>
    /// <param name="time">The time.</param>
    /// <param name="period">The period.</param>
    /// <param name="ease">The ease.</param>
    /// <returns></returns>
    public static AbstractGoTween Blink(this Graphic self, float start, float end, float time, float period, GoEaseType ease)
    {
        // period is not a start delay: it becomes the wait appended after the tween in the chain,
        // so each loop runs the fade and then holds. Id 1 and the iteration count of -1 with
        // PingPong are set on the chain's collection config, not on the inner tween.
        var easeFunc = GoTweenUtils.easeFunctionForType(ease);

        // コレクションを作る
        var tweenCollectionConfig = new GoTweenCollectionConfig()
            .setId(1)
            // ループ
            .setIterations(-1, GoLoopType.PingPong);

        // パラメータ設定
        var param = new GoTweenConfig()
            .onBegin((tw) =>
            {
                // Color is a struct, so the copy is edited and written back; this sets alpha to
                // start and leaves RGB as they are.
                var color = self.color;
                color.a = start;
                self.color = color;
            })
            .onUpdate((tw) =>
            {
                // The inner tween reverses its own easing on odd passes: (int)(elapsed / duration)
                // counts finished passes, and odd counts use 1 minus the eased value. It uses
                // tw.duration, one pass, where the other builders use totalDuration. Example:
                // duration 0.5, linear, elapsed 0.7 gives pass 1, remainder 0.2, eased 0.4, diff
                // 0.6, so alpha is Lerp(0.35, 1.0, 0.6) = 0.74.
                var diff = (int)(tw.totalElapsedTime / tw.duration) % 2 == 0
                ? easeFunc(tw.totalElapsedTime % tw.duration, 0f, 1f, tw.duration)
                : 1.0f - easeFunc(tw.totalElapsedTime % tw.duration, 0f, 1f, tw.duration);
                var color = self.color;
                // Mathf.Lerp clamps its factor to 0..1, so overshooting eases cannot push alpha
                // past start or end.
                color.a = Mathf.Lerp(start, end, diff);
                self.color = color;
            });

        // チェインを使って、間に待ちをいれる
        return new GoTweenChain(tweenCollectionConfig)
            .append(new GoTween(self, time, param))
            .appendDelay(period);
    }

    /// <summary>
    /// コンポーネントが持っているカラーを更新.
    /// </summary>
    /// <param name="self">The self.</param>
    /// <param name="end">最終位置.</param>
    /// <param name="time">時間.</param>
    /// <param name="delay">遅延時間.</param>
    /// <param name="ease">補間関数.</param>
    /// <param name="onCompleteCallback">完了コールバック.</param>
    public static AbstractGoTween EffectColorTo(this Product.UI.Component.GraphicColorGroup self, Color end, float time, float delay, GoEaseType ease, Action<AbstractGoTween> onCompleteCallback)
    {
        // The start color is read when the method is called, not when the tween begins, and no
        // onBegin resets it. During the delay EffectColor keeps its value; if other code changes
        // it meanwhile, the first update jumps back toward this captured start.
        Color start = self.EffectColor;
        var easeFunc = GoTweenUtils.easeFunctionForType(ease);
        var tweenConfig = new GoTweenConfig()
        // デフォルトアニメーションのみID管理する対象にする
            .setId(1)
            .setDelay(delay)
            .onUpdate((AbstractGoTween tw) =>
            {
                // Passing 0 and 1 as begin and change makes easeFunc yield a fraction of
                // totalElapsedTime over totalDuration, which Color.Lerp clamps to 0..1.
                self.EffectColor = Color.Lerp(start, end, easeFunc(tw.totalElapsedTime, 0, 1, tw.totalDuration));
            });

        return new GoTween(self, time, tweenConfig, (p) =>
        {
            onCompleteCallback.SafeInvoke(p);
        });
    }

    public static AbstractGoTween ColorTo(this Graphic self, Color end, float time, float delay, GoEaseType ease, Action<AbstractGoTween> onCompleteCallback)
    {
        // Same capture rule as EffectColorTo: start is the color at call time, and all four
        // channels are interpolated together.
        Color start = self.color;
        var easeFunc = GoTweenUtils.easeFunctionForType(ease);
        var tweenConfig = new GoTweenConfig()
        // デフォルトアニメーションのみID管理する対象にする
            .setId(1)
            .setDelay(delay)
            .onUpdate((AbstractGoTween tw) =>
            {
                self.color = Color.Lerp(start, end, easeFunc(tw.totalElapsedTime, 0, 1, tw.totalDuration));
            });

        return new GoTween(self, time, tweenConfig, (p) =>
        {
            onCompleteCallback.SafeInvoke(p);
        });
    }

    public static AbstractGoTween ColorFromTo(this Graphic self, Color start, Color end, float time, float delay, GoEaseType ease, Action<AbstractGoTween> onCompleteCallback)
    {
        var easeFunc = GoTweenUtils.easeFunctionForType(ease);
        var tweenConfig = new GoTweenConfig()
        // デフォルトアニメーションのみID管理する対象にする
            .setId(1)
            .setDelay(delay)
            .onBegin((tw) =>
            {
                // Unlike ColorTo, onBegin snaps to start, so the graphic jumps to start when the
                // tween begins instead of easing from whatever color it had.
                self.color = start;
            })
            .onUpdate((AbstractGoTween tw) =>
            {
                self.color = Color.Lerp(start, end, easeFunc(tw.totalElapsedTime, 0, 1, tw.totalDuration));
            });

        return new GoTween(self, time, tweenConfig, (p) =>
        {
            onCompleteCallback.SafeInvoke(p);
        });
    }

    public static AbstractGoTween FadeFromTo(this CanvasGroup self, float start, float end, float time, float delay, GoEaseType ease, System.Action<AbstractGoTween> onCompleteCallback)
    {
        var easeFunc = GoTweenUtils.easeFunctionForType(ease);
        var tweenConfig = new GoTweenConfig()
        // デフォルトアニメーションのみID管理する対象にする
            .setId(1)
            .setDelay(delay)
            .onBegin((tw) =>
            {
                // CanvasGroup alpha fades every graphic under the group at once, whereas the
                // Graphic overloads below change one graphic's color alpha.
                self.alpha = start;
            })
            .onUpdate((tw) =>
            {
                self.alpha = Mathf.Lerp(start, end, easeFunc(tw.totalElapsedTime, 0, 1, tw.totalDuration));
            });
        return new GoTween(self, time, tweenConfig, (a) =>
        {
            onCompleteCallback.SafeInvoke(a);
        });

    }

    public static AbstractGoTween FadeFromTo(this CanvasGroup self, float start, float end, float time, GoEaseType ease, System.Action<AbstractGoTween> onCompleteCallback)
    {
        return self.FadeFromTo(start, end, time, 0f, ease, onCompleteCallback);
    }

    public static AbstractGoTween FadeTo(this CanvasGroup self, float end, float time, GoEaseType ease, System.Action<AbstractGoTween> onCompleteCallback)
    {
        // Start is the group's alpha at the moment of the call, not when the tween begins.
        return self.FadeFromTo(self.alpha, end, time, 0f, ease, onCompleteCallback);
    }

    public static AbstractGoTween FadeTo(this CanvasGroup self, float end, float time, float delay, GoEaseType ease, System.Action<AbstractGoTween> onCompleteCallback)
    {
        // With a delay the start is still read now, so onBegin restores this value even if the
        // alpha changed during the delay.
        return self.FadeFromTo(self.alpha, end, time, delay, ease, onCompleteCallback);
    }

    #region Graphic
    public static AbstractGoTween FadeFromTo(this Graphic self, float start, float end, float time, float delay, GoEaseType ease, System.Action<AbstractGoTween> onCompleteCallback)
    {
        var easeFunc = GoTweenUtils.easeFunctionForType(ease);
        var tweenConfig = new GoTweenConfig()
        // デフォルトアニメーションのみID管理する対象にする
            .setId(1)
            .setDelay(delay)
            .onBegin((tw) =>
            {
                var color = self.color;
                color.a = start;
                self.color = color;
            })
            .onUpdate((tw) =>
            {
                // Only the alpha channel changes; RGB are reread from self.color on every update,
                // so a color change made by other code while the fade runs is kept.
                var color = self.color;
                color.a = Mathf.Lerp(start, end, easeFunc(tw.totalElapsedTime, 0, 1, tw.totalDuration));
                self.color = color;
            });
        return new GoTween(self, time, tweenConfig, (a) =>
        {
            onCompleteCallback.SafeInvoke(a);
        });
    }

    public static AbstractGoTween FadeFromTo(this Graphic self, float start, float end, float time, GoEaseType ease, System.Action<AbstractGoTween> onCompleteCallback)
    {
        return self.FadeFromTo(start, end, time, 0f, ease, onCompleteCallback);
    }


    public static AbstractGoTween FadeTo(this Graphic self, float end, float time, GoEaseType ease, System.Action<AbstractGoTween> onCompleteCallback)
    {
        // The start is color.a at call time, so a FadeTo queued behind another fade starts from
        // the alpha before that other fade runs, not from where it ends.
        return self.FadeFromTo(self.color.a, end, time, 0f, ease, onCompleteCallback);
    }

    public static AbstractGoTween FadeTo(this Graphic self, float end, float time, float delay, GoEaseType ease, System.Action<AbstractGoTween> onCompleteCallback)
    {
        return self.FadeFromTo(self.color.a, end, time, delay, ease, onCompleteCallback);
    }
    #endregion

    #region RectTransform Position
    // localPosition移動のアニメーション
    public static AbstractGoTween LocalMoveFromTo(this RectTransform self, Vector3 start, Vector3 end, float time, GoEaseType ease, System.Action<AbstractGoTween> onCompleteCallback)
    {
        // RectTransform.transform is the same object, so this only selects the Transform overload;
        // the local move builders have no delay parameter.
        return self.transform.LocalMoveFromTo(start, end, time, ease, onCompleteCallback);
    }

    // localPosition移動のアニメーション
    public static AbstractGoTween LocalMoveTo(this RectTransform self, Vector3 end, float time, GoEaseType ease, System.Action<AbstractGoTween> onCompleteCallback)
    {
        return self.transform.LocalMoveTo(end, time, ease, onCompleteCallback);
    }

    // localPosition移動のアニメーション
    public static AbstractGoTween LocalMoveTo(this Transform self, Vector3 end, float time, GoEaseType ease, System.Action<AbstractGoTween> onCompleteCallback)
    {
        return self.transform.LocalMoveFromTo(self.localPosition, end, time, ease, onCompleteCallback);
    }

    // localPosition移動のアニメーション
    public static AbstractGoTween LocalMoveFromTo(this Transform self, Vector3 start, Vector3 end, float time, GoEaseType ease, System.Action<AbstractGoTween> onCompleteCallback)
    {
        var easeFunc = GoTweenUtils.easeFunctionForType(ease);
        var tweenConfig = new GoTweenConfig()
        // デフォルトアニメーションのみID管理する対象にする
            .setId(1)
            .onBegin((tw) =>
            {
                self.localPosition = start;
            })
            .onUpdate((tw) =>
            {
                // Vector3.Lerp clamps the eased factor to 0..1, so eases that overshoot 1 stop at
                // end instead of passing it.
                self.localPosition = Vector3.Lerp(start, end, easeFunc(tw.totalElapsedTime, 0, 1, tw.totalDuration));
            });
        return new GoTween(self, time, tweenConfig, (a) =>
        {
            onCompleteCallback.SafeInvoke(a);
        });
    }

    // AnchorPos移動のアニメーション
    public static AbstractGoTween AnchoredPositionTo(this RectTransform self, Vector2 end, float time, GoEaseType ease, System.Action<AbstractGoTween> onCompleteCallback = null)
    {
        // Unlike most builders here, the completion callback is optional and defaults to null;
        // there is no delay parameter, which AnchoredMoveTo adds.
        return self.AnchoredPositionFromTo(self.anchoredPosition, end, time, ease, onCompleteCallback);
    }

    // AnchorPos移動のアニメーション
    public static AbstractGoTween AnchoredPositionFromTo(this RectTransform self, Vector2 start, Vector2 end, float time, GoEaseType ease, System.Action<AbstractGoTween> onCompleteCallback = null)
    {
        var easeFunc = GoTweenUtils.easeFunctionForType(ease);
        var tweenConfig = new GoTweenConfig()
        // デフォルトアニメーションのみID管理する対象にする
            .setId(1)
            .onBegin((tw) =>
            {
                self.anchoredPosition = start;
            })
            .onUpdate((tw) =>
            {
                self.anchoredPosition = Vector2.Lerp(start, end, easeFunc(tw.totalElapsedTime, 0, 1, tw.totalDuration));
            });
        return new GoTween(self, time, tweenConfig, (p) =>
        {
            onCompleteCallback.SafeInvoke(p);
        });
    }

    // このTransformのアンカーの最小値を変化させるアニメーション
    public static AbstractGoTween AnchorMinTo(this RectTransform self, Vector2 end, float time, GoEaseType ease, System.Action<AbstractGoTween> onCompleteCallback)
    {
        // Only anchorMin is animated; AnchorMaxFromTo handles the other corner, and the two can
        // run as separate tweens on the same RectTransform.
        return self.AnchorMinFromTo(self.anchorMin, end, time, ease, onCompleteCallback);
    }

    // このTransformのアンカーの最小値を変化させるアニメーション
    public static AbstractGoTween AnchorMinFromTo(this RectTransform self, Vector2 start, Vector2 end, float time, GoEaseType ease, System.Action<AbstractGoTween> onCompleteCallback)
    {
        var easeFunc = GoTweenUtils.easeFunctionForType(ease);
        var tweenConfig = new GoTweenConfig()
        // デフォルトアニメーションのみID管理する対象にする
            .setId(1)
            .onBegin((tw) =>
            {
                self.anchorMin = start;
            })
            .onUpdate((tw) =>
            {
                self.anchorMin = Vector2.Lerp(start, end, easeFunc(tw.totalElapsedTime, 0, 1, tw.totalDuration));
            });
        return new GoTween(self, time, tweenConfig, (p) =>
        {
            onCompleteCallback.SafeInvoke(p);
        });
    }

    // このTransformのアンカーの最大値を変化させるアニメーション
    public static AbstractGoTween AnchorMaxTo(this RectTransform self, Vector2 end, float time, GoEaseType ease, System.Action<AbstractGoTween> onCompleteCallback)
    {
        return self.AnchorMaxFromTo(self.anchorMax, end, time, ease, onCompleteCallback);
    }

    // このTransformのアンカーの最大値を変化させるアニメーション
    public static AbstractGoTween AnchorMaxFromTo(this RectTransform self, Vector2 start, Vector2 end, float time, GoEaseType ease, System.Action<AbstractGoTween> onCompleteCallback)
    {
        var easeFunc = GoTweenUtils.easeFunctionForType(ease);
        var tweenConfig = new GoTweenConfig()
        // デフォルトアニメーションのみID管理する対象にする
            .setId(1)
            .onBegin((tw) =>
            {
                self.anchorMax = start;
            })
            .onUpdate((tw) =>
            {
                self.anchorMax = Vector2.Lerp(start, end, easeFunc(tw.totalElapsedTime, 0, 1, tw.totalDuration));
            });
        return new GoTween(self, time, tweenConfig, (p) =>
        {
            onCompleteCallback.SafeInvoke(p);
        });
    }
    #endregion

    #region Shake
    // shakePos移動のアニメーション
    public static AbstractGoTween Shake(this Transform self, Vector3 magnitude, GoShakeType shakeType, int frameMod, bool isLocal, float time, GoEaseType ease, Action<AbstractGoTween> onCompleteCallback)
    {
        // Shake relies on the tween config's own shake setting and setEaseType instead of an
        // onUpdate lambda, so no start value is captured or restored here.
        var tweenConfig = new GoTweenConfig().setId(1).setEaseType(ease).shake(magnitude, shakeType, frameMod, isLocal);
        // A time of zero or less switches to an iteration count of -1 with 1 s per pass instead of
        // building a zero-length tween. Example: time 0 gives repeated 1 s passes; time 0.3 gives
        // one 0.3 s pass.
        if (time <= 0)
        {
            tweenConfig.setIterations(-1);
            time = 1.0f;
        }
        return new GoTween(self, time, tweenConfig, (p) =>
        {
            onCompleteCallback.SafeInvoke(p);
        });
    }

    #endregion

    #region Rect Position

    // AnchoredPosition移動のアニメーション(start指定可能)
    public static AbstractGoTween AnchoredMoveFromTo(this RectTransform self, Vector2 start, Vector2 end, float time, float delay, GoEaseType ease, Action<AbstractGoTween> onCompleteCallback = null)
    {
        // Differs from AnchoredPositionFromTo only by the delay argument passed to setDelay.
        var easeFunc = GoTweenUtils.easeFunctionForType(ease);
        var tweenConfig = new GoTweenConfig()
            .setId(1)
            .onBegin((tw) =>
            {
                self.anchoredPosition = start;
            })
            .onUpdate((tw) =>
            {
                self.anchoredPosition = Vector2.Lerp(start, end, easeFunc(tw.totalElapsedTime, 0, 1, tw.totalDuration));
            })
            .setDelay(delay);
        return new GoTween(self, time, tweenConfig, (p) =>
        {
            onCompleteCallback.SafeInvoke(p);
        });
    }


    // AnchoredPosition移動のアニメーション(start不要)
    public static AbstractGoTween AnchoredMoveTo(this RectTransform self, Vector2 end, float time, float delay, GoEaseType ease, Action<AbstractGoTween> onCompleteCallback = null)
    {
        return self.AnchoredMoveFromTo(self.anchoredPosition, end, time, delay, ease, onCompleteCallback);
    }
    #endregion

    #region Rotation
    public static AbstractGoTween LocalRotateTo(this Transform self, Quaternion end, float time, GoEaseType ease, System.Action<AbstractGoTween> onCompleteCallback)
    {
        return self.LocalRotateFromTo(self.localRotation, end, time, 0, ease, onCompleteCallback);
    }

    public static AbstractGoTween LocalRotateTo(this Transform self, Quaternion end, float time, float delay, GoEaseType ease, System.Action<AbstractGoTween> onCompleteCallback)
    {
        // Start is read at call time even with a delay, so a rotation applied during the delay is
        // overwritten when onBegin snaps back to it.
        return self.LocalRotateFromTo(self.localRotation, end, time, delay, ease, onCompleteCallback);
    }

    public static AbstractGoTween LocalRotateFromTo(this Transform self, Quaternion start, Quaternion end, float time, GoEaseType ease, System.Action<AbstractGoTween> onCompleteCallback)
    {
        return self.LocalRotateFromTo(start, end, time, 0, ease, onCompleteCallback);
    }

    public static AbstractGoTween LocalRotateFromTo(this Transform self, Quaternion start, Quaternion end, float time, float delay, GoEaseType ease, System.Action<AbstractGoTween> onCompleteCallback)
    {
        var easeFunc = GoTweenUtils.easeFunctionForType(ease);
        var tweenConfig = new GoTweenConfig()
            .setId(1)
            .setDelay(delay)
            .onBegin((tw) =>
            {
                self.localRotation = start;
            })
            .onUpdate((tw) =>
            {
                // Quaternion.Lerp interpolates and normalizes instead of moving at constant
                // angular speed as Quaternion.Slerp does, and it clamps the factor to 0..1, so
                // large turns speed up and slow down slightly along the way.
                self.localRotation = Quaternion.Lerp(start, end, easeFunc(tw.totalElapsedTime, 0, 1, tw.totalDuration));
            });
        return new GoTween(self, time, tweenConfig, (p) =>
        {
            onCompleteCallback.SafeInvoke(p);
        });
    }
    #endregion

    #region Scale
    // スケールのツイーン
    public static AbstractGoTween LocalScaleTo(this Transform self, Vector3 end, float time, GoEaseType ease, System.Action<AbstractGoTween> onCompleteCallback)
    {
        return self.LocalScaleFromTo(self.localScale, end, time, 0, ease, onCompleteCallback);
    }

    public static AbstractGoTween LocalScaleTo(this Transform self, Vector3 end, float time, float delay, GoEaseType ease, System.Action<AbstractGoTween> onCompleteCallback)
    {
        return self.LocalScaleFromTo(self.localScale, end, time, delay, ease, onCompleteCallback);
    }

    // スケールのツイーン
    public static AbstractGoTween LocalScaleFromTo(this Transform self, Vector3 start, Vector3 end, float time, GoEaseType ease, System.Action<AbstractGoTween> onCompleteCallback)
    {
        return self.LocalScaleFromTo(start, end, time, 0, ease, onCompleteCallback);
    }

    // スケールのツイーン
    public static AbstractGoTween LocalScaleFromTo(this Transform self, Vector3 start, Vector3 end, float time, float delay, GoEaseType ease, System.Action<AbstractGoTween> onCompleteCallback)
    {
        var easeFunc = GoTweenUtils.easeFunctionForType(ease);
        // diffScale is computed once. Unlike the Lerp-based builders, start + diffScale * eased is
        // not clamped, so overshooting eases really go past end. Example: start (1,1,1), end
        // (2,2,2), eased 1.1 gives (2.1,2.1,2.1), and eased 0.5 gives (1.5,1.5,1.5).
        var diffScale = end - start;
        var tweenConfig = new GoTweenConfig()
        // デフォルトアニメーションのみID管理する対象にする
            .setId(1)
            .setDelay(delay)
            .onBegin((tw) =>
            {
                self.localScale = start;
            })
            .onUpdate((tw) =>
            {
                self.localScale = start + diffScale * easeFunc(tw.totalElapsedTime, 0, 1, tw.totalDuration);
            });
        return new GoTween(self, time, tweenConfig, (p) =>
        {
            onCompleteCallback.SafeInvoke(p);
        });
    }
    #endregion

    #region size

    public static AbstractGoTween SizeDeltaFromTo(this RectTransform self, Vector2 start, Vector2 end, float time, GoEaseType ease, Action<AbstractGoTween> onCompleteCallback)
    {
        return self.SizeDeltaFromTo(start, end, time, 0f, ease, onCompleteCallback);
    }

    public static AbstractGoTween SizeDeltaFromTo(this RectTransform self, Vector2 start, Vector2 end, float time, float delay, GoEaseType ease, Action<AbstractGoTween> onCompleteCallback)
    {
        var easeFunc = GoTweenUtils.easeFunctionForType(ease);
        var tweenConfig = new GoTweenConfig()
        // デフォルトアニメーションのみID管理する対象にする
            .setId(1)
            .setDelay(delay)
            .onBegin((tw) =>
            {
                self.sizeDelta = start;
            })
            .onUpdate((tw) =>
            {
                // sizeDelta is the size relative to the anchors, so with stretched anchors these
                // values are added to the size taken from the parent rather than being an absolute
                // size.
                self.sizeDelta = Vector2.Lerp(start, end, easeFunc(tw.totalElapsedTime, 0, 1, tw.totalDuration));
            });
        return new GoTween(self, time, tweenConfig, (p) =>
        {
            onCompleteCallback.SafeInvoke(p);
        });
    }
    #endregion

    #region Sound
    // サウンドのフェードアニメーション
    public static AbstractGoTween SoundFade(this AudioMixer self, string paramName, float startVal, float endVal, float time, GoEaseType ease, System.Action<AbstractGoTween> onCompleteCallback)
    {
        // paramName must name a parameter exposed on the AudioMixer; the raw lerped value goes to
        // SetFloat, so startVal and endVal are in that parameter's own units.
        var easeFunc = GoTweenUtils.easeFunctionForType(ease);
        var tweenConfig = new GoTweenConfig()
        // デフォルトアニメーションのみID管理する対象にする
            .setId(2)
            .onBegin((tw) =>
            {
                self.SetFloat(paramName, startVal);
            })
            .onUpdate((tw) =>
            {
                self.SetFloat(paramName, Mathf.Lerp(startVal, endVal, easeFunc(tw.totalElapsedTime, 0, 1, tw.totalDuration)));
            });
        return new GoTween(self, time, tweenConfig, (p) =>
        {
            onCompleteCallback.SafeInvoke(p);
        });
    }

    // サウンドのフェードアニメーション
    public static AbstractGoTween SoundFade(this AudioSource self, float startVal, float endVal, float time, GoEaseType ease, System.Action<AbstractGoTween> onCompleteCallback)
    {
        var easeFunc = GoTweenUtils.easeFunctionForType(ease);
        var tweenConfig = new GoTweenConfig()
        // デフォルトアニメーションのみID管理する対象にする
            .setId(2)
            .onBegin((tw) =>
            {
                // AudioSource.volume is a 0..1 gain; the value is interpolated linearly with the
                // ease shaping the curve, and Mathf.Lerp keeps it between startVal and endVal.
                self.volume = startVal;
            })
            .onUpdate((tw) =>
            {
                self.volume = Mathf.Lerp(startVal, endVal, easeFunc(tw.totalElapsedTime, 0, 1, tw.totalDuration));
            });
        return new GoTween(self, time, tweenConfig, (p) =>
        {
            onCompleteCallback.SafeInvoke(p);
        });
    }
    #endregion
   
    #region Etc
    /// <summary>
    /// 値を増減させる.
    /// </summary>
    /// <param name="self">The self.</param>
    /// <param name="start">The start.</param>
    /// <param name="end">The end.</param>
    /// <param name="time">The time.</param>
    /// <param name="delay">The delay.</param>
    /// <param name="onUpdate">The on update.</param>
    /// <returns></returns>
    public static AbstractGoTween ValueFromTo(this UnityEngine.Object self, int start, int end, float time, float delay, Action<int> onUpdate, GoEaseType ease = GoEaseType.Linear, Action<AbstractGoTween> onCompleteCallback = null)
    {
        // The int overload runs the float overload from 0 to 1 and scales addValue by that
        // fraction. Example: start 10, end 0, fraction 0.35 gives 10 + (int)(-3.5) = 7, since the
        // cast truncates toward zero.
        var addValue = end - start;
        return self.ValueFromTo(0f, 1f, time, delay, (val) =>
        {
            onUpdate(start + (int)(addValue * val));
        }, ease, (tw) =>
        {
            // Truncation can leave the last update short of end, so completion calls onUpdate(end)
            // before the caller's callback; onUpdate is invoked directly and must be non-null.
            onUpdate(end);
            onCompleteCallback.SafeInvoke(tw);
        });
    }

    /// <summary>
    /// 値を増減させる.
    /// </summary>
    /// <param name="self">The self.</param>
    /// <param name="start">The start.</param>
    /// <param name="end">The end.</param>
    /// <param name="time">The time.</param>
    /// <param name="delay">The delay.</param>
    /// <param name="onUpdate">The on update.</param>
    /// <returns></returns>
    public static AbstractGoTween ValueFromTo(this UnityEngine.Object self, float start, float end, float time, float delay, Action<float> onUpdate, GoEaseType ease = GoEaseType.Linear, Action<AbstractGoTween> onCompleteCallback = null)
    {
        // self is only the tween's target object; the value is never written to it, only passed to
        // onUpdate.
        var easeFunc = GoTweenUtils.easeFunctionForType(ease);
        var param = new GoTweenConfig()
            .setId(1)
            .onBegin((_) =>
            {
                // onBegin emits start first, so the receiver shows the start value before any
                // eased update arrives.
                onUpdate(start);
            })
            .onUpdate((tw) =>
            {
                // Mathf.Lerp clamps the eased factor, so values stay between start and end even
                // with overshooting eases.
                onUpdate(Mathf.Lerp(start, end, easeFunc(tw.totalElapsedTime, 0, 1, tw.totalDuration)));
            })
            .setDelay(delay);

        return new GoTween(self, time, param, p =>
        {
            onCompleteCallback.SafeInvoke(p);
        });
    }
    #endregion

    /// <summary>
    /// アニメーションを即完了させる.
    /// </summary>
    /// <param name="self">The self.</param>
    public static void CompleteImmediate(this AbstractGoTween self)
    {
        // Any state other than Running returns unchanged; for a running tween complete() comes
        // first, then update(0f) with no time added.
        if (self.state != GoTweenState.Running)
        {
            return;
        }
        self.complete();
        self.update(0f);
    }

    /// <summary>
    /// 安全にDestroyする.
    /// </summary>
    /// <param name="self">The self.</param>
    public static void SafeDestroy(this AbstractGoTween self)
    {
        // A null tween is skipped; otherwise destroy runs whatever state the tween is in.
        if (self == null)
        {
            return;
        }
        self.destroy();
    }
}
