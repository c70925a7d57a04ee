/*
 * Shows one episode cell. Initialize stores the episode and click callback, shows the letter icon
 * for letter episodes, writes the name and title, and sets a locked or unlocked look. A locked
 * episode shows the lock badge, hides the read text and is tinted grey; an unlocked one shows the
 * read text blinking. An unread episode also gets a new-badge animation, which Update advances
 * each frame. Clicking a locked cell opens an alert with its unlock condition instead of calling
 * the callback. Clear resets the texts, badges, colour, animation and blink so the cell can be
 * reused.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using Product.UI.Component;
using Product.UI.Effect;
using Product.View.Model;

namespace Product.View.Parts
{
    public class EpisodeInfoParts : MonoBehaviour, UnityEngine.EventSystems.IPointerClickHandler
    {
        /// <summary>
        /// アンロック状態の色
        /// </summary>
        private static readonly Color UnlockColor = new Color(1f, 1f, 1f);
        /// <summary>
        /// ロック状態の色
        /// </summary>
        private static readonly Color LockColor = new Color(0.35f, 0.35f, 0.35f);

        private static readonly Vector3 NewBadgePosition = new Vector3(220f, 45, 0);
        private static readonly string NewBadgeState = "Default";

        /// <summary>
        /// エピソードパーツ
        /// </summary>
        [SerializeField]
        private BasicText storyName;
        [SerializeField]
        private GameObject letterIconImage;
        [SerializeField]
        private BasicText storyTitle;
        /// <summary>
        /// 色設定
        /// </summary>
        [SerializeField]
        private GraphicColorGroup colorGroup;
        /// <summary>
        /// 未読バッジ
        /// </summary>
        [SerializeField]
        private Graphic readText;
        /// <summary>
        /// ロックバッジ
        /// </summary>
        [SerializeField]
        private GameObject lockBadge;
        [SerializeField]
        private Transform newBadgeRoot;

        private StoryEpisodeBaseInfo info;
        private RectTransform cachedRectTransform;
        private Action<StoryEpisodeBaseInfo> onCellClick;
        /// <summary>
        /// Blink on readText, created only for unlocked episodes.
        /// </summary>
        private AbstractGoTween blinkTween;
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
        /// <param name="onCellClick">エピソードのセルがクリックされた時のアクション</param>
        public void Initialize(StoryEpisodeBaseInfo info, Action<StoryEpisodeBaseInfo> onCellClick)
        {
            this.info = info;
            this.onCellClick = onCellClick;

            //レターアイコン
            this.letterIconImage.SetActive(info.EpisodeType == StoryEpisodeType.Letter);

            // エピソードの章と名前
            this.storyName.text = info.Name;
            this.storyTitle.text = info.Title;

            if (info.IsLock)
            {
                // Finishes any blink left from an earlier Initialize before the read text is
                // hidden.
                ResetTween();

                this.lockBadge.SetActive(true);
                this.readText.gameObject.SetActive(false);
            }
            else
            {
                this.lockBadge.SetActive(false);
                this.readText.gameObject.SetActive(true);

                // The blink is created, started and then registered with Go.
                blinkTween = readText.BadgeBlink();
                blinkTween.play();
                Go.addTween(blinkTween);
            }

            // Unlike the chapter cells, which check HasNew, this badge depends on IsRead.
            if (!info.IsRead)
            {
                newBadgeEffect = new AnimationEffect("anim_new|newBadge", ScreenManager.CurrentScreen.CacheKey);
                newBadgeEffect.Initialize(newBadgeRoot);
                newBadgeEffect.TransformSetting(NewBadgePosition);
                newBadgeEffect.Play(NewBadgeState);
            }

            // One tint for the whole cell through colorGroup: LockColor when locked, otherwise
            // UnlockColor.
            this.colorGroup.EffectColor = info.IsLock ? LockColor : UnlockColor;
        }

        public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData) { OnCellClick(); }

        public void OnCellClick()
        {
            // A locked cell never reaches onCellClick. The alert gets the title key and the
            // episode's own unlock condition text.
            if (info.IsLock)
            {
                PopupBaseParts.CreateSimpleAlert(
                    ScreenRoot.Popup,
                    "UI_TITLE_OPEN_CONDITION",
                    info.UnlockConditionAlertText);
            }
            else
            {
                this.onCellClick.SafeInvoke(info);
            }
        }

        /// <summary>
        /// クリア
        /// </summary>
        public void Clear()
        {
            // Drops the episode and callback so the reused cell holds no reference to them.
            info = null;
            onCellClick = null;

            this.storyName.ClearText();
            this.storyTitle.ClearText();
            this.lockBadge.SetActive(false);
            this.readText.gameObject.SetActive(false);
            this.colorGroup.EffectColor = UnlockColor;
            ResetAnim();
            ResetTween();
        }

        private void ResetAnim()
        {
            if (null != newBadgeEffect)
            {
                newBadgeEffect.Dispose();
                newBadgeEffect = null;
            }
        }

        private void ResetTween()
        {
            if (blinkTween == null)
            {
                return;
            }
            // Finishes the blink at once and destroys it so it no longer runs.
            blinkTween.CompleteImmediate();
            blinkTween.destroy();
        }
    }
}
