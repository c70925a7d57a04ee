/*
 * Builds and runs a shared popup shell. Each static factory loads the same common prefab through
 * ScreenManager.AddParts, sets the background alpha, hands one or more IPopup contents to
 * InitializeSetting and then calls Open. InitializeSetting applies the CommonPopupAttr flags to
 * the close button and frame, stores the contents and creates each one under root. The Open,
 * Close, OnOpened and OnClosed overrides then pass each stage to every stored content before the
 * base class runs. InitializeSetting has to run before Open, because Open reads the close button
 * state and needs the list already in place.
 */
using System;
using System.Collections.Generic;

using Product.UI.Component;
using UnityEngine;
using UnityEngine.UI;

namespace Product.View.Parts
{
	public sealed class PopupBaseParts : BasePopupParts
	{
		/// <summary>
		/// Parent transform that SetPopup places every content object under.
		/// </summary>
		[SerializeField]
		private Transform root;

		[SerializeField]
		private Image frame;

		/// <summary>
		/// Active only when ShowCloseButton is passed. Its state also decides offsetY in Open, and
		/// a click on it runs Close.
		/// </summary>
		[SerializeField]
		private BasicButton closeButton;

		/// <summary>
		/// Contents handed to InitializeSetting. It stays null until then, and while it is null the
		/// lifecycle overrides skip notifying contents.
		/// </summary>
		private IList<IPopup> popups;

		/// <summary>
		/// Registers Close on the close button's click handler. A click therefore goes through the
		/// Close override and notifies every content before the base close runs.
		/// </summary>
		void Awake()
		{
			// The editor wired the close button to Close.
			closeButton.ClickHandler.AddListener(Close);
		}


		/// <summary>
		/// General factory for any number of contents. The params array becomes the stored popups
		/// list, and each entry gets its own object under root.
		/// </summary>
		public static PopupBaseParts Create(ScreenRoot root, CommonPopupAttr attribute, params IPopup[] popups)
		{
			var obj = ScreenManager.AddParts<PopupBaseParts>(root, "Common/PopupParts/PopupBaseParts", ResourceCacheKey.Common);
			obj.backgroundAlpha = 0.5f;
			obj.InitializeSetting(attribute, popups);
			obj.Open();
			return obj;
		}

		/// <summary>
		/// Wraps a single prepared SimplePopupContent, which reaches InitializeSetting as a
		/// one-element params array.
		/// </summary>
		public static PopupBaseParts CreateSimple(ScreenRoot root, CommonPopupAttr attribute, SimplePopupContent content)
		{
			var obj = ScreenManager.AddParts<PopupBaseParts>(root, "Common/PopupParts/PopupBaseParts", ResourceCacheKey.Common);
			obj.backgroundAlpha = 0.5f;
			obj.InitializeSetting(attribute, content);
			obj.Open();
			return obj;
		}

		/// <summary>
		/// Shortcut for a one-button notice. It uses a Positive button labelled with the
		/// UI_BUTTON_OK key, the Ok sound and rich text on, and runs the caller's action on click.
		/// </summary>
		public static PopupBaseParts CreateSimple(ScreenRoot root, string title, string message,System.Action button1Action,bool isUseCustomFont = true)
		{
            return CreateSimple(root, title, message, PopupContentButton.Positive, "UI_BUTTON_OK", ButtonSoundType.Ok, button1Action, true, isUseCustomFont);
		}

        /// <summary>
        /// One-button popup with a title. It builds the content in Red and passes
        /// CommonPopupAttr.None as the shell attributes, keeping the 0.5 background alpha.
        /// </summary>
        public static PopupBaseParts CreateSimple(ScreenRoot root, 
            string title, string message, 
            PopupContentButton button1Type, 
            string button1Text,
            ButtonSoundType button1Sound,
            System.Action button1Action,bool isRichText = true, 
            bool isUseCustomFont = true)
		{
			var obj = ScreenManager.AddParts<PopupBaseParts>(root, "Common/PopupParts/PopupBaseParts", ResourceCacheKey.Common);
			var content = new SimplePopupContent(title, message,
                PopupContentColor.Red,
                button1Type,
                button1Text,
                button1Sound,
                button1Action,isRichText ,isUseCustomFont,
                false);
			obj.backgroundAlpha = 0.5f;
			obj.InitializeSetting(CommonPopupAttr.None, content);
			obj.Open();
			return obj;
		}

