/*
 * Draws an animated path between two UI transforms. Create places the prefab under a parent. Play
 * measures the two points, aims two line rects and two particle systems along them, and runs one
 * tween flow that grows the lines, emits particles and pulses two rings. When the line tween
 * completes, the lines turn gray and the caller's callback runs. Skip forces the stored flow to
 * its end and discards it, and Clear also resets colors and rings before pooling the object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Product.UI.Component;
 
namespace Product.View.Parts
{
    /// <summary>
	/// クエストで進行方向表現
	/// </summary>
	public class QuestLineParts : MonoBehaviour
    {
        [SerializeField] private RectTransform startRectTransform;
        [SerializeField] private RectTransform endRectTransform;
        [SerializeField] private GraphicColorGroup[] lineImages;
        /// <summary>
        /// Play reads indexes 0 and 1, so at least two systems are needed: index 0 is aimed with
        /// the start line and index 1 with the end line.
        /// </summary>
        [SerializeField] private ParticleSystem[] lineParticles;
        /// <summary>
        /// Play animates indexes 0 and 1; the rings are hidden by zero scale, not by disabling
        /// them.
        /// </summary>
        [SerializeField] private Graphic[] ringImages;

        // 始点
        public Vector3 BeginPos
        {
            get;
            private set;
        }

        // 終点
        public Vector3 EndPos
        {
            get;
            private set;
        }
        
        private static readonly Color Gray = Color.gray;
        private static readonly Vector3 RingEffectStartScale = new Vector3(0.15f,0.15f,1f);
        private static readonly Vector3 RingEffectEndScale = new Vector3(1f,1f,1f);
        /// <summary>
        /// The flow started by the latest Play; Skip completes it and then clears this reference.
        /// </summary>
        private AbstractGoTween tween;
        private const float LineWidth = 10f;
        private const float RingEffectDuration = 0.35f;

        public static QuestLineParts Create(Transform parent)
        {
            // Loaded with the current screen's cache key; the object is used as a scene instance,
            // and Clear hands it back to the recycle pool.
            var go = ResourceManager.GetSync<GameObject>("Parts/QuestLineParts", ScreenManager.CurrentScreen.CacheKey);
            // Reparent, then reset local scale, rotation and position so the part sits at the
            // parent's origin untransformed; being last sibling draws it above earlier siblings.
            go.transform.SetParent(parent);
            go.transform.SetAsLastSibling();
            go.transform.localScale = Vector3.one;
            go.transform.localRotation = Quaternion.identity;
            go.transform.localPosition = Vector3.zero;
            return go.GetComponent<QuestLineParts>();
        }

        /// <summary>
        /// 演出再生
        /// </summary>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        /// <param name="callback"></param>
        public void Play(Transform begin, Transform end,Action callback)
        {
            var beginRectTransform = begin.GetComponent<RectTransform>();
            // The begin point is moved from the pivot down to the rect's bottom edge by pivot.y
            // times height, e.g. pivot 0.5 and height 100 gives 50 lower. Both points are then
            // mapped through world space into this object's parent's local space.
            BeginPos = transform.parent.InverseTransformPoint(begin.parent.TransformPoint(begin.localPosition - new Vector3(0f, beginRectTransform.pivot.y * beginRectTransform.sizeDelta.y, 0f)));
            EndPos = transform.parent.InverseTransformPoint(end.parent.TransformPoint(end.localPosition));

            var distance = Vector3.Distance(BeginPos, EndPos);
            // Despite its name, rad holds degrees. Adding 90 gives, for example, 90 for an end
            // directly to the right (atan2 0) and 180 for one directly above (atan2 90).
            var rad = Mathf.Atan2(EndPos.y - BeginPos.y, EndPos.x - BeginPos.x) * 180.0f / Mathf.PI;
            var angle = 90f + rad;

            startRectTransform.localPosition = BeginPos;
            startRectTransform.localScale = new Vector3(1f, 1f, 1f);
            startRectTransform.localRotation = Quaternion.Euler(0f, 0f, angle);

            // The width stays LineWidth; the height starts at 0 and the tween grows it to
            // distance.
            startRectTransform.sizeDelta = new Vector2(LineWidth, 0f);

            endRectTransform.localPosition = EndPos;
            // The end rect is mirrored on x and turned 180 degrees from the start rect, so it
            // points back along the same line toward BeginPos.
            endRectTransform.localScale = new Vector3(-1f, 1f, 1f);
            endRectTransform.localRotation = Quaternion.Euler(0f, 0f, angle - 180f);

            endRectTransform.sizeDelta = new Vector2(LineWidth, 0f);

            var particles = lineParticles[0].main;
            // Particle start rotation is in radians and uses the negated rect angle; for angle 90
            // this is -π/2, and the second system adds 180 degrees to match the end rect.
            particles.startRotation = new ParticleSystem.MinMaxCurve(-1 * angle * Mathf.Deg2Rad);
            
            var particles2 = lineParticles[1].main;
            particles2.startRotation = new ParticleSystem.MinMaxCurve(-1 * (angle + 180) * Mathf.Deg2Rad);
            
            //Togweenにする理由はイージング変えるため
            var config = new GoTweenCollectionConfig()
                .setId(1)
                .onUpdate(tw =>
                {
                    // Lerp clamps the elapsed fraction to 0..1. The inserted tweens end by 0.75 s
                    // (0.498 + 0.252 and 0.4 + 0.35); over that span, 0.29 falls near 0.22 s, and
                    // every later update emits one particle per system.
                    var progress = Mathf.Lerp(0f, 1f, tw.totalElapsedTime / tw.totalDuration);
                    if (progress < 0.29f){return;}
                    lineParticles.ForEach(p => p.Emit(1));
                })
                .onComplete(_ =>
                {
                    // Runs when the whole flow ends: stops emission and hides the rings by zero
                    // scale.
                    lineParticles.ForEach(p => p.Stop());
                    ringImages.ForEach(image => image.transform.localScale = Vector3.zero);
                });
            
            var lineTweenConfig = new GoTweenConfig().setId(1).setEaseType(GoEaseType.QuartInOut)
                .vector2Prop("sizeDelta", new Vector2(LineWidth, distance));
            
            // Same growth as lineTweenConfig, but its completion at 0.4 s grays the lines and
            // calls back, so the callback runs while the rings are still animating.
            var lineColorTweenConfig = new GoTweenConfig().setId(1).setEaseType(GoEaseType.QuartInOut)
                .vector2Prop("sizeDelta", new Vector2(LineWidth, distance))
                .onComplete(_ =>
                {
                    lineImages.ForEach(image => image.EffectColor = Gray);
                    callback.SafeInvoke();
                });

            
            // Both lines grow from 0 s for 0.4 s. Each ring then fades in over 0.098 s, fades out
            // until 0.75 s, and scales from 0.15 to 1 over 0.35 s.
            tween = new GoTweenFlow(config)
                .insert(0f, new GoTween(startRectTransform,0.4f, lineTweenConfig))
                .insert(0f, new GoTween(endRectTransform, 0.4f, lineColorTweenConfig))
                .insert(0.4f,ringImages[0].FadeFromTo(0f , 1f, 0.098f, GoEaseType.QuadOut))
                .insert(0.498f,ringImages[0].FadeFromTo(1f , 0f, 0.252f, GoEaseType.QuadOut))
                .insert(0.4f,ringImages[0].transform.LocalScaleFromTo(RingEffectStartScale,RingEffectEndScale,RingEffectDuration,GoEaseType.QuadOut))
                .insert(0.4f,ringImages[1].FadeFromTo(0f , 1f, 0.098f, GoEaseType.QuadOut))
                .insert(0.498f,ringImages[1].FadeFromTo(1f , 0f, 0.252f, GoEaseType.QuadOut))
                .insert(0.4f,ringImages[1].transform.LocalScaleFromTo(RingEffectStartScale,RingEffectEndScale,RingEffectDuration,GoEaseType.QuadOut));

            tween.play();
        }
        
        /// <summary>
        /// 演出スキップ
        /// </summary>
        public void Skip()
        {
            // The null check lets Skip run before any Play or twice in a row.
            if (tween != null)
            {
                tween.complete();
                tween.destroy();
            }

            tween = null;
        }
        
        /// <summary>
        /// 各表現を切る
        /// </summary>
        public void Clear()
        {
            // Skip first, since completing a running tween turns the lines gray; then reset the colors
            // and ring scales before returning the object to the recycle pool, so that the next Play
            // starts from white lines and hidden rings.
            Skip();
            lineImages.ForEach(image => image.EffectColor = Color.white);
            ringImages.ForEach(image => image.transform.localScale = Vector3.zero);
            ResourceManager.ReturnRecyclePool(gameObject);
        }
    }
}
