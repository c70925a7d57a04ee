/*
 * Shows one selectable stage tab. ResetView stores the stage info, a flag for showing remaining
 * time and a click callback. It then sets the label text and font size, half label opacity, the
 * stage image and the drop-rate-up marker. ChangeValue compares the tab's stage id with the
 * selected one and calls ChangeView. ChangeView shows the selected or unselected look, either
 * immediately or through two 0.5-second tweens. Tweens still pending are finished and destroyed
 * before any new state is applied. The interval update keeps the remaining-time label current
 * while that mode is on.
 */
namespace Product.View.Parts {
	using Product.UI;
	using UnityEngine;
	using UnityEngine.UI;
	using Product.UI.Component;
	using Product.View.Model;

	/// <summary>
	/// ステージパーツ
	/// </summary>
	public class QuestSelectStageParts : IntervalUpdateBaheviour, UnityEngine.EventSystems.IPointerClickHandler {
		/// <summary>
		/// The black overlay is 160 tall when the stage is not selected and 36 when it is. An x of
		/// 0 leaves its width equal to the anchors' span.
		/// </summary>
		private static readonly Vector2 BlackBGOffSize = new Vector2(0f, 160f);
		private static readonly Vector2 BlackBGOnSize = new Vector2(0f, 36f);

		[SerializeField] private BasicText stageName;
		[SerializeField] private Image stageImage;
		[SerializeField] private RectTransform blackBg;
		[SerializeField] private GameObject dropRateUp;

		private QuestSelectStageInfo info;
		/// <summary>
		/// Slot 0 holds the label fade and slot 1 the overlay resize. OnView or OffView fill both
		/// slots together.
		/// </summary>
		private AbstractGoTween[] tweens = new AbstractGoTween[2];
		private System.Action clickCallback;

		private bool isShowRestTime;

		/// <summary>
		/// Runs on the base class's interval. The label is rewritten with info.RemainTime only in
		/// remaining-time mode.
		/// </summary>
		protected override void IntervalUpdate() {
			if(!isShowRestTime) {
				return;
			}

			stageName.text = info.RemainTime;
		}

		public virtual void OnClick() {
			clickCallback.SafeInvoke();
		}

		// The editor wired a tap on the stage to OnClick.
		public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData) { OnClick(); }

		public virtual void ResetView(QuestSelectStageInfo info, bool isShowRestTime, System.Action clickCallback) {
			// Pending tweens are finished first so they cannot overwrite the values set below.
			ResetTweens();
			this.info = info;
			this.isShowRestTime = isShowRestTime;
			this.clickCallback = clickCallback;
			if(stageName != null) {
				// Remaining-time mode shows the countdown in the small font. Otherwise the label
				// shows the stage name in the default font.
				if(isShowRestTime) {
					stageName.text = info.RemainTime;
					stageName.SizeType = FontSizeType.Small;
				}
				else {
					stageName.text = info.Name;
					stageName.SizeType = FontSizeType.Default;
				}

				// The label starts at half opacity, as in the unselected look, until ChangeView
				// sets the final state.
				var alpha = stageName.color;
				alpha.a = 0.5f;
				stageName.color = alpha;
			}
			if(stageImage != null) {
				ResourceManager.GetAsync<Sprite>(
					info.ImageAssetPath,
					ScreenManager.CurrentScreen.CacheKey,
					sprite => { stageImage.sprite = sprite; });
			}
			if(blackBg != null) blackBg.sizeDelta = BlackBGOnSize;

			if(this.dropRateUp != null) {
				this.dropRateUp.SetActive(info.DropRateUp);
			}
		}

		public virtual void ChangeValue(int stageId) {
			// A tab whose info.Id is 3 moves to the selected look when stageId is 3, and to the
			// unselected look for any other id. The change is always animated.
			ChangeView(info.Id == stageId, false);
		}

		public virtual void ChangeView(bool isOn, bool isImmediately) {
			ResetTweens();

			if(isOn) {
				OnView(isImmediately);
			}
			else {
				OffView(isImmediately);
			}
		}

		protected virtual void OnView(bool isImmediately) {
			// Immediate mode writes the end values directly, with no tween.
			if(isImmediately) {
				var alpha = this.stageName.color;
				alpha.a = 1f;
				this.stageName.color = alpha;
				blackBg.sizeDelta = BlackBGOnSize;
			} else {
				// Both tweens last 0.5 seconds. They start from the current alpha and size, which
				// ResetTweens has already moved to the end of any earlier transition.
				this.tweens[0] = this.stageName.FadeFromTo(this.stageName.color.a, 1f, 0.5f);
				this.tweens[1] = this.blackBg.SizeDeltaFromTo(this.blackBg.sizeDelta, BlackBGOnSize, 0.5f);
				this.tweens.ForEach(tw => Go.addTween(tw));
			}
		}

		protected virtual void OffView(bool isImmediately) {
			if(isImmediately) {
				var alpha = this.stageName.color;
				alpha.a = 0.5f;
				this.stageName.color = alpha;
				blackBg.sizeDelta = BlackBGOffSize;
			} else {
				// Mirrors OnView: the label fades to 0.5 while the overlay grows to 160.
				this.tweens[0] = this.stageName.FadeFromTo(this.stageName.color.a, 0.5f, 0.5f);
				this.tweens[1] = this.blackBg.SizeDeltaFromTo(this.blackBg.sizeDelta, BlackBGOffSize, 0.5f);
				this.tweens.ForEach(tw => Go.addTween(tw));
			}
		}

		protected virtual void ResetTweens() {
			if(this.tweens == null) return;
			// Completing before destroying jumps each running tween to its final value and then
			// stops it. Empty slots are skipped.
			this.tweens.ForEach(tw => {
				if(tw == null) return;
				tw.complete();
				tw.destroy();
				tw = null;
			});
		}
	}
}
