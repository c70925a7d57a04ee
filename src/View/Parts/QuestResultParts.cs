/*
 * Abstract base for the pages of the quest result screen. Create<T> looks up T's prefab path, adds
 * the part under the popup root with content hidden and taps disabled, and calls the subclass
 * Setup. Show stores the close callback and calls Open; subclasses implement Open and must end it
 * by calling OnOpened, or Close stays blocked. Taps go through OnClick to the virtual OnClicked,
 * which closes by default. Close fades the part out, returns it to the pool, and calls OnClosed,
 * which clears the tweens and invokes the caller's close callback.
 */
using Product.UI.Component;
using Product.View.Model;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Product.View.Parts
{
	/// <summary>
	/// クエスト結果画面の各項目抽象クラス
	/// </summary>
	public abstract class QuestResultParts : BasePopupParts
    {
        [SerializeField]
        private BasicText tapToNextText = null;
        [SerializeField]
        private BasicButton tapToNextButton = null;

		/// <summary>
		/// Shared with subclasses as the single animation running for the page: the opening, gauge
		/// or closing tween.
		/// </summary>
		protected AbstractGoTween currentTween;
		/// <summary>
		/// True from the start of Close until OnClosed, so repeated taps cannot start a second
		/// fade-out.
		/// </summary>
		protected bool isClosing = false;

		private Action onClose = null;
        private AbstractGoTween blinkTween;

        /// <summary>
        /// Enabling also starts the tap-text blink, and disabling stops it and hides the text.
        /// </summary>
        protected bool EnableTapButton
        {
            get { return tapToNextButton.IsEnabled; }
            set
            {
                tapToNextButton.IsEnabled = value;
                ChangeTapButtonState(value);
            }
        }

		/// <summary>
		/// Set only by OnOpened; Close returns early until it is true.
		/// </summary>
		private bool isOpened = false;

		private void Awake()
		{
			tapToNextButton.ClickHandler.AddListener(OnClick);
		}

		/// <summary>
		/// Only these two types have paths, so Create with any other T throws KeyNotFoundException.
		/// </summary>
		private static readonly Dictionary<Type, string> PartsPrefabPath = new Dictionary<Type, string>
		{
			{ typeof(QuestResultExpParts), "Parts/QuestResultExpParts" },
			{ typeof(QuestResultGainItemParts), "Parts/QuestResultGainItemParts" },
		};

		/// <summary>
		/// Prefabの生成を行う
		/// </summary>
		public static T Create<T>(IQuestResultInfo info) where T : QuestResultParts
		{
			var path = PartsPrefabPath[typeof(T)];
			var go = ScreenManager.AddParts<T>(ScreenRoot.Popup, path, ScreenManager.CurrentScreen.CacheKey, 2);
			go.contentRoot.alpha = 0;
            go.EnableTapButton = false;
			go.Setup(info);
			go.isOpened = false;
			return go;
		}

		public void Show(Action onClose)
		{
			this.onClose = onClose;
			// Reset so that a part shown again must finish its Open before it can be closed.
			this.isOpened = false;
			this.Open();
		}

		protected abstract void Setup(IQuestResultInfo info);

		public sealed override void Close()
		{
			if (!isOpened || isClosing) return;

			isClosing = true;
			this.currentTween = UIAnimationExtentions.FadeTo(contentRoot, 0f, 0.25f, GoEaseType.Linear, _ =>
			{
				this.currentTween.SafeDestroy();
				this.currentTween = null;
				// The object goes back to the pool before OnClosed, so subclass cleanup and the
				// caller's callback run after the part has been released.
				ResourceManager.ReturnRecyclePool(gameObject);
				OnClosed();
			});
			Go.addTween(this.currentTween);
		}

		/// <summary>
		/// タップ時の処理をViewに委譲する
		/// </summary>
		public void OnClick()
		{
			OnClicked();
		}

		protected override void OnOpened()
        {
            base.OnOpened();

            isOpened = true;
        }

		protected override void OnClosed()
		{
			this.currentTween.SafeDestroy();
			this.currentTween = null;
			this.blinkTween.SafeDestroy();
			this.blinkTween = null;
			this.isClosing = false;
            // Invoked last, after every tween and flag has been reset, so the caller can safely
            // open the next page.
            this.onClose.SafeInvoke();
        }

        #region virtual function

        /// <summary>
        /// エリアがタップされた際の処理
        /// 開閉アニメーションが終わっていない際は呼ばれない
        /// </summary>
        protected virtual void OnClicked()
		{
			Close();
		}

        #endregion

        #region private function

        /// <summary>
        /// Enabling starts an endless blink with one-second iterations: odd iterations fade alpha
        /// from 1 to 0 and even ones from 0 to 1. Example: elapsed 2.5s, duration 1s, 2 iterations
        /// completed, even, so alpha lerps 0→1 at 0.5, giving 0.5.
        /// </summary>
        private void ChangeTapButtonState(bool enable)
        {
            if (enable)
            {
                var tween = new GoTweenConfig()
                    .setId((int)DefaultTweenFlowId.ViewControl)
                    .setIterations(-1)
                    .onUpdate(
                        delegate (AbstractGoTween tw) {
                            var toTranslucent = (tw.completedIterations % 2 != 0);
                            var elapsedRatio = (tw.totalElapsedTime - tw.completedIterations * tw.duration) / tw.duration;
                            var color = tapToNextText.color;
                            color.a = Mathf.Lerp(toTranslucent ? 1 : 0, toTranslucent ? 0 : 1, elapsedRatio);
                            tapToNextText.color = color;
                        });
                blinkTween = Go.to(tapToNextText, 1f, tween);
            }
            else
            {
                // Disabling stops the blink and leaves the tap text fully transparent.
                blinkTween.SafeDestroy();
                blinkTween = null;
                var color = tapToNextText.color;
                color.a = 0;
                tapToNextText.color = color;
            }
        }

        #endregion
    }
}
