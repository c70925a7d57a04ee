/*
 * Popup content for the terms-of-use prompt. It loads its prefab part, passes the show-terms
 * action to it and sizes itself from the part's height. Button 1 only raises an error alert and
 * leaves the prompt open, while button 2 runs the decide action and then closes the shell.
 */
using System;
using Product.UI.Component;
using UnityEngine;

namespace Product.View.Parts
{
	public class TermsOfUseContent : PopupContentBase
	{
		private readonly Action decideAction;
		private readonly Action showTermOfUseAction;

		private TermsOfUseParts content;
		private Action closeAction;

		public TermsOfUseContent(Action decideAction, Action showTermOfUseAction)
		{
			this.decideAction = decideAction;
			this.showTermOfUseAction = showTermOfUseAction;
		}

		public override string TitleKey
		{
			get { return String.Empty; }
		}

		public override string ContentPath
		{
			get { return "Parts/Opening/TermsOfUseParts"; }
		}

		public override Vector2 Size
		{
			get
			{
				const float width = 446f;
				// Falls back to 100 until Initialize finds the part; after that, the part's own
				// height is used.
				var height = content == null ? 100f : content.Height;
				return new Vector2(width, height);
			}
		}

		public override PopupContentButton[] ButtonTypes
		{
			get
			{
				return new []
				{
					PopupContentButton.Negative,
					PopupContentButton.Positive
				};
			}
		}

		public override string[] ButtonTexts
		{
			get
			{
				return new []
				{
					"UI_BUTTON_TERMS_OF_USE_NO",
					"UI_BUTTON_TERMS_OF_USE_YES"
				};
			}
		}

		public override ButtonSoundType[] ButtonSoundTypes
		{
			get
			{
				return new []
				{
					ButtonSoundType.Cancel,
					ButtonSoundType.Ok
				};
			}
		}

		public override void Initialize(BasePopupParts parts)
		{
			base.Initialize(parts);
			closeAction = parts.Close;
			content = contentObj.GetComponent<TermsOfUseParts>();
			content.Initialize(showTermOfUseAction);
            // UpdateView runs after content is set, so at this point Size reports content.Height
            // instead of the 100 fallback.
            contentBaseParts.UpdateView();
		}

		public override void OnButton1Click()
		{
			base.OnButton1Click();
			// No close call follows, so the terms prompt stays up beneath the alert.
			PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_TERMS_OF_USE_ERROR");
		}

		public override void OnButton2Click()
		{
			base.OnButton2Click();
			decideAction.SafeInvoke();
			closeAction.SafeInvoke();
		}
	}
}
