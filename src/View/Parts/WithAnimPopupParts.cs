/*
 * A popup frame that hosts any number of IPopup bodies and plays an animation effect on open and
 * close. Create adds the frame to the screen and builds each body under root through
 * InitializeSetting. It then starts a coroutine that opens the frame and, after an optional delay,
 * plays the Open effect. Each lifecycle override passes the same stage to every body before the
 * base class handles it, and OnClosed disposes the effect.
 */
using System.Collections;
using System.Collections.Generic;
using Product.UI.Component;
using Product.UI.Effect;
using UnityEngine;
using UnityEngine.UI;

namespace Product.View.Parts
{
	/// <summary>
	/// アニメーション付きポップアップパーツ.
	/// </summary>
	public sealed class WithAnimPopupParts : BasePopupParts
	{
		[SerializeField]
		Transform root;
		
		[SerializeField]
		Image frame;
		
		[SerializeField]
		BasicButton closeButton;
		
		AnimationEffect effect;

		IList<IPopup> popups;

		/// <summary>
		/// Stays false until the Open effect has started. Close is ignored before that, so a close
		/// during the delay does nothing.
		/// </summary>
		bool isStartOpenAnimation;

		void Awake()
		{
			// The editor wired the close button to Close.
			closeButton.ClickHandler.AddListener(Close);
		}

		/// <summary>
		/// 生成.
		/// </summary>
		public static WithAnimPopupParts Create(ScreenRoot root, CommonPopupAttr attribute, float offsetY, float popupDelay,
		                                        string effectPath, float effectDelay, ResourceCacheKey key, params IPopup[] popups)
		{
			WithAnimPopupParts parts = ScreenManager.AddParts<WithAnimPopupParts>(root, "Common/PopupParts/WithAnimPopupParts", key);
			parts.backgroundAlpha = 0.5f;
			parts.offsetY = offsetY;
			parts.openDelay = popupDelay;
			parts.effect = new AnimationEffect(effectPath, key);
			parts.InitializeSetting(attribute, popups);
			parts.StartCoroutine(parts.OpenAndPlayEffect(effectDelay));
			return parts;
		}
		
		/// <summary>
		/// 開く.
		/// </summary>
		public override void Open()
		{
			if (popups != null)
			{
				popups.ForEach(p => { p.OnOpen(); });
			}
			
			base.Open();
		}

		/// <summary>
		/// 閉じる.
		/// </summary>
		public override void Close()
		{
			if (!isStartOpenAnimation)
			{
				return;
			}
			
			if (popups != null)
			{
				popups.ForEach(p => { p.OnClose(); });
			}

			// The Close effect starts before base.Close. OnClosed later disposes the effect and
			// clears the field.
			effect.Play("Close");
			base.Close();
		}

		protected override void OnOpened()
		{
			if (popups != null)
			{
				popups.ForEach(p => { p.OnOpened(); });
			}

			base.OnOpened();
		}

		protected override void OnClosed()
		{
			if (popups != null)
			{
				popups.ForEach(p => { p.OnClosed(); });
			}
			
			effect.Dispose();
			effect = null;

			base.OnClosed();
		}

		private void InitializeSetting(CommonPopupAttr attribute, params IPopup[] popups)
		{
			// The close button shows only when ShowCloseButton is set, and the frame image is
			// disabled when HideFrame is set.
			closeButton.gameObject.SetActive((attribute & CommonPopupAttr.ShowCloseButton) == CommonPopupAttr.ShowCloseButton);
			frame.enabled = (attribute & CommonPopupAttr.HideFrame) == 0;
			
			this.popups = popups;
			if (popups != null)
			{
				popups.ForEach(p => { SetPopup(p); });
			}

			this.isStartOpenAnimation = false;
		}

		private void SetPopup(IPopup popup)
		{
			GameObject contents = popup.Create();
			contents.transform.SetParent(this.root);
			contents.transform.localPosition = Vector3.zero;
			contents.transform.localScale = Vector3.one;
			contents.transform.localRotation = Quaternion.identity;
			// After SetParent the body is the last child. Moving it to childCount - 2 puts it just
			// ahead of the child that was last. For example, with 3 children already under root it
			// lands at index 2, in front of the old last child now at index 3.
			contents.transform.SetSiblingIndex(this.root.childCount - 2);

			// Each body receives this frame only after it has been parented and placed.
			popup.Initialize(this);
		}
		
		IEnumerator OpenAndPlayEffect(float effectDelay)
		{
			this.Open();

			// With a delay of zero or less, the effect plays in the same call as Open.
			if (effectDelay > 0.0f)
			{
				yield return new WaitForSeconds(effectDelay);
			}
		
			effect.Play(this.transform, "Open");
			this.isStartOpenAnimation = true;
		}
	}
}
