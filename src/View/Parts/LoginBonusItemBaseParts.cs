/*
 * Base for the reward cells on the login bonus screen. Initialize sets the thumbnail synchronously
 * from the given cache key and shows the amount text only for positive amounts. It then calls the
 * OnInitialize hook so subclasses can add their own setup. Subclasses must supply SetEffect, which
 * adds their animation to a shared timeline.
 */
using Product.UI.Component;
using Product.View.Model;
using UnityEngine;
using UnityEngine.UI;

namespace Product.View.Parts
{
    /// <summary>
    /// ログインボーナス報酬ベースPartsクラス
    /// </summary>
    public abstract class LoginBonusItemBaseParts : MonoBehaviour
    {
        [SerializeField] private Image thumbnail;
        [SerializeField] private BasicText amountText;

        public void Initialize(LoginBonusInfo.ItemInfo info, ResourceCacheKey cacheKey)
        {            
            this.thumbnail.sprite = ResourceManager.GetSync<Sprite>(info.ThumbnailAssetPath, cacheKey);
            // An amount of 0 or less hides the amount label. For example, 1 is shown as
            // info.AmountText.
            var existAmount = info.Amount > 0;
            this.amountText.gameObject.SetActive(existAmount);
            if (existAmount)
            {
                this.amountText.text = info.AmountText;
            }

            this.OnInitialize(info, cacheKey);
        }

        /// <summary>
        /// 演出
        /// </summary>
        public abstract void SetEffect(GoTweenFlow baseTimeline);
        
        /// <summary>
        /// This default hook does nothing, for subclasses that need no extra setup.
        /// </summary>
        protected virtual void OnInitialize(LoginBonusInfo.ItemInfo info, ResourceCacheKey cacheKey){}
    }
}
