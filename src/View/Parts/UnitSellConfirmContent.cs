/*
 * Confirmation popup for selling units. It shows the sell dryrun info in its part; button 1 only
 * closes, while button 2 runs the caller's callback and then closes.
 */
using System;
using Product.UI.Component;
using Product.View.Model;
using UnityEngine;

namespace Product.View.Parts
{
	public class UnitSellConfirmContent : PopupContentBase
	{
		private SellConfirmParts content;

		private UnitSellDryrunInfo info;
		private Action closeAction;
        private Action okCallback;

		public UnitSellConfirmContent(UnitSellDryrunInfo info, Action okCallback)
		{
			this.info = info;
            this.okCallback = okCallback;
        }

		public override string TitleKey
		{
			get { return "UI_TITLE_UNIT_SELL"; }
		}

		public override string ContentPath
		{
			get { return "Parts/Unit/SellConfirmParts"; }
		}

		public override Vector2 Size
		{
			get
			{
				// Width comes from ParentWidth. Height is 320 until Initialize finds the part,
				// then it is the part's height.
				if (content == null) return new Vector2(ParentWidth, 320f);
				return new Vector2(ParentWidth, content.Height);
			}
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


		public override void Initialize(BasePopupParts parts)
		{
			base.Initialize(parts);
			closeAction = parts.Close;
			content = contentObj.GetComponent<SellConfirmParts>();
			content.Initialize(info);
            // UpdateView runs once content is set, so Size returns the part's height rather than
            // 320.
            contentBaseParts.UpdateView();
        }

		public override void OnButton1Click()
		{
			closeAction.SafeInvoke();
		}

		public override void OnButton2Click()
		{
            // The callback runs before closing, while this popup is still open, unlike the
            // strengthen confirm, which waits for OnClosed.
            okCallback.SafeInvoke();
            closeAction.SafeInvoke();
		}
	}
}