        /// <summary>
        /// Same as the titled one-button form but with no title. button1Action defaults to null, so
        /// a caller can show a message whose button runs nothing of its own.
        /// </summary>
        public static PopupBaseParts CreateSimple(ScreenRoot root,
            string message,
            PopupContentButton button1Type,
            string button1Text,
            ButtonSoundType button1Sound,
            System.Action button1Action = null,bool isRichText = true, 
            bool isUseCustomFont = true)
        {
            var obj = ScreenManager.AddParts<PopupBaseParts>(root, "Common/PopupParts/PopupBaseParts", ResourceCacheKey.Common);
            var content = new SimplePopupContent(message,
                PopupContentColor.Red,
                button1Type,
                button1Text,
                button1Sound,
                button1Action,isRichText , isUseCustomFont,
                false);
            obj.backgroundAlpha = 0.5f;
            obj.InitializeSetting(CommonPopupAttr.None, content);
            obj.Open();
            return obj;
        }

		/// <summary>
		/// Two-button form with a title. Each button's type, label key, sound and action go
		/// straight into one Red SimplePopupContent.
		/// </summary>
		public static PopupBaseParts CreateSimple(ScreenRoot root,
            string title, string message, 
            PopupContentButton button1Type,
            string button1Text,
            ButtonSoundType button1Sound,
            System.Action button1Action,
            PopupContentButton button2Type,
			string button2Text,
            ButtonSoundType button2Sound,
            System.Action button2Action,bool isRichText = true, 
            bool isUseCustomFont = true)
		{
			var obj = ScreenManager.AddParts<PopupBaseParts>(root, "Common/PopupParts/PopupBaseParts", ResourceCacheKey.Common);
            var content = new SimplePopupContent(title, message, 
                PopupContentColor.Red,
                button1Type,
                button1Text,
                button1Sound,
                button1Action,
                button2Type,
                button2Text,
                button2Sound,
                button2Action, 
                isUseCustomFont,
                isRichText,
                false);
			obj.backgroundAlpha = 0.5f;
			obj.InitializeSetting(CommonPopupAttr.None, content);
			obj.Open();
			return obj;
		}

        /// <summary>
        /// Two-button form without a title, otherwise built like the titled two-button form.
        /// </summary>
        public static PopupBaseParts CreateSimple(ScreenRoot root, 
            string message, 
            PopupContentButton button1Type,
            string button1Text,
            ButtonSoundType button1Sound,
            System.Action button1Action,
            PopupContentButton button2Type,
            string button2Text,
            ButtonSoundType button2Sound,
            System.Action button2Action,bool isRichText = true, 
            bool isUseCustomFont = true)
        {
            var obj = ScreenManager.AddParts<PopupBaseParts>(root, "Common/PopupParts/PopupBaseParts", ResourceCacheKey.Common);
            var content = new SimplePopupContent(message, 
                PopupContentColor.Red,
                button1Type,
                button1Text,
                button1Sound,
                button1Action,
                button2Type,
                button2Text,
                button2Sound,
                button2Action, 
                isUseCustomFont,
                isRichText,
                false);
            obj.backgroundAlpha = 0.5f;
            obj.InitializeSetting(CommonPopupAttr.None, content);
            obj.Open();
            return obj;
        }

		/// <summary>
		/// Alert variant: Blue content with an on-closed callback and no caller-chosen buttons. It
		/// is shown with the close button on and the frame hidden, over a lighter 0.35 background
		/// instead of 0.5. Because ShowCloseButton is set, Open computes offsetY as 18.
		/// </summary>
		public static PopupBaseParts CreateSimpleAlert(ScreenRoot root, string title, string message, System.Action onClosedCallback, bool isRichText = true, bool isUseCustomFont = true)
		{
			var obj = ScreenManager.AddParts<PopupBaseParts>(root, "Common/PopupParts/PopupBaseParts", ResourceCacheKey.Common);
            var content = new SimplePopupContent(title, message, 
                PopupContentColor.Blue, 
                onClosedCallback,
                isUseCustomFont,
                isRichText,
                true);
            var attr = CommonPopupAttr.ShowCloseButton | CommonPopupAttr.HideFrame;
			obj.backgroundAlpha = 0.35f;
			obj.InitializeSetting(attr, content);
			obj.Open();
			return obj;
		}

