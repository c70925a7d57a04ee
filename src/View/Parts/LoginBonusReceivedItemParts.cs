/*
 * Plays the entrance and looping glow of the reward shown outside the login bonus calendar.
 * SetEffect nests a timeline in the parent flow that fades and scales the frame, circle and shine.
 * When the circle's first scale finishes, endless shine rotations and delayed star pulses start.
 * Destroy finishes and destroys those loops and returns every object to its starting state.
 */
using System.Collections;
using System.Collections.Generic;
using Product.UI.Component;
using Product.View.Model;
using UnityEngine;
using UnityEngine.UI;

namespace Product.View.Parts
{
    /// <summary>
    /// ログインボーナスのカレンダー外に表示される報酬Partsクラス
    /// </summary>
    public class LoginBonusReceivedItemParts : LoginBonusItemBaseParts
    {
        [SerializeField] private CanvasGroup root;
        [SerializeField] private Image frame;
        [SerializeField] private Image circle;
        [SerializeField] private CanvasGroup shineRoot;
        [SerializeField] private Image[] shines;
        [SerializeField] private Image[] stars;

        /// <summary>
        /// Created by SetEffect and filled by the looping tweens. Destroy sets it to null, which
        /// tells pending star coroutines not to start.
        /// </summary>
        private List<AbstractGoTween> loopedTweens;
        
        /// <summary>
        /// Local times are root fade 0–0.4, frame scale 0.4–0.5, circle grow 0.5–0.7 (which starts
        /// the loops), circle scale 0.7–1.5, circle fade 0.8–1.4 and shine fade to 0.5 over
        /// 0.6–1.2. All are shifted 0.5 seconds in the parent flow.
        /// </summary>
        public override void SetEffect(GoTweenFlow baseTimeline)
        {
            this.loopedTweens = new List<AbstractGoTween>();
            var timeline = new GoTweenFlow(new GoTweenCollectionConfig().setId(1));
            timeline.insert(0, this.root.FadeTo(1f, 0.4f));
            timeline.insert(0.4f, this.frame.rectTransform.LocalScaleTo(Vector3.one, 0.1f, GoEaseType.QuadIn));
            timeline.insert(0.5f, this.circle.rectTransform.LocalScaleTo(ViewConst.LoginBonusAnimation.ReceivedItem.CircleInitToScale, 0.2f, onComplete: _ => this.PlayLoopedTweens()));
            timeline.insert(0.7f, this.circle.rectTransform.LocalScaleFromTo(ViewConst.LoginBonusAnimation.ReceivedItem.CircleInitToScale, ViewConst.LoginBonusAnimation.ReceivedItem.CircleToScale, 0.8f));
            timeline.insert(0.8f, this.circle.FadeTo(0f, 0.6f));
            timeline.insert(0.6f, this.shineRoot.FadeTo(0.5f, 0.6f));
            // 親タイムラインに継続設定
            baseTimeline.insert(0.5f, timeline);
        }

        /// <summary>
        /// Expects SetEffect to have run first, since it goes through loopedTweens. Each tween is
        /// completed immediately before it is destroyed.
        /// </summary>
        public void Destroy()
        {
            this.loopedTweens.ForEach(l =>
                                      {
                                          l.CompleteImmediate();
                                          l.destroy();
                                      });
            this.loopedTweens.Clear();
            this.loopedTweens = null;
            // Returns every object to its starting state for the next time it is shown.
            this.ResetObjects();
        }

        private void PlayLoopedTweens()
        {
            // 光
            for (var index = 0; index < this.shines.Length; index++)
            {
                var shine = this.shines[index].rectTransform;
                var tweenConfig = new GoTweenConfig();
                // -1 iterations make each shine loop forever.
                tweenConfig.iterations = -1;
                tweenConfig.onUpdate(GetUpdateAroundFunc(shine));
                // Durations grow with the index: shine 0 takes 6 seconds per turn, shine 1 takes
                // 10 and shine 2 takes 14. The rotation comes only from the onUpdate callback.
                this.loopedTweens.Add(Go.to(shine, 6 + index * 4, tweenConfig));
            }

            // 星
            for (var index = 0; index < this.stars.Length; index++)
            {
                // StarEffectDelay is read per star, so it needs at least as many entries as stars.
                this.StartCoroutine(this.StarStarEffect(index, ViewConst.LoginBonusAnimation.ReceivedItem.StarEffectDelay[index]));
            }
        }
        
        private IEnumerator StarStarEffect(int index, float delay)
        {
            yield return new WaitForSeconds(delay);
            // 強制停止でポヤポヤで固まるのを回避するため
            if (this.loopedTweens == null) yield break;
            
            var star = this.stars[index];
            // Ping-pong forever, scaling to 1 and turning white over 1 second and then back.
            var starTimeline = new GoTweenFlow(new GoTweenCollectionConfig().setIterations(-1, GoLoopType.PingPong));
            starTimeline.insert(0,star.rectTransform.LocalScaleTo(Vector3.one, 1.0f));
            starTimeline.insert(0,star.ColorTo(Color.white, 1.0f, 0f));
            starTimeline.play();
            this.loopedTweens.Add(starTimeline);
        }

        private void ResetObjects()
        {
            // Stars start as transparent white at scale 0, and the frame starts at 0.65.
            var initColor = new Color(1, 1, 1, 0);
            this.root.alpha = this.shineRoot.alpha = 0;
            this.frame.rectTransform.localScale = new Vector3(0.65f, 0.65f, 1);
            this.circle.color = Color.white;
            this.circle.rectTransform.localScale = new Vector3(0, 0, 1);
            this.shines.ForEach(s => s.rectTransform.rotation = Quaternion.identity);
            this.stars.ForEach(s =>
                                 {
                                     s.color = initColor;
                                     s.rectTransform.localScale = new Vector3(0, 0, 1);
                                 }
                              );
        }
        
        /// <summary>
        /// Turns progress within the current iteration into a z-axis angle. For example, with
        /// duration 6, total elapsed 15 and 2 completed iterations, elapsed is 3, which gives 3/6
        /// of 360, or 180 degrees.
        /// </summary>
        private static System.Action<AbstractGoTween> GetUpdateAroundFunc(RectTransform target)
        {
            var rotateDir = new Vector3(0, 0, 1);
            return tw =>
                   {
                       var elapsedTime = tw.totalElapsedTime - tw.duration * tw.completedIterations;
                       target.localRotation = Quaternion.AngleAxis(Mathf.Lerp(0, 360, elapsedTime / tw.duration), rotateDir);
                   };
        }
    }
}
