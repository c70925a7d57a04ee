using System;
using UnityEngine;
using UnityEngine.UI;
using Product.UI.Component;
using Product.UI.Effect;
using Product.View.Model;

namespace Product.View.Parts
{
    /// <summary>
    /// 寮部屋の愛情度ゲージ
    /// </summary>
    /// <remarks>
    /// Shows the care level and the progress to the next level. After a care, gift or pat the
    /// gauge runs from the old state to the new one over CarePointGaugeDuration, filling up and
    /// starting again at each level gained; at the max level it stays full.
    /// </remarks>
    public class CarePointGaugeParts : MonoBehaviour
    {
        [SerializeField]
        private Image gaugeImage;

        [SerializeField]
        private BasicText lvText;

        [SerializeField]
        private GameObject maxLvObj;

        private AbstractGoTween gaugeTween;

        private ParticleEffect gainEffect;

        /// <summary>
        /// ゲージ演出中か
        /// </summary>
        public bool IsPlayingTween
        {
            get { return this.gaugeTween != null; }
        }

        public static CarePointGaugeParts Create(RectTransform root)
        {
            var obj = ResourceManager.GetSync<GameObject>("Parts/Dormitory/CarePointGaugeParts", ResourceCacheKey.Dormitory);

            var objTrans = obj.transform;
            objTrans.SetParent(root);
            objTrans.localScale = Vector3.one;
            objTrans.localRotation = Quaternion.identity;
            objTrans.localPosition = Vector3.zero;

            var parts = obj.GetComponent<CarePointGaugeParts>();

            // The effect is made once per pooled instance, like the pat gauge's.
            if (parts.gainEffect == null)
            {
                parts.gainEffect = new ParticleEffect("anim_dormitory|GaugeEffect", ResourceCacheKey.Dormitory);
                parts.gainEffect.Initialize(objTrans as RectTransform);
                parts.gainEffect.TransformSetting(new Vector3(0, 0, -10));
            }

            return parts;
        }

        /// <summary>
        /// 表示の反映
        /// </summary>
        public void ResetView(DormitoryCharacterCareInfo info)
        {
            this.StopTween();
            this.gameObject.SetActive(true);
            this.SetProgress(ToProgress(info), info.MaxLv);
        }

        /// <summary>
        /// 非表示
        /// </summary>
        public void Hide()
        {
            this.StopTween();
            this.gameObject.SetActive(false);
        }

        /// <summary>
        /// 愛情度の上昇演出
        /// </summary>
        /// <param name="before">上昇前</param>
        /// <param name="after">上昇後</param>
        /// <param name="onComplete">演出終了時</param>
        public void GainGaugeTween(DormitoryCharacterCareInfo before, DormitoryCharacterCareInfo after, Action onComplete)
        {
            this.StopTween();
            this.gameObject.SetActive(true);

            var maxLv = after.MaxLv;
            this.gaugeTween = this.ValueFromTo(ToProgress(before), ToProgress(after), ViewConst.DormitoryAnimation.CarePointGaugeDuration, 0f,
                value => this.SetProgress(value, maxLv),
                GoEaseType.QuadOut,
                _ =>
                {
                    this.gaugeTween = null;
                    onComplete.SafeInvoke();
                });
            Go.addTween(this.gaugeTween);

            this.gainEffect.Play();
        }

        private void StopTween()
        {
            if (this.gaugeTween == null)
            {
                return;
            }

            // A cut tween is finished at once, so the caller's follow-up (level-up reward, pat
            // gauge refill) still runs.
            var tween = this.gaugeTween;
            tween.CompleteImmediate();
            tween.SafeDestroy();
            this.gaugeTween = null;
        }

        /// <summary>
        /// Level plus the share of the way to the next one, e.g. Lv 3 at 40% is 3.4. The max level
        /// counts as full (MaxLv + 1).
        /// </summary>
        private static float ToProgress(DormitoryCharacterCareInfo info)
        {
            return info.Lv + info.NextPointRate;
        }

        private void SetProgress(float progress, int maxLv)
        {
            var lv = Mathf.Min(Mathf.FloorToInt(progress), maxLv);
            var isMaxLv = lv == maxLv;

            this.gaugeImage.fillAmount = isMaxLv ? 1f : progress - lv;
            this.lvText.text = string.Format(DM.Localizer.Localize("UI_PARAM_CARE_LV_FORMAT"), lv);
            if (this.maxLvObj != null)
            {
                this.maxLvObj.SetActive(isMaxLv);
            }
        }
    }
}
