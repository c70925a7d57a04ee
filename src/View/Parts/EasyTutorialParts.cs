/*
 * Runs a paged tutorial popup. Create returns null for a null or empty page list. Otherwise it
 * adds the popup under the popup root, initializes it at page 0 with a transparent coach image,
 * stores the close callback and opens it; opening fades the image in and raises the scene's popup
 * count. Prev and next move one page at a time. When the new page uses the same image asset, only
 * the texts and buttons change; otherwise the image fades out, every part refreshes and the image
 * fades back in. Each click first finishes any running fade through ResetTween.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

using Product.UI.Component;
using Product.View.Model;

namespace Product.View.Parts
{
    public class EasyTutorialParts : BasePopupParts
    {
        [SerializeField]
        private BasicText title;
        [SerializeField]
        private BasicButton prev;
        [SerializeField]
        private BasicButton next;
        [SerializeField]
        private BasicButton close;
        [SerializeField]
        private BasicText descriptionText;
        [SerializeField]
        private Image coachImage;

        /// <summary>
        /// Pages in display order. For a non-empty list, currentIndex stays within 0 to endIndex.
        /// </summary>
        private List<EasyTutorialInfo> easyTutorialInfos;
        private int currentIndex;

        private System.Action closeCallback;
        /// <summary>
        /// The fade now running on the coach image, or null when none is pending. ResetTween clears
        /// it before completing a tween so that any tween started by that tween's callback can be
        /// seen.
        /// </summary>
        private AbstractGoTween coachImgTween;

        /// <summary>
        /// Index of the last page, Count - 1; for 3 pages it is 2.
        /// </summary>
        private int endIndex;

        void Awake()
        {
            // The editor wired each button to its OnClick handler.
            prev.ClickHandler.AddListener(OnClickPrev); next.ClickHandler.AddListener(OnClickNext); close.ClickHandler.AddListener(OnClickClose);
        }

        #region Public Methods
        public static EasyTutorialParts Create(List<EasyTutorialInfo> infos, System.Action closeCallback)
        {
            // Creates nothing when there are no pages, so callers get null and must check for it.
            if (infos == null || infos.Count == 0)
            {
                return null;
            }

            var parts = ScreenManager.AddParts<EasyTutorialParts>(
                ScreenRoot.Popup,
                "Parts/Tutorial/EasyTutorialParts",
                ScreenManager.CurrentScreen.CacheKey
            );

            // Background opacity for this popup.
            parts.backgroundAlpha = 0.85f;
            // Initialize runs before Open, so the first sprite is already loaded and the image is
            // transparent when the fade-in starts.
            parts.Initialize(infos);
            parts.closeCallback = closeCallback;

            parts.Open();
            return parts;
        }

        public override void Open()
        {
            OnOpened();
            this.CoachImageInAnimation();
            // Open increments the scene popup count and Close decrements it, so the two calls stay
            // paired.
            SceneManager.IncrementPopupCount();
        }

        public override void Close()
        {
            // The object goes back to the recycle pool before OnClosed and the count decrement; a
            // reused instance is set up again by Initialize on its next Create.
            ResourceManager.ReturnRecyclePool(this.gameObject);
            OnClosed();
            SceneManager.DecrementPopupCount();
        }

        public void Initialize(List<EasyTutorialInfo> infos)
        {
            currentIndex = 0;
            easyTutorialInfos = infos;
            endIndex = easyTutorialInfos.Count - 1;

            // Starts the image as white with alpha 0, so the fade-in from Open goes from invisible
            // to fully visible.
            var tempColor = UnityEngine.Color.white;
            tempColor.a = 0f;
            coachImage.color = tempColor;

            UpdateParts();
        }
        #endregion

        #region Click Methods
        /// <summary>
        /// 次へボタンのクリック処理
        /// </summary>
        public void OnClickNext()
        {
            // Already on the last page, so the click is ignored.
            if (endIndex <= currentIndex) { return; }
            // Completing a pending fade-out runs its callback, which refreshes the parts and
            // starts a fade-in that ResetTween also completes. The image is therefore fully shown
            // before the index moves.
            ResetTween();

            var previousInfo = easyTutorialInfos[currentIndex];
            var info = easyTutorialInfos[++currentIndex];

            // Same image asset: skip the fade and refresh only the text and buttons. For example,
            // with pages using images A, A, B, going from page 0 to 1 swaps only the text, and
            // going from 1 to 2 fades the image.
            if (previousInfo.AssetPath == info.AssetPath)
            {
                UpdateText();
                UpdateButtons();
                return;
            }

            // Different asset: fade out, then UpdateParts loads the new sprite and the image fades
            // back in.
            CoachImageChangeAnimation();
        }

        /// <summary>
        /// 前へボタンのクリック処理
        /// </summary>
        public void OnClickPrev()
        {
            // Already on the first page, so the click is ignored. The rest mirrors OnClickNext but
            // moves back one page.
            if (0 >= currentIndex) { return; }
            ResetTween();
            var previousInfo = easyTutorialInfos[currentIndex];
            var info = easyTutorialInfos[--currentIndex];

            if (previousInfo.AssetPath == info.AssetPath)
            {
                UpdateText();
                UpdateButtons();
                return;
            }

            CoachImageChangeAnimation();
        }

        /// <summary>
        /// 閉じるボタンのクリック処理
        /// </summary>
        public void OnClickClose()
        {
            // The popup is pooled first, any pending fades are then finished, and the caller's
            // callback runs last.
            this.Close();
            this.ResetTween();
            this.closeCallback.SafeInvoke();
        }
        #endregion

        #region Update Processing
        /// <summary>
        /// パーツの更新処理
        /// </summary>
        private void UpdateParts()
        {
            UpdateText();
            UpdateButtons();
            UpdateCoachImage();
        }

        /// <summary>
        /// イージーチュートリアル画像の更新処理
        /// </summary>
        private void UpdateCoachImage()
        {
            // Loads the sprite synchronously under the current screen's cache key, then resizes
            // the image to the sprite's native size.
            this.coachImage.sprite = ResourceManager.GetSync<Sprite>(currentInfo.AssetPath, ScreenManager.CurrentScreen.CacheKey);
            this.coachImage.SetNativeSize();
        }

        /// <summary>
        /// 各ボタンの更新処理
        /// </summary>
        private void UpdateButtons()
        {
            // Prev is hidden on page 0 and next on the last page. Close is hidden only when the
            // current page has IsLastPageClose set and is not the last page. For example, with 4
            // pages all flagged, close shows only on index 3.
            this.prev.gameObject.SetActive(currentIndex != 0);
            this.next.gameObject.SetActive(currentIndex != this.endIndex);
            this.close.gameObject.SetActive(
                !(this.currentInfo.IsLastPageClose && this.currentIndex != this.endIndex)
            );
        }

        /// <summary>
        /// イージーチュートリアル文章の更新処理
        /// </summary>
        private void UpdateText()
        {
            this.title.text = this.currentInfo.Title;
            this.descriptionText.text = this.currentInfo.Text;
        }
        #endregion

        #region Animation

        //フェードイン
        private void CoachImageInAnimation()
        {
            // A 0.25 second fade of alpha from 0 to 1, stored so that ResetTween can finish it.
            this.coachImgTween = this.coachImage.FadeFromTo(0f, 1f, 0.25f, GoEaseType.QuartIn);
            Go.addTween(this.coachImgTween);
        }

        //フェードアウト
        private void CoachImageOutAnimation(System.Action endCallback)
        {
            // The callback runs once alpha reaches 0; CoachImageChangeAnimation uses it to swap
            // the page and fade back in.
            this.coachImgTween = this.coachImage.FadeFromTo(1f, 0f, 0.25f, GoEaseType.QuartOut,
                tween =>
                {
                    endCallback.SafeInvoke();
                });

            Go.addTween(this.coachImgTween);
        }

        private void CoachImageChangeAnimation()
        {
            this.CoachImageOutAnimation(() =>
            {
                this.UpdateParts();
                this.CoachImageInAnimation();
            });
        }

        private void ResetTween()
        {
            if (this.coachImgTween == null)
            {
                return;
            }

            // Loops because completing a tween can run a callback that stores a new tween here: a
            // completed fade-out starts a fade-in. The field is cleared before completing, so that
            // new tween is picked up and completed on the next pass.
            while (this.coachImgTween != null)
            {
                var tween = this.coachImgTween;
                this.coachImgTween = null;
                tween.CompleteImmediate();
                tween.destroy();
            }
        }
        #endregion
        private EasyTutorialInfo currentInfo
        {
            // Page at currentIndex; the List indexer throws if the list is empty.
            get { return easyTutorialInfos[currentIndex]; }
        }
    }
}
