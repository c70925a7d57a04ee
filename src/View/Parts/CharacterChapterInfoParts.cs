/*
 * Shows one character chapter cell in a story list. Initialize stores the chapter info and the
 * click callback, hands the info to the character display parts and, when the info reports
 * something new, creates and plays a badge animation under newBadgeRoot. Update advances that
 * animation each frame while it exists. Clear disposes it so a reused cell keeps no badge. A
 * pointer click forwards the stored info to the callback.
 */
using System;

using UnityEngine;


using Product.UI.Effect;
using Product.View.Model;

namespace Product.View.Parts
{
    public class CharacterChapterInfoParts : MonoBehaviour, UnityEngine.EventSystems.IPointerClickHandler
    {
        /// <summary>
        /// Position passed to the badge effect's TransformSetting once the effect is attached to
        /// newBadgeRoot.
        /// </summary>
        private static readonly Vector3 NewBadgePosition = new Vector3(-66f, 136f, 0f);
        /// <summary>
        /// State name passed to Play when the badge starts.
        /// </summary>
        private static readonly string NewBadgeState = "Default";

        /// <summary>
        /// キャラクター表示パーツ
        /// </summary>
        [SerializeField]
        private CharacterPartParts charaParts;
        [SerializeField]
        private Transform newBadgeRoot;

        private StoryCharacterChapterInfo info;
        private RectTransform cachedRectTransform;
        private Action<StoryCharacterChapterInfo> onCellClick;
        /// <summary>
        /// Non-null only between an Initialize whose info has HasNew set and the next Clear; Update
        /// and Clear both skip it when it is null.
        /// </summary>
        private AnimationEffect newBadgeEffect;

        public RectTransform CachedRectTransform
        {
            // Resolves the RectTransform on first access and caches it. If the cast gives null,
            // nothing is cached and the cast is tried again on the next access.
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
        /// <param name="info">初期化に必要な詳細情報</param>
        /// <param name="onCellClick">キャラクターのセルがクリックされた時のアクション</param>
        public void Initialize(StoryCharacterChapterInfo info, Action<StoryCharacterChapterInfo> onCellClick)
        {
            this.info = info;
            this.onCellClick = onCellClick;

            // 表示準備をする
            this.charaParts.Setup(info);

            // NEW表示になっているか確認する
            if (info.HasNew)
            {
                // The effect is loaded under the current screen's cache key and is released only
                // through Clear.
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
            if (null != newBadgeEffect)
            {
                newBadgeEffect.Dispose();
                newBadgeEffect = null;
            }
        }

        /// <summary>
        /// セルクリック時の処理
        /// </summary>
        public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData) { OnCellClick(); }

        public void OnCellClick()
        {
            // Passes the info stored by the last Initialize.
            this.onCellClick.SafeInvoke(info);
        }
    }
}
