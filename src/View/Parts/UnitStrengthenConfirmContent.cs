/*
 * Confirmation popup shown before strengthening a unit. The title key comes from the caller, the
 * height grows with the number of warnings, and button 2 only flags the choice and closes. The OK
 * callback is held back until OnClosed, so it runs after the popup has closed.
 */
using System;
using Product.UI.Component;
using Product.View.Model;
using UnityEngine;

namespace Product.View.Parts
{
	public class UnitStrengthenConfirmContent : PopupContentBase
	{
		private readonly IStrengthenConfirmInfo info;
		private readonly Vector2 contentSize;
		private Action onClickOk;
		private Action closeAction;
		private bool isClickOk;
        private string titleKey = string.Empty;

		public UnitStrengthenConfirmContent(IStrengthenConfirmInfo info, Action onClickOk, string titleKey)
		{
			this.info = info;
			this.onClickOk = onClickOk;
            this.titleKey = titleKey;
			isClickOk = false;

			// Base height is 100; null or empty warnings leave it there.
			int height = 100;

			if (info.WarningTexts == null || info.WarningTexts.Length == 0)
			{
				this.contentSize = new Vector2(544f, height);
				return;
			}
			// With warnings, the height adds 10 plus 65 for each one: 2 warnings give 100 + 10 +
			// 130 = 240.
			height += 10;
			height += 65 * info.WarningTexts.Length;
			this.contentSize = new Vector2(544f, height);
		}

		public override string TitleKey
		{
			get { return titleKey; }
		}

		public override string ContentPath
		{
			get { return "Parts/Unit/UnitStrengthenConfirmParts"; }
		}

		public override Vector2 Size
		{
			get { return contentSize; }
		}

		public override RectOffset Padding
		{
			get { return new RectOffset(0, 0, 20, 28); }
		}

		public override PopupContentColor Color
		{
			get { return PopupContentColor.Red; }
		}

		public override PopupContentButton[] ButtonTypes
		{
			get
			{
				return new[]
				{
					PopupContentButton.Negative,
					PopupContentButton.Positive
				};
			}
		}

		public override ButtonSoundType[] ButtonSoundTypes
		{
			get
			{
				return new[]
				{
					ButtonSoundType.Cancel,
					ButtonSoundType.Ok
				};
			}
		}

		public override string[] ButtonTexts
		{
			get
			{
				return new[]
				{
					"UI_BUTTON_CANCEL",
					"UI_BUTTON_OK"
				};
			}
		}


		public override void Initialize(BasePopupParts parts)
		{
			base.Initialize(parts);
			closeAction = parts.Close;
			var stregnthenParts = contentObj.GetComponent<UnitStrengthenConfirmParts>();
			// The part receives the full computed size, not only its height.
			stregnthenParts.Initialize(contentSize, info);
		}

		public override void OnClosed()
		{
			base.OnClosed();
			// Only button 2 sets the flag, so button 1 closes without running the callback.
			if (isClickOk)
			{
				onClickOk.SafeInvoke();
			}
		}

		public override void OnButton1Click()
		{
			closeAction.SafeInvoke();
		}

		public override void OnButton2Click()
		{
			isClickOk = true;
			closeAction.SafeInvoke();
		}
	}
}
