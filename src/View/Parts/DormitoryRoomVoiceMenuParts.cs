/*
 * Builds a voice menu panel that slides in from the side. Create takes a pooled instance, parents
 * it under root, fills a fixed-size list through VoiceCellProvider, hooks the BGM toggle, and
 * parks the panel at x 280. Show activates it and tweens x from 280 to 0 over 0.3 seconds. The
 * close button stops the current voice and Hide tweens back to 280. Once that tween completes,
 * Hide invokes the close callback and then Destroy, which removes the toggle listener and returns
 * the object to the pool.
 */
using System;
using System.Collections.Generic;
using Product.UI.Component;
using Product.View.Model;
using UnityEngine;
using UnityEngine.Events;

namespace Product.View.Parts
{
	public class DormitoryRoomVoiceMenuParts : MonoBehaviour
	{
		private const float ShowPosX = 0f;

		private const float HidePosX = 280f;

		[SerializeField]
		private BasicFixedSizeList voiceList;

		[SerializeField]
		private BasicToggle bgmToggle;

		[SerializeField]
		private RectTransform root;

		[SerializeField]
		private BasicButton closeButton;

		// The editor wired the close button to OnClickClose.
		private void Awake() { closeButton.ClickHandler.AddListener(OnClickClose); }

		private UnityAction<bool> onChangeBgmToggle;

		private Action onCloseCallback;

		private GoTweenFlow tween;

		public static DormitoryRoomVoiceMenuParts Create(RectTransform root, List<DormitoryVoiceInfo> voiceList, Action<DormitoryVoiceInfo> onClickVoice, Action onCloseCallback, UnityAction<bool> onChangeBgm)
		{
			GameObject sync = ResourceManager.GetSync<GameObject>("Parts/Dormitory/DormitoryRoomVoiceMenuParts", ScreenManager.CurrentScreen.CacheKey);
			DormitoryRoomVoiceMenuParts component = sync.GetComponent<DormitoryRoomVoiceMenuParts>();
			sync.transform.SetParent(root);
			sync.transform.localScale = Vector3.one;
			sync.transform.localRotation = Quaternion.identity;
			sync.transform.localPosition = Vector3.zero;
			// The provider keeps the caller's list itself, so its Len follows later changes to
			// that list.
			component.voiceList.Provider = new VoiceCellProvider(voiceList, onClickVoice);
			component.voiceList.Populate(0);
			component.onCloseCallback = onCloseCallback;
			component.onChangeBgmToggle = onChangeBgm;
			component.bgmToggle.onValueChanged.AddListener(component.onChangeBgmToggle);
			component.bgmToggle.ForceSetIsOn(isOn: true);
			// Parks the panel at x 280, the same off-screen x that Show starts from.
			component.root.anchoredPosition = new Vector2(280f, component.root.anchoredPosition.y);
			return component;
		}

		public void Destroy()
		{
			RemoveHandler();
			ResourceManager.ReturnRecyclePool(base.gameObject);
		}

		public void RemoveHandler()
		{
			// Leaves the toggle on before the listener is detached, matching the state Create
			// sets.
			bgmToggle.ForceSetIsOn(isOn: true);
			if (bgmToggle.onValueChanged != null && onChangeBgmToggle != null)
			{
				bgmToggle.onValueChanged.RemoveListener(onChangeBgmToggle);
			}
			// Clearing the field makes a second call skip RemoveListener.
			onChangeBgmToggle = null;
		}

		public void OnClickClose()
		{
			SoundManager.StopCurrentVoice();
			Hide();
		}

		public void Show()
		{
			base.gameObject.SetActive(value: true);
			tween = new GoTweenFlow(new GoTweenCollectionConfig().setId(1));
            Vector2 anchoredPosition = root.anchoredPosition;
            // The start x is forced to 280 whatever the current position is, so every Show slides
            // the full distance to 0.
            anchoredPosition.x = 280f;
            tween.insert(0f, root.AnchoredMoveFromTo(anchoredPosition, new Vector2(0f, anchoredPosition.y), 0.3f, 0f, GoEaseType.QuartOut));
            // The handler captures its own flow, and it clears the field only if no later Show or
            // Hide has replaced the tween.
            GoTweenFlow showTween = tween;
            tween.setOnCompleteHandler(delegate
            {
                showTween.complete();
                showTween.destroy();
                if (tween == showTween)
                {
                    tween = null;
                }
            });
            tween.play();
		}

		private void Hide()
		{
			tween = new GoTweenFlow(new GoTweenCollectionConfig().setId(1));
            Vector2 anchoredPosition = root.anchoredPosition;
            anchoredPosition.x = 0f;
            tween.insert(0f, root.AnchoredMoveFromTo(anchoredPosition, new Vector2(280f, anchoredPosition.y), 0.3f, 0f, GoEaseType.QuartOut));
            tween.setOnCompleteHandler(delegate
            {
                tween.complete();
                tween.destroy();
                tween = null;
                // The close callback runs before Destroy detaches the toggle and pools the object.
                onCloseCallback.SafeInvoke();
                Destroy();
            });
            tween.play();
		}

		private class VoiceCellProvider : ICellProvider
		{
			/// <summary>
			/// Every voice cell is 240 by 116.
			/// </summary>
			private static readonly Vector2 CellSize = new Vector2(240f, 116f);

			private readonly List<DormitoryVoiceInfo> voices;

			private readonly Action<DormitoryVoiceInfo> onClickVoice;

			public int Len => voices.Count;

			public Vector2 Size => CellSize;

			public VoiceCellProvider(List<DormitoryVoiceInfo> voices, Action<DormitoryVoiceInfo> onClickVoice)
			{
				this.voices = voices;
				this.onClickVoice = onClickVoice;
			}

			public RectTransform GetCell(int index)
			{
				// Indexes outside 0 to Len-1 yield null instead of a cell.
				if (index < 0 || Len <= index)
				{
					return null;
				}
				GameObject sync = ResourceManager.GetSync<GameObject>("Parts/Dormitory/DormitoryVoiceParts", ScreenManager.CurrentScreen.CacheKey);
				DormitoryVoiceParts component = sync.GetComponent<DormitoryVoiceParts>();
				// A pooled cell is rebound to this voice and the shared click callback.
				component.ResetView(voices[index], onClickVoice);
				return component.CachedRectTransform;
			}

			public void ReturnCell(GameObject cell)
			{
				ResourceManager.ReturnRecyclePool(cell);
			}
		}
	}
}
