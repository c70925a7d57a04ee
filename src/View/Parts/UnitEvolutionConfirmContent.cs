/*
 * Confirmation popup shown before a unit evolution. The dryrun result decides whether any buttons
 * appear, and the confirm button checks deck membership and intimacy before closing. Closing
 * records whether evolution was chosen. OnClosed then destroys the part and only afterwards runs
 * the evolution callback, so the evolution starts once the popup has closed.
 */
using System;
using Product.UI.Component;
using Product.View.Model;
using UnityEngine;

namespace Product.View.Parts
{
	public class UnitEvolutionConfirmContent : PopupContentBase
	{
		private readonly UnitListInfo baseCardInfo;
		private readonly UnitEvolutionResultInfo dryrunInfo;
        private readonly System.Action onExecuteEvolution;
		private readonly Vector2 contentSize;

		private Action closeAction;
		private UnitEvolutionConfirmParts parts;
		private bool isClickEvolution;

		public UnitEvolutionConfirmContent(UnitListInfo baseCardInfo, UnitEvolutionResultInfo dryrunInfo, Action onExecuteEvolution)
		{
			this.baseCardInfo = baseCardInfo;
			this.dryrunInfo = dryrunInfo;
			this.onExecuteEvolution = onExecuteEvolution;
			// Height is fixed at construction: 670 for a yokai unit, 730 otherwise. The same
			// height is passed to the part in Initialize.
			contentSize = new Vector2(584f, baseCardInfo.IsYokai ? 670 : 730);
			isClickEvolution = false;
		}

		public override string ContentPath
		{
			get { return "Parts/Unit/UnitEvolutionConfirmParts"; }
		}

		public override float ParentWidth
		{
			get { return 584f; }
		}

		public override Vector2 Size
		{
			get { return contentSize; }
		}

		public override RectOffset Padding
		{
			get { return new RectOffset(0, 0, 40, 60); }
		}

		public override PopupContentColor Color
		{
			get { return PopupContentColor.Red; }
		}

		public override string TitleKey
		{
			get { return "UI_TITLE_AWAKENING_CONFIRM"; }
		}

		public override PopupContentButton[] ButtonTypes
		{
			get
			{
				// An invalid evolution gets empty arrays here and in ButtonTexts and
				// ButtonSoundTypes, so all three stay the same length.
				return this.dryrunInfo.IsValidEvolution
					? new []
					{
						PopupContentButton.Negative,
						PopupContentButton.Positive
					}
					: new PopupContentButton[0];
			}
		}

		public override string[] ButtonTexts
		{
			get
			{
				return this.dryrunInfo.IsValidEvolution
					? new []
					{
						"UI_BUTTON_CANCEL",
                        "UI_BUTTON_TO_AWAKENING",
					}
					: new string[0];
			}
		}

		public override ButtonSoundType[] ButtonSoundTypes
		{
			get
			{
				return this.dryrunInfo.IsValidEvolution
					? new []
					{
						ButtonSoundType.Cancel,
						ButtonSoundType.Ok
					}
					: new ButtonSoundType[0];
			}
		}


		public override void Initialize(BasePopupParts parts)
		{
			base.Initialize(parts);
			closeAction = parts.Close;
			this.parts = contentObj.GetComponent<UnitEvolutionConfirmParts>();
			this.parts.Initialize(contentSize.y, this.baseCardInfo, this.dryrunInfo);
		}

		public override void OnClosed()
		{
			base.OnClosed();
			// The part is destroyed before the evolution callback runs.
			parts.Destroy();

			// Only a confirming close starts the evolution; a cancel arrives here with the flag
			// false.
			if (isClickEvolution)
			{
				this.onExecuteEvolution.SafeInvoke();
			}
		}

		public override void OnButton1Click()
		{
			Close(false);
		}

		public override void OnButton2Click()
		{
            // A unit in a deck only gets an alert. This popup stays open and the flag is left
            // unchanged.
            if (baseCardInfo.IsInDeck)
            {
                PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_AWAKENING_IN_DECK");
                return;
            }
            // A non-yokai unit below max intimacy gets a second confirmation. Its Cancel does
            // nothing, and its OK runs Close(true) on this popup.
            if(!this.baseCardInfo.IsYokai && !this.baseCardInfo.IsMaxIntimacy)
            {
                PopupBaseParts.CreateSimple(
                    ScreenRoot.Popup,
                    "UI_TITLE_AWAKENING_CONFIRM",
                    "UI_DES_AWAKENING_TRUST_MAX_CAUTION",
                    PopupContentButton.Negative,
                    "UI_BUTTON_CANCEL",
                    ButtonSoundType.Cancel,
                    null,
                    PopupContentButton.Positive,
                    "UI_BUTTON_OK",
                    ButtonSoundType.Ok,
                    ()=> { Close (true); },
                    true, true);
                return;
            }
		
			 Close(true);
		}

		/// <summary>
		/// The flag is set before closing because OnClosed reads it.
		/// </summary>
		private void Close(bool isEvolution)
		{
			this.isClickEvolution = isEvolution;
			this.closeAction.SafeInvoke();
		}
	}
}
