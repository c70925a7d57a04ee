/*
 * Shows one main story chapter cell. Initialize stores the chapter info and click callback, writes
 * the chapter name and title, and loads the chapter image synchronously under the current screen's
 * cache key. It also plays a new-badge animation when the info reports something new, and shows
 * lockRoot unless IsAllRead is set. Update advances the badge animation each frame while it
 * exists, Clear disposes it, and a pointer click passes the stored info to the callback.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using Product.UI.Component;
using Product.UI.Effect;
using Product.View.Model;

namespace Product.View.Parts
{
    public class MainChapterInfoParts : MonoBehaviour, UnityEngine.EventSystems.IPointerClickHandler
    {
        /// <summary>
        /// Position passed to the badge effect's TransformSetting.
        /// </summary>
        private static readonly Vector3 NewBadgePosition = new Vector3(260f, 65f, 0f);
        private static readonly string NewBadgeState = "Default";

        [SerializeField]
        private GameObject lockRoot;
        [SerializeField]
        private Image chapterImage;
        [SerializeField]
        private BasicText chapterName;
        [SerializeField]
        private BasicText chapterTitle;
        [SerializeField]
        private Transform newBadgeRoot;

        private StoryMainChapterInfo info;
        private RectTransform cachedRectTransform;
        private Action<StoryMainChapterInfo> onCellClick;
        /// <summary>
        /// Set only when HasNew was true at Initialize; Update and Clear skip it while it is null.
        /// </summary>
        private AnimationEffect newBadgeEffect;

        public RectTransform CachedRectTransform
        {
            get { return this.cachedRectTransform ?? (this.cachedRectTransform = transform as RectTransform); }
        }

        private void Update()
        {
            if (null == newBadgeEffect) { return; }
            newBadgeEffect.Update();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="info">初期化詳細情報</param>
        /// <param name="onCellClick">メインストーリーの章のセルがクリックされた時のアクション</param>
        public void Initialize(StoryMainChapterInfo info, Action<StoryMainChapterInfo> onCellClick)
        {
            this.info = info;
            this.onCellClick = onCellClick;
            this.chapterName.text = info.Name;
            this.chapterTitle.text = info.Title;
            this.chapterImage.sprite = ResourceManager.GetSync<Sprite>(info.AssetPath, ScreenManager.CurrentScreen.CacheKey);
            if (info.HasNew)
            {
                newBadgeEffect = new AnimationEffect("anim_new|newBadge", ScreenManager.CurrentScreen.CacheKey);
                newBadgeEffect.Initialize(newBadgeRoot);
                newBadgeEffect.TransformSetting(NewBadgePosition);
                newBadgeEffect.Play(NewBadgeState);
            }
            // lockRoot is shown whenever IsAllRead is false, independently of the badge. Clear
            // does not touch it, so each Initialize sets it again.
            this.lockRoot.SetActive(!info.IsAllRead);
        }

        /// <summary>
        /// クリア
        /// </summary>
        public void Clear()
        {
            // Only the badge is disposed; texts, image and lock state stay until the next
            // Initialize overwrites them.
            if (null != this.newBadgeEffect)
            {
                this.newBadgeEffect.Dispose();
                this.newBadgeEffect = null;
            }
        }

        public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData) { OnCellClick(); }

        public void OnCellClick()
        {
            // Passes the info from the last Initialize to the stored callback.
            this.onCellClick.SafeInvoke(this.info);
        }
    }
}
