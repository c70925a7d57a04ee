/*
 * Drives a letter overlay in a story view through tweens built per command. A show command while
 * IsClear is true runs the full entrance: the background turns on, then the content slides up from
 * 18 units below while fading in, followed by a wait. While a letter is already up, a show command
 * only swaps the content when a wait tween begins. A hide command fades and slides the content
 * out; Clear then resets the sprite, text, background and alpha and sets IsClear again, so the
 * next show uses the entrance.
 */
using Product.UI.Component;
using Product.View.Model;
using UnityEngine;
using UnityEngine.UI;

namespace Product.View.Parts
{
	public class StoryLetterParts : MonoBehaviour, IStoryCommandParts, IStoryAppearanceParts
	{
		[SerializeField]
		private GameObject background = null;
		[SerializeField]
		private CanvasGroup root = null;
		[SerializeField]
		private Image letterSignImage = null;
		[SerializeField]
		private BasicText letterContent = null;

		private RectTransform cachedRectTransform = null;

		private static readonly Vector2 DefaultPosition = new Vector2(0,0);
		/// <summary>
		/// Offset from DefaultPosition where the entrance starts and the exit ends.
		/// </summary>
		private static readonly Vector2 AnimPosition = new Vector2(0, -18);

		public bool IsClear { get; private set; }

		public RectTransform CachedRectTransform
		{
			// Cached on first read; this is root's transform, not this component's own, so the
			// slide moves what root holds.
			get { return cachedRectTransform ?? (cachedRectTransform = root.transform as RectTransform); }
		}

		void Awake()
		{
			// Starts clear so the first show command takes the entrance path.
			IsClear = true;
		}

		public void Clear()
		{
			letterSignImage.sprite = null;
			letterSignImage.enabled = false;
			letterContent.ClearText();
			background.SetActive(false);
			root.alpha = 0;
			IsClear = true;
		}

		public AbstractGoTween CreateNextCommand(IStoryCommand command, bool isInSkip, System.Action callback)
		{
			var type = command.GetType();
			AbstractGoTween result = null;
			if (type == typeof(StoryLetterShowCommand))
			{
				// IsClear is turned off when the tween is built, not when it plays, so a second
				// show issued before this one finishes takes the change path.
				if (IsClear)
				{
					IsClear = false;
					result = GetLetterShow(command as StoryLetterShowCommand, callback);
				}
				else
				{
					result = GetLetterChange(command as StoryLetterShowCommand, callback);
				}
			}
			else if (type == typeof(StoryLetterHideCommand))
			{
				result = GetLetterHide(command as StoryLetterHideCommand, callback);
			}

			return result;
		}

		public void Appear()
		{
			gameObject.SetActive(true);
		}

		public void Disappear()
		{
			gameObject.SetActive(false);
		}

		private void SetLetter(StoryLetterShowCommand command)
		{
			// The sprite is loaded even when the sign stays hidden; it is fetched from the cache
			// only when IsNeedShowSign is true.
			ResourceManager.LoadSync<Sprite>(command.AssetPath,
				ScreenManager.CurrentScreen.CacheKey);
			letterSignImage.enabled = command.IsNeedShowSign;
			letterSignImage.sprite = command.IsNeedShowSign ? ResourceManager.GetSync<Sprite>(command.AssetPath, ScreenManager.CurrentScreen.CacheKey) : null;
			// Resizes the image to the pixel size of the sprite just assigned.
			letterSignImage.SetNativeSize();
			letterContent.text = command.Content;
		}

		private AbstractGoTween GetLetterShow(StoryLetterShowCommand command, System.Action endCallback)
		{
			SetLetter(command);
			var config = new GoTweenCollectionConfig().setId(1)
				.onBegin(
					_ =>
					{
						// Set in onBegin rather than when the flow is built, so the background and
						// start position apply only once the flow actually starts playing.
						background.SetActive(true);
						root.alpha = 0f;
						CachedRectTransform.anchoredPosition = AnimPosition;
					}).onComplete(
					_ =>
					{
						endCallback.SafeInvoke();
					});
			return new GoTweenFlow(config)
				.insert(0f, root.FadeTo(1f, ViewConst.StoryAnimParam.LetterAnimDuration, GoEaseType.QuadOut))
				.insert(0f, CachedRectTransform.AnchoredPositionFromTo(AnimPosition, DefaultPosition, ViewConst.StoryAnimParam.LetterAnimDuration, GoEaseType.BackOut))
				.insert(ViewConst.StoryAnimParam.LetterAnimDuration, CreateTweenForDelay(ViewConst.StoryAnimParam.LetterWaitDuration));
		}

		private AbstractGoTween GetLetterChange(StoryLetterShowCommand command, System.Action endCallback)
		{
			var config = new GoTweenConfig().setId(1).onBegin(_ =>
			{
				// Content is swapped when the wait begins, not when the tween is built, so the
				// change stays in step with playback.
				SetLetter(command);
			}).onComplete(tween => endCallback.SafeInvoke());
			return CreateTweenForDelay(ViewConst.StoryAnimParam.LetterWaitDuration, config);
		}

		private AbstractGoTween GetLetterHide(StoryLetterHideCommand command, System.Action endCallback)
		{
			var config = new GoTweenCollectionConfig().setId(1).onComplete(
				_ =>
				{
					// Clear sets IsClear back to true, so the next show command runs the full
					// entrance again.
					Clear();
					endCallback.SafeInvoke();
				});
			return new GoTweenFlow(config)
				.insert(0f, root.FadeTo(0f, ViewConst.StoryAnimParam.LetterAnimDuration, GoEaseType.QuadIn))
				.insert(0f, CachedRectTransform.AnchoredPositionFromTo(DefaultPosition, AnimPosition, ViewConst.StoryAnimParam.LetterAnimDuration, GoEaseType.BackIn));
		}

		private AbstractGoTween CreateTweenForDelay(float delayTime, GoTweenConfig config = null)
		{
			if (config == null)
				config = new GoTweenConfig().setId(1);
			// The tween targets this component with no properties added, so it only lets time pass
			// before its callbacks fire.
			return new GoTween(this, delayTime, config);
		}
	}
}
