/*
 * Sort-settings popup that edits a caller-owned UnitSortInfo. Initialize keeps the popup's Close
 * as closeAction and seeds CardSortParts from the info. The first button only closes. The second
 * writes the chosen sort and direction into the same object, fires onDecided, then closes.
 * onClosed runs before the base close handling.
 */
using Product.UI.Component;
using Product.View.Model;
using System;
using UnityEngine;

namespace Product.View.Parts
{
	public class CardSortContent : PopupContentBase
	{
		/// <summary>
		/// OnButton2Click changes this object in place, so the caller reads the result from its own
		/// instance rather than from a return value.
		/// </summary>
		private readonly UnitSortInfo info;        // カードの並び替え用情報
		private readonly Action onClosed;          // OnClosed()
		private readonly Action onDecided;         // 値変更イベント

		private Action closeAction;  // ポップアップを閉じる処理

		private CardSortParts parts;

		public CardSortContent(UnitSortInfo info, Action onClosed, Action onDecided)
		{
			this.info = info;
			this.onClosed = onClosed;
			this.onDecided = onDecided;
		}

		public override string ContentPath
		{
			get
			{
				return "Parts/Common/CardSortParts";
			}
		}
		public override float ParentWidth
		{
			get
			{
				return 584f;
			}
		}
		public override Vector2 Size
		{
			get
			{
				return new Vector2(584f, 340f);
			}
		}
		public override RectOffset Padding
		{
			get
			{
				return new RectOffset(0, 0, 20, 28);
			}
		}
		public override PopupContentColor Color
		{
			get
			{
				return PopupContentColor.Red;
			}
		}
		public override PopupContentButton[] ButtonTypes
		{
			get
			{
				return new PopupContentButton[]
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
				return new string[]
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
				return new ButtonSoundType[]
				{
					ButtonSoundType.Cancel,
					ButtonSoundType.Ok
				};
			}
		}

		public override void Initialize(BasePopupParts parts)
		{
			base.Initialize(parts);
			this.closeAction = parts.Close;
			this.parts = this.contentObj.GetComponent<CardSortParts>();
			this.parts.Initialize(info.Sort, info.IsAsc, info.IsStudent);
		}

		public override void OnClosed()
		{
			onClosed.SafeInvoke();
			base.OnClosed();
		}

		public override void OnButton1Click()
		{
			this.closeAction.SafeInvoke();
		}

		public override void OnButton2Click()
		{
			// IsStudent is passed into the parts but never written back; only Sort and IsAsc
			// change. They are assigned before onDecided runs, so the callback already sees the
			// new values.
			info.Sort = this.parts.SelectedSort;
			info.IsAsc = this.parts.IsAsc;
			onDecided.SafeInvoke();
			this.closeAction.SafeInvoke();
		}
	}
}
