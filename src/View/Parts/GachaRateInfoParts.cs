/*
 * One row of the gacha detail list, shown in one of two modes. The rate mode activates star
 * objects up to the rarity and shows a rate text; the thumbnail mode hands the emission entry to
 * GachaThumbnailInfoParts and, for new entries, adds an animated new badge. The badge effect is
 * created here, stepped each frame by Update and released by Clear, which both Initialize
 * overloads call.
 */
using System;
using Product.UI;
using Product.UI.Effect;
using Product.View.Model;
using UnityEngine;
using UnityEngine.UI;

namespace Product.View.Parts
{
    /// <summary>
    /// ガチャ情報詳細画面のレート情報パーツクラス
    /// </summary>
    public class GachaRateInfoParts : MonoBehaviour
    {
        /// <summary>
        /// 星オブジェクト
        /// </summary>
        [Serializable]
        private class RateInfoObject
        {
            public GameObject Root;
            public GameObject[] Rarities;
            public Product.UI.Component.BasicText RateText;
        }

        /// <summary>
        /// サムネイルオブジェクト
        /// </summary>
        [Serializable]
        private class ThumbInfoObject
        {
            public GameObject Root;
            public GachaThumbnailInfoParts Parts;
        }

        /// <summary>
        /// 新着バッジの位置
        /// </summary>
        private static readonly Vector3 NewBadgePosition = new Vector3(-189F, 51F, 0F);

        /// <summary>
        /// 新着バッジのアニメーション名
        /// </summary>
        private static readonly string NewBadgeState = "Default";

        /// <summary>
        /// 星情報
        /// </summary>
        [SerializeField]
        private RateInfoObject rateObj;

        /// <summary>
        /// サムネイル情報
        /// </summary>
        [SerializeField]
        private ThumbInfoObject thumbObj;

        /// <summary>
        /// キャッシュされたRectTransform
        /// </summary>
        private RectTransform cachedRectTransform;

        /// <summary>
        /// 新着バッジエフェクト
        /// </summary>
        private AnimationEffect newBadgeEffect;

        /// <summary>
        /// キャッシュされたRectTransform
        /// </summary>
        public RectTransform CachedRectTransform
        {
            get
            {
                return this.cachedRectTransform ?? (this.cachedRectTransform = this.GetComponent<RectTransform>());
            }
        }

        /// <summary>
        /// 更新
        /// </summary>
        private void Update()
        {
            // Rows without a badge skip the per-frame step.
            if (this.newBadgeEffect == null)
            {
                return;
            }

            this.newBadgeEffect.Update();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="info">レート情報</param>
        public void Initialize(GachaRateInfo info)
        {
            this.thumbObj.Root.SetActive(false);
            this.rateObj.Root.SetActive(true);

            // Star i is shown when i is below info.Rare: Rare 3 turns on the first three and hides
            // the rest.
            for (int i = 0, imax = this.rateObj.Rarities.Length; i < imax; ++i)
            {
                this.rateObj.Rarities[i].SetActive(i < info.Rare);
            }

            this.rateObj.RateText.text = info.RateText;
            // Clear drops any badge left from an earlier thumbnail-mode setup, since rate rows
            // never show one.
            this.Clear();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="totalWinningRatio">総当選比</param>
        /// <param name="info">出現情報</param>
        public void Initialize(int totalWinningRatio, GachaEmissionInfo info)
        {
            this.rateObj.Root.SetActive(false);
            this.thumbObj.Root.SetActive(true);
            this.thumbObj.Parts.Initialize(totalWinningRatio, info);
            // Clear runs before a new badge is created so a reused row never holds two effects.
            this.Clear();

            // NOTE:新着バッジは別パーツだが畳み込んでいる
            if (info.IsNew == true)
            {
                // The badge is parented to this row's RectTransform at NewBadgePosition and starts
                // in the Default state.
                this.newBadgeEffect = new AnimationEffect("anim_new|newBadge", ScreenManager.CurrentScreen.CacheKey);
                this.newBadgeEffect.Initialize(this.CachedRectTransform);
                this.newBadgeEffect.TransformSetting(NewBadgePosition, null, null);
                this.newBadgeEffect.Play(NewBadgeState);
            }
        }

        /// <summary>
        /// クリア
        /// </summary>
        public void Clear()
        {
            if (this.newBadgeEffect != null)
            {
                this.newBadgeEffect.Dispose();
            }

            // The field is nulled even when nothing was disposed, so Update stops stepping it.
            this.newBadgeEffect = null;
        }
    }
}
