/*
 * Wraps the pooled loading animation. The constructor takes the animation object, parents it at
 * full scale or 0.7 scale, and draws a random delay between 10 and 20 seconds. The owner calls
 * OnUpdate every frame. When the delay runs out, the special trigger fires and a new delay is
 * drawn. Destroy returns the object to the pool and drops the reference.
 */
using UnityEngine;
using Random = UnityEngine.Random;

namespace Product.View.Parts
{
    public class LoadingAnimationParts
    {
        const string SpAnimationTrigger = "FlyHigh";

        static readonly float[] nextRandomTime = { 10f, 20f };

        static readonly Vector3 SmallSize = new Vector3(0.7f, 0.7f, 1.0f);

        readonly Animator loadingAnimator;

        GameObject animationObj;

        float nextSpAnimeTime;

        public LoadingAnimationParts(Transform parent, bool isSmall)
        {
            animationObj = ResourceManager.GetSync<GameObject>("anim_loading|LoadingAnimation", ResourceCacheKey.Common);
            loadingAnimator = animationObj.GetComponent<Animator>();

            var trans = animationObj.transform;
            trans.SetParent(parent, false);
            trans.localScale = isSmall ? SmallSize : Vector3.one;
            // Float Random.Range returns a value between 10 and 20, both ends included.
            nextSpAnimeTime = Random.Range(nextRandomTime[0], nextRandomTime[1]);
        }

        public void OnUpdate()
        {
            // The delay counts down by frame time. With a 12.5 s delay at 60 fps, the trigger
            // fires after about 750 frames. While the owner skips OnUpdate, the countdown pauses.
            nextSpAnimeTime -= Time.deltaTime;
            if (nextSpAnimeTime > 0f)
            {
                return;
            }
            loadingAnimator.SetTrigger(SpAnimationTrigger);
            nextSpAnimeTime = Random.Range(nextRandomTime[0], nextRandomTime[1]);
        }

        public void Destroy()
        {
            ResourceManager.ReturnRecyclePool(animationObj);
            animationObj = null;
        }
    }
}
