/*
 * Shows and hides one item picture in a story view by building tweens on request. Create takes an
 * instance from the resource cache, parks it at the start scale with zero alpha and marks it
 * clear. CreateNextCommand then turns a show or hide command into a tween flow that the caller
 * plays. Show loads the sprite only when the command differs from the current Info, then fades in
 * while growing from 0.65 to full scale. Hide runs the reverse and, once it finishes, clears the
 * sprite and Info before calling the caller's callback.
 */
using Product.View.Model;
using UnityEngine;
using UnityEngine.UI;

namespace Product.View.Parts
{
	public class StoryItemParts : MonoBehaviour, IStoryCommandParts, IStoryAppearanceParts
	{
		[SerializeField]
		private CanvasGroup root = null;
		[SerializeField]
		private Image itemImage = null;

		private RectTransform cachedRectTransform = null;

		/// <summary>
		/// Anchored position that SetItem resets to on every show, even when the sprite is reused.
		/// </summary>
		private static readonly Vector3 DefaultPos = new Vector3(0f, 114f, 0f);
		/// <summary>
		/// Scale the item rests at before a show and after a hide; Create also starts a new
		/// instance here.
		/// </summary>
		private static readonly Vector3 StartScale = new Vector3(0.65f, 0.65f, 1.0f);
		private static readonly Vector3 EndScale = new Vector3(1, 1, 1);

		public StoryItemShowCommand Info { get; private set; }

		public bool IsClear { get; private set; }

		public RectTransform CachedRectTransform
		{
			// The cast result is cached once it succeeds; if this object's transform is not a
			// RectTransform the getter returns null.
			get { return cachedRectTransform ?? (cachedRectTransform = transform as RectTransform); }
		}

		public static StoryItemParts Create(Transform parent, ResourceCacheKey cacheKey)
		{
			var go = ResourceManager.GetSync<GameObject>("Parts/Story/ItemParts", cacheKey);
			go.transform.SetParent(parent);
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = StartScale;
			go.transform.localRotation = Quaternion.identity;
			
			var parts = go.GetComponent<StoryItemParts>();
			parts.IsClear = true;
			// Alpha zero keeps the new instance invisible until a show tween fades it in.
			parts.root.alpha = 0f;
			return parts;
		}

		public void Clear()
		{
			itemImage.sprite = null;
			IsClear = true;
			Info = null;
		}

		public void Dispose()
		{
			Clear();
			ResourceManager.ReturnRecyclePool(gameObject);
		}

		public AbstractGoTween CreateNextCommand(IStoryCommand command, bool isInSkip, System.Action callback)
		{
			// Dispatch is by exact runtime type, so a subclass of either command matches neither
			// branch and null is returned; isInSkip is not read here.
			IsClear = false;
			var type = command.GetType();
			AbstractGoTween result = null;
			if (type == typeof(StoryItemShowCommand))
			{
				result = GetItemShow(command as StoryItemShowCommand, callback);
			}
			else if (type == typeof(StoryItemHideCommand))
			{
				result = GetItemHide(command as StoryItemHideCommand, callback);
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

		private void SetItem(StoryItemShowCommand command)
		{
			// Comparing with the previous command with Equals avoids reloading the sprite when the
			// same item is shown again.
			if (Info == null || !Info.Equals(command))
			{
				itemImage.sprite = ResourceManager.GetSync<Sprite>(command.AssetPath,
					ScreenManager.CurrentScreen.CacheKey);
				Info = command;
			}

			CachedRectTransform.anchoredPosition = DefaultPos;
		}

		private AbstractGoTween GetItemShow(StoryItemShowCommand command, System.Action endCallback)
		{
			SetItem(command);
			// The caller is notified only when the whole flow completes, after both the fade and
			// the scale tween finish.
			var config = new GoTweenCollectionConfig().setId(1).onComplete(
			tw =>
			{
				endCallback.SafeInvoke();
			});

			return new GoTweenFlow(config)
				.insert(0f, root.FadeTo(1f, ViewConst.StoryAnimParam.ItemAnimDuration, GoEaseType.QuadOut))
				.insert(0f, CachedRectTransform.LocalScaleFromTo(StartScale, EndScale, ViewConst.StoryAnimParam.ItemAnimDuration, GoEaseType.BackOut));
		}

		private AbstractGoTween GetItemHide(StoryItemHideCommand command, System.Action endCallback)
		{
			var config = new GoTweenCollectionConfig().setId(1).onComplete(
			tw =>
			{
				// Clearing before the callback sets Info back to null, so the next show loads its
				// sprite again.
				Clear();
				endCallback.SafeInvoke();
			});
			return new GoTweenFlow(config)
				.insert(0f, root.FadeTo(0f, ViewConst.StoryAnimParam.ItemAnimDuration, GoEaseType.QuadIn))
				.insert(0f, CachedRectTransform.LocalScaleFromTo(EndScale, StartScale, ViewConst.StoryAnimParam.ItemAnimDuration, GoEaseType.BackIn));
		}
	}
}
