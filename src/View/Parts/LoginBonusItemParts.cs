/*
 * Shows one day of the login bonus calendar with its day label and a "received" stamp.
 * OnInitialize shows the stamp at full size for days already received. SetEffect enlarges the
 * stamp and then adds a shrink-to-normal tween at the start of the shared timeline.
 */
using Product.UI.Component;
using Product.View.Model;
using UnityEngine;
using UnityEngine.UI;

namespace Product.View.Parts
{
    /// <summary>
    /// ログインボーナス報酬Partsクラス
    /// </summary>
    public class LoginBonusItemParts : LoginBonusItemBaseParts
    {
        [SerializeField] private BasicText dayText;
        [SerializeField] private Image stamp;

        /// <summary>
        /// Starts the stamp at StampStartScale and makes it visible. A 0.396-second BackOut tween
        /// back to scale 1, inserted at time 0, gives the stamping motion.
        /// </summary>
        public override void SetEffect(GoTweenFlow baseTimeline)
        {
            // スタンプを元のサイズより大きく表示しておく
            this.stamp.rectTransform.localScale = ViewConst.LoginBonusAnimation.StampStartScale;
            this.stamp.gameObject.SetActive(true);
            // 元のサイズとなるアニメーションを作成
            baseTimeline.insert(0, this.stamp.rectTransform.LocalScaleTo(Vector3.one, 0.396f, GoEaseType.BackOut));
        }
        
        protected override void OnInitialize(LoginBonusInfo.ItemInfo info, ResourceCacheKey cacheKey)
        {
            this.dayText.text = info.DayText;
            // Only rewards already received show the stamp.
            this.stamp.gameObject.SetActive(info.IsAlreadyReceived);
            // 表示時点ですでに稼働している場合は、最終状態を表示しておく
            if (this.stamp.gameObject.activeSelf)
            {
                // An already-visible stamp is set straight to full size, so it does not stay
                // enlarged without an animation.
                this.stamp.rectTransform.localScale = Vector3.one;
            }
        }
    }
}
