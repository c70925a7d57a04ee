/*
 * Shows one event chapter cell. Initialize stores the chapter info and click callback, loads the
 * chapter image synchronously from the info's asset path under the current screen's cache key, and
 * plays a new-badge animation under newBadgeRoot when the info reports something new. Update
 * advances that animation each frame while it exists, Clear disposes it, and a pointer click
 * passes the stored info to the callback.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using Product.UI.Effect;
using Product.View.Model;

namespace Product.View.Parts
{
    public class EventChapterInfoParts : MonoBehaviour, UnityEngine.EventSystems.IPointerClickHandler
    {
        /// <summary>
        /// Position given to the badge effect's TransformSetting; the main chapter cell uses the
        /// same values.
        /// </summary>
        private static readonly Vector3 NewBadgePosition = new Vector3(260f, 65f, 0f);
        private static readonly string NewBadgeState = "Default";

        [SerializeField]
        private Image chapterImage;
        [SerializeField]
        private Transform newBadgeRoot;

        private StoryEventChapterInfo info;
        private RectTransform cachedRectTransform;
        private Action<StoryEventChapterInfo> onCellClick;
        /// <summary>
        /// Non-null only between an Initialize whose info has HasNew set and the next Clear.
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
        /// <param name="onCellClick">イベントストーリーの章のセルがクリックされた時のアクション</param>
        public void Initialize(StoryEventChapterInfo info, Action<StoryEventChapterInfo> onCellClick)
        {
            this.info = info;
            this.onCellClick = onCellClick;
            // The load is synchronous, so the sprite is set before Initialize returns.
            this.chapterImage.sprite = ResourceManager.GetSync<Sprite>(info.AssetPath, ScreenManager.CurrentScreen.CacheKey);
            if (info.HasNew)
            {
                newBadgeEffect = new AnimationEffect("anim_new|newBadge", ScreenManager.CurrentScreen.CacheKey);
                newBadgeEffect.Initialize(newBadgeRoot);
                newBadgeEffect.TransformSetting(NewBadgePosition);
                newBadgeEffect.Play(NewBadgeState);
            }
        }

        /// <summary>
        /// クリア
        /// </summary>
        public void Clear()
        {
            // Only the badge is released; the sprite and stored info stay until the next
            // Initialize.
            if (null != this.newBadgeEffect)
            {
                this.newBadgeEffect.Dispose();
                this.newBadgeEffect = null;
            }
        }

        public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData) { OnCellClick(); }

        public void OnCellClick()
        {
            // Forwards the info from the last Initialize.
            onCellClick.SafeInvoke(info);
        }
    }
}
