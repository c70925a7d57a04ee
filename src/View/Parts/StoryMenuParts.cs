/*
 * Slides the story menu bar between a shown and a hidden anchored position, and styles the auto
 * button. isShow records which side the bar is heading to. Show and Hide first destroy any running
 * slide; they call back at once if the bar is already on that side, and otherwise start a
 * CubicInOut move that destroys itself and calls back on arrival. Clear ends any slide and snaps
 * the bar to the hidden position without animation.
 */
using Product.UI.Component;
using UnityEngine;

namespace Product.View.Parts
{
	public class StoryMenuParts : MonoBehaviour, Model.IStoryAppearanceParts
	{
		[SerializeField]
		private RectTransform animTarget = null;
		[SerializeField]
		private ToggleImageButton autoButton = null;
		[SerializeField]
		private BasicButton inAutoButton = null;
		[SerializeField]
		private BasicText autoButtonText = null;
		[SerializeField]
		private BasicButton menuButton = null, optionButton = null, hideButton = null, logButton = null, skipButton = null;

		/// <summary>The editor wired the menu's buttons to the story screen's OnClick handlers.</summary>
		public void AddClickListeners(Screen.StoryScreen screen)
		{
			menuButton.ClickHandler.AddListener(screen.OnClickMenu); optionButton.ClickHandler.AddListener(screen.OnClickOption); hideButton.ClickHandler.AddListener(screen.OnClickHide);
			logButton.ClickHandler.AddListener(screen.OnClickLog); skipButton.ClickHandler.AddListener(screen.OnClickSkip); autoButton.ClickHandler.AddListener(screen.OnClickAuto); inAutoButton.ClickHandler.AddListener(screen.OnClickAuto);
		}

		private static readonly Vector2 ShowPos = new Vector2(0, 0f);
		/// <summary>
		/// Hidden resting position, 525 units along x from ShowPos; Awake places the bar here
		/// because isShow starts false.
		/// </summary>
		private static readonly Vector2 HidePos = new Vector2(525f, 0f);
		private bool isShow = false;
		private AbstractGoTween tween = null;

		void Awake()
		{
			animTarget.anchoredPosition = isShow ? ShowPos : HidePos;
		}

		public void ToggleShow(System.Action endCallback)
		{
			if (isShow)
				Hide(endCallback);
			else
				Show(endCallback);
		}

		public void Hide(System.Action endCallback)
		{
			ResetTween();
			if (isShow == false)
			{
				endCallback.SafeInvoke();
				return;
			}

			tween = animTarget.AnchoredMoveTo(HidePos, ViewConst.StoryAnimParam.MenuAnimDuration, 0, GoEaseType.CubicInOut, tw =>
			{
				tween.destroy();
				tween = null;
				endCallback.SafeInvoke();
			});
			Go.addTween(tween);
			// isShow flips when the slide starts, not when it ends, so a ToggleShow call during
			// the slide heads back the other way.
			isShow = false;
		}

		public void Clear()
		{
			if (tween != null)
			{
				// complete may run the finish callback, which sets tween to null, so tween is
				// checked again before destroy.
				tween.complete();
				if (tween != null)
					tween.destroy();
				tween = null;
			}
			isShow = false;
			animTarget.anchoredPosition = HidePos;
		}

		public void ToggleAutoButtonVisual(bool isAuto)
		{
			autoButtonText.ColorType = isAuto ? FontColorType.Blue : FontColorType.Normal;
			// In auto mode the toggle button is grayed and the separate inAutoButton is shown;
			// AddClickListeners routes both to OnClickAuto.
			autoButton.IsGray = isAuto;
			inAutoButton.gameObject.SetActive(isAuto);
		}

		public void Appear()
		{
			gameObject.SetActive(true);
		}

		public void Disappear()
		{
			gameObject.SetActive(false);
		}

		private void Show(System.Action endCallback)
		{
			ResetTween();
			if (isShow == true)
			{
				endCallback.SafeInvoke();
				return;
			}
			tween = animTarget.AnchoredMoveTo(ShowPos, ViewConst.StoryAnimParam.MenuAnimDuration, 0, GoEaseType.CubicInOut, tw =>
			{
				tween.destroy();
				tween = null;
				endCallback.SafeInvoke();
			});
			Go.addTween(tween);
			isShow = true;
		}

		private void ResetTween()
		{

			if (tween == null)
				return;

			tween.destroy();
			tween = null;
		}
	}
}
