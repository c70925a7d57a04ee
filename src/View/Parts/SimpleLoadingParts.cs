/*
 * Loading cover with an optional animation. Show and Hide each first complete any fade still
 * running, then start a 0.5 s fade in or out. Hide's completion destroys the tween and releases
 * the animation if there is one. It then returns the object to the pool and calls back. Update
 * ticks the animation only when it exists and no fade is running.
 */
using System;
using UnityEngine;

namespace Product.View.Parts
{
    public class SimpleLoadingParts : MonoBehaviour
    {
        #region Inspaector

        [SerializeField]
        private CanvasGroup root;

        [SerializeField]
        private Transform animRoot;

        #endregion

        AbstractGoTween currentTween;

        LoadingAnimationParts loadingAnimation;

        #region MonoBehaviour functions

        void Update()
        {
            if (currentTween != null || loadingAnimation == null)
            {
                return;
            }
            loadingAnimation.OnUpdate();
        }

        #endregion

        #region Public functions
        public static SimpleLoadingParts Create(bool isShowAnimation = true)
        {
            var parts = ScreenManager.AddParts<SimpleLoadingParts>(ScreenRoot.Effect, "Common/SimpleLoadingParts", ResourceCacheKey.Common);
			// Without the animation, loadingAnimation stays null, so Update does nothing and Hide
			// has nothing to release.
			if (isShowAnimation)
            {
                parts.Setup();
			}
            return parts;
        }

        public void Show(Action showCallback)
        {
            if (currentTween != null)
            {
                // The previous fade is finished before a new one starts, so two fades don't drive
                // the same group at once.
                currentTween.complete();
            }

            currentTween = root.FadeFromTo(0f, 1f, 0.5f, GoEaseType.CubicOut, tw => {
                // Checked because the field can already be null when this completion runs.
                if (currentTween != null)
                {
                    currentTween.destroy();
                    currentTween = null;
                }
                showCallback.SafeInvoke();
            });
            currentTween.id = 2;

            Go.addTween(currentTween);
        }

        public void Hide(Action hideCallback)
        {
            if (currentTween != null)
            {
                currentTween.complete();
            }

            currentTween = root.FadeFromTo(1f, 0f, 0.5f, GoEaseType.CubicOut, tw => {
                if (currentTween != null)
                {
                    currentTween.destroy();
                    currentTween = null;
                }

                // Null when Create was called without the animation.
                if (loadingAnimation != null)
				{
                    loadingAnimation.Destroy();
                    loadingAnimation = null;
				}
                // Pooled after the animation is released and before the callback.
                ResourceManager.ReturnRecyclePool(this.gameObject);
                hideCallback.SafeInvoke();
            });
            currentTween.id = 2;

            Go.addTween(currentTween);
        }

        #endregion

        #region Private functions

        void Setup()
        {
            loadingAnimation = new LoadingAnimationParts(animRoot, true);
        }

        #endregion
    }
}
