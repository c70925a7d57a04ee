/*
 * Flashes a full-screen graphic from one color to another. Show adds the parts under a given cache
 * key and calls Reset. Reset stores the colors, duration, ease, callback and tween id, and paints
 * the start color. GetTween builds a color tween from the stored values, and Play starts it. When
 * the tween finishes it calls Clear by default, then the callback. Clear completes any running
 * tween and returns the object to the recycle pool.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Product.View.Parts
{
    /// <summary>
    /// 画面全体点滅
    /// </summary>
    public class FlashScreenParts : MonoBehaviour
    {
        #region Fields

        [SerializeField]
        private Graphic graphic;

        private AbstractGoTween tween;
        private int animationId;
        private bool isClearing;

        #endregion

        #region Methods

        private Color start;
        private Color end;
        private float duration;
        private GoEaseType easeType;
        private System.Action callback;

        public static FlashScreenParts Show(ResourceCacheKey key, Color start, Color end, float duration,
            GoEaseType easeType = GoEaseType.Linear, System.Action callback = null, int animationId = 1, ScreenRoot root = ScreenRoot.Effect)
        {
            var parts = ScreenManager.AddParts<FlashScreenParts>(root, "Common/FlashScreenParts", key);
            parts.Reset(start, end, duration, easeType, callback, animationId);
            return parts;
        }

        public FlashScreenParts Reset(Color start, Color end, float duration,
            GoEaseType easeType = GoEaseType.Linear, System.Action callback = null, int animationId = 1)
        {
            this.start = start;
            this.end = end;
            this.duration = duration;
            this.easeType = easeType;
            this.callback = callback;
            this.animationId = animationId;
            graphic.color = start;
            return this;
        }

        public AbstractGoTween GetTween(bool isAutoClear = true)
        {
            // The values are copied into locals, so the tween's completion runs the callback
            // stored now, even if Reset is called again before the tween ends.
            var start = this.start;
            var end = this.end;
            var duration = this.duration;
            var easeType = this.easeType;
            var callback = this.callback;
            var tween = graphic.ColorFromTo(start, end, duration, 0f, easeType, (tw) =>
             {
                 if(isAutoClear)
                 {
                     Clear();
                 }
                 callback.SafeInvoke();
             });
            
            tween.id = animationId;
            return tween;
        }

        public void Play()
        {
            tween = GetTween();
            Go.addTween(tween);
        }

        public void Clear()
        {
            // This flag blocks re-entry if completing the tween calls back into Clear. In that
            // case the nested call returns here, and only the outer call returns the object to the
            // pool.
            if (isClearing)
            {
                return;
            }
            isClearing = true;
            if (tween != null) 
            {
                // The field is cleared before complete, so any nested Clear sees no tween.
                var current = tween;
                tween = null;
                current.complete();
            }
            ResourceManager.ReturnRecyclePool(this.gameObject);
            isClearing = false;
        }

        #endregion
    }
}
