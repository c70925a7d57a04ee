/*
 * Drives the pat gauge: a fill image with a remaining count, a fade in and out of the whole gauge,
 * a scale-and-fade burst with a particle when it is full, and a fade of the fill when it resets.
 * Create loads the prefab at the root's origin with the gauge and the burst hidden, and builds the
 * particle under the same root. Dispose releases that particle. Show and Hide return their fade
 * tween to the caller. The two effect methods start their own tweens and keep a reference, so a
 * repeat call destroys the previous tween first.
 */
using UnityEngine;
using UnityEngine.UI;
using Product.UI.Component;
using System;
using Product.UI.Effect;
using Product.DM;

namespace Product.View.Parts
{
    public class DormitoryPatGaugeParts : MonoBehaviour
    {
        [SerializeField]
        private CanvasGroup canvasGroup;

        [SerializeField]
        private Image gaugeImage;

        [SerializeField]
        private BasicText countText;

        [SerializeField]
        private CanvasGroup maxGaugeEffectGroup;

        private GoTweenFlow gaugeMaxEffect;
        private AbstractGoTween gaugeResetEffect;

        private int currentRemainCount;

        private ParticleEffect gaugeMaxParticle;

        /// <summary>
        /// Value is the fill fraction, which Image.fillAmount keeps in the 0 to 1 range.
        /// </summary>
        public float Value
        {
            get
            {
                return this.gaugeImage.fillAmount;
            }

            set
            {
                this.gaugeImage.fillAmount = value;
            }
        }

        public static DormitoryPatGaugeParts Create(RectTransform root)
        {
            var obj = ResourceManager.GetSync<GameObject>("Parts/Dormitory/DormitoryPatGaugeParts", ResourceCacheKey.Dormitory);

            var objTrans = obj.transform;
            objTrans.SetParent(root);
            objTrans.localScale = Vector3.one;
            objTrans.localRotation = Quaternion.identity;
            objTrans.localPosition = Vector3.zero;

            var parts = obj.GetComponent<DormitoryPatGaugeParts>();
            parts.canvasGroup.alpha = 0f;
            parts.maxGaugeEffectGroup.alpha = 0f;

            // The particle is built only when this instance does not have one yet.
            if (parts.gaugeMaxParticle == null)
            {
                var assetObj = ResourceManager.GetSync<GameObject>("anim_dormitory|PatGaugeMaxEffect", ResourceCacheKey.Dormitory);
                parts.gaugeMaxParticle = new ParticleEffect("anim_dormitory|PatGaugeMaxEffect", ResourceCacheKey.Dormitory);
                parts.gaugeMaxParticle.Initialize(root);
                parts.gaugeMaxParticle.TransformSetting(new Vector3(0, 0, -10));
            }

            return parts;
        }

        /// <summary>
        /// 撫でる回数の変更
        /// </summary>
        public void Setup(int initCount)
        {
            // Setting the colour to white restores full alpha after the reset fade has taken the
            // fill to 0, and the fill starts empty again.
            this.gaugeImage.color = Color.white;
            this.gaugeImage.fillAmount = 0;
            this.currentRemainCount = initCount;
            this.countText.text = initCount.ToString();
        }

        /// <summary>
        /// ゲージ表示アニメーション
        /// </summary>
        public AbstractGoTween Show()
        {
            return this.CreateViewAnimation(0, 1);
        }

        /// <summary>
        /// ゲージ非表示アニメーション
        /// </summary>
        public AbstractGoTween Hide()
        {
            return this.CreateViewAnimation(1, 0);
        }

        /// <summary>
        /// 最大値到達エフェクト
        /// </summary>
        public void PlayMaxGaugeEffect()
        {
            this.gaugeMaxEffect.SafeDestroy();

            var config = new GoTweenCollectionConfig().setId(1);

            this.maxGaugeEffectGroup.alpha = 1f;
            // The scale starts at zero so the burst grows from nothing.
            this.maxGaugeEffectGroup.transform.localScale = Vector3.zero;

            this.gaugeMaxEffect = new GoTweenFlow(config);
            // On completion the flow destroys itself and clears the field, so the next SafeDestroy
            // finds nothing left to stop.
            this.gaugeMaxEffect.setOnCompleteHandler(_ =>
            {
                this.gaugeMaxEffect.destroy();
                this.gaugeMaxEffect = null;
            });

            // The scale grows from 0 to 0.4 s with QuadIn, and the fade from 1 to 0 runs from 0.3
            // to 0.39 s, overlapping the end of the growth.
            this.gaugeMaxEffect.insert(0f, this.maxGaugeEffectGroup.transform.LocalScaleFromTo(Vector3.zero, ViewConst.DormitoryAnimation.PatGaugeMaxTargeScale, 0.4f, GoEaseType.QuadIn));
            this.gaugeMaxEffect.insert(0.3f, this.maxGaugeEffectGroup.FadeFromTo(1f, 0f, 0.09f, GoEaseType.QuadIn));

            this.gaugeMaxEffect.play();

            this.gaugeMaxParticle.Play();
        }

        /// <summary>
        /// ゲージリセットエフェクト
        /// </summary>
        public void PlayGaugeResetEffect(Action callback)
        {
            this.gaugeResetEffect.SafeDestroy();

            // The fill fades out over 0.09 s. When it finishes, the callback runs first, and then
            // the tween is destroyed and the field cleared.
            this.gaugeResetEffect = this.gaugeImage.FadeFromTo(1f, 0f, 0.09f, GoEaseType.QuadIn, tween =>
            {
                callback.SafeInvoke();

                this.gaugeResetEffect.destroy();
                this.gaugeResetEffect = null;
            });
            Go.addTween(this.gaugeResetEffect);
        }

        /// <summary>
        /// 終了
        /// </summary>
        public void Dispose()
        {
            this.gaugeMaxParticle.Dispose();
            this.gaugeMaxParticle = null;
        }

        /// <summary>
        /// アニメーション生成
        /// </summary>
        private AbstractGoTween CreateViewAnimation(float start, float end)
        {
            // Show and Hide differ only in their start and end alpha; every other fade argument is
            // shared.
            return this.canvasGroup.FadeFromTo(start, end, 0.3f, 0f, GoEaseType.Linear);
        }
    }
}