		/// <summary>
		/// Titleless alert that passes String.Empty as the title to the full overload.
		/// </summary>
		public static PopupBaseParts CreateSimpleAlert(ScreenRoot root, string message, System.Action onClosedCallback, bool isRichText = true, bool isUseCustomFont = true)
		{
			return CreateSimpleAlert(root, String.Empty, message, onClosedCallback, isRichText, isUseCustomFont);
		}

		/// <summary>
		/// Titled alert with no close callback; null is passed on as onClosedCallback.
		/// </summary>
		public static PopupBaseParts CreateSimpleAlert(ScreenRoot root, string title, string message, bool isRichText = true, bool isUseCustomFont = true)
		{
			return CreateSimpleAlert(root, title, message, null, isRichText, isUseCustomFont);
		}

		/// <summary>
		/// Message-only alert with an empty title and a null callback.
		/// </summary>
		public static PopupBaseParts CreateSimpleAlert(ScreenRoot root, string message, bool isRichText = true, bool isUseCustomFont = true)
		{
			return CreateSimpleAlert(root, String.Empty, message, null, isRichText, isUseCustomFont);
		}


		public override void Open()
		{
			// Reads the button state that InitializeSetting set. It gives 18 when ShowCloseButton
			// was passed, as in CreateSimpleAlert, and 0 when the button was left inactive.
			offsetY = closeButton.gameObject.activeSelf ? 18f : 0f;

			// Each content gets OnOpen before the base opening runs. The list is null if
			// InitializeSetting never ran or was given a null array.
			if (popups != null)
			{
				popups.ForEach(p => p.OnOpen());
			}

			base.Open();
		}
		/// <summary>
		/// Mirror of Open: each content gets OnClose first, then the base close runs. This is
		/// reached from the close button and from contents that hold parts.Close as their close
		/// action.
		/// </summary>
		public override void Close()
		{
			if (popups != null)
			{
				popups.ForEach(p => p.OnClose());
			}

			base.Close();
		}

		/// <summary>
		/// Passes the opened stage to each content before the base handler runs.
		/// </summary>
		protected override void OnOpened()
		{
			if (popups != null)
			{
				popups.ForEach(p => p.OnOpened());
			}

			base.OnOpened();
		}

		/// <summary>
		/// Each content's OnClosed runs before base.OnClosed.
		/// </summary>
		protected override void OnClosed()
		{
			if (popups != null)
			{
				popups.ForEach(p => p.OnClosed());
			}

			base.OnClosed();
		}

		/// <summary>
		/// Applies the attribute flags, stores the contents and creates them. It has to run before
		/// Open.
		/// </summary>
		private void InitializeSetting(CommonPopupAttr attribute, params IPopup[] popups)
		{
			// The close button is active only when every ShowCloseButton bit is present in
			// attribute.
			closeButton.gameObject.SetActive((attribute & CommonPopupAttr.ShowCloseButton) == CommonPopupAttr.ShowCloseButton);
			// The frame stays visible unless a HideFrame bit is set. CreateSimpleAlert sets it, so
			// alerts draw without the frame.
			frame.enabled = (attribute & CommonPopupAttr.HideFrame) == 0;

			// The array itself is kept as the list, so the lifecycle overrides later notify the
			// same contents in the same order.
			this.popups = popups;
			if (popups != null)
			{
				popups.ForEach(this.SetPopup);
			}
		}

		/// <summary>
		/// Creates one content through popup.Create and places it under root. The content then
		/// binds to this shell through Initialize.
		/// </summary>
		private void SetPopup(IPopup popup)
		{
			var obj = popup.Create();
			// SetParent keeps the world transform by default. The local position, scale and
			// rotation are therefore reset afterwards so the content sits at root's origin at unit
			// scale.
			obj.transform.SetParent(root);
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			obj.transform.localRotation = Quaternion.identity;
			// After SetParent the new object is the last child, and moving it to childCount - 2
			// puts it just before the child that was last. For example, children A, B, C become A,
			// B, C, N, and index 2 gives A, B, N, C, so C still draws above the content.
			obj.transform.SetSiblingIndex(root.childCount - 2);
			// Initialize comes after placement, so the content's object already sits under root
			// when it binds to this shell.
			popup.Initialize(this);
		}

	}
}
