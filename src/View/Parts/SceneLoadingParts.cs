/*
 * Full-screen loading cover for scene changes. Create adds it under the Effect root and starts a
 * small loading animation. Show fades the cover in over 0.5 s. Hide fades it out, then releases
 * the animation and returns the object to the pool before its callback. Update ticks the animation
 * only while no fade is running.
 */
using UnityEngine;

namespace Product.View.Parts
{
    public class SceneLoadingParts : MonoBehaviour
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
            // Skipped during a fade and after Hide has released the animation.
            if (currentTween != null || loadingAnimation == null)
            {
                return;
            }
            loadingAnimation.OnUpdate();
        }

        #endregion

        #region Public functions

        public static SceneLoadingParts Create()
        {            
            var parts = ScreenManager.AddParts<SceneLoadingParts>(ScreenRoot.Effect,  "Common/SceneLoadingParts", ResourceCacheKey.Common);
            parts.Setup();
            return parts;
        }

        public void Show(System.Action showCallback)
        {
            currentTween = root.FadeFromTo(0f, 1f, 0.5f, GoEaseType.CubicOut, tw => {
                // The fade destroys itself and clears the field, if it still holds this fade, before
                // the callback, so Update resumes and a new Show or Hide can start.
                tw.destroy();
                if (currentTween == tw)
                {
                    currentTween = null;
                }
                showCallback.SafeInvoke();
            });
            currentTween.id = 2;

            Go.addTween(currentTween);
        }

        public void Hide(System.Action hideCallback)
        {
            currentTween = root.FadeFromTo(1f, 0f, 0.5f, GoEaseType.CubicOut, tw => {
                // Hide's completion clears the tween, releases the loading animation and pools the
                // object, all before the callback runs.
                currentTween.destroy();
                currentTween = null;
                loadingAnimation.Destroy();
                loadingAnimation = null;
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
