/*
 * Confirmation popup that shows a user name and a description key, with cancel and OK buttons.
 * Initialize keeps the popup's Close, fills ConfirmWithUserNameParts and refreshes the base view
 * so the layout takes the real content height. Cancel only closes. OK calls the base handler, then
 * decideCallback, then closes.
 */
using Product.UI.Component;
using Product.View.Model;
using UnityEngine;
using System;

namespace Product.View.Parts
{
	/// <summary>
	/// **************************************************************************
	/// [Class-Name]	ユーザー確認ポップアップのコンテンツ
	/// [Summary]		ユーザー名付きの確認ポップアップの中身
	/// [CreateDate]	2017/08/03
	/// **************************************************************************
	/// [History] 初期作成
	/// </summary>
	public class ConfirmWithUserNameContent : PopupContentBase
	{
		/// <summary>
		/// These fields are set only in the constructor and passed to the parts in Initialize;
		/// nothing else changes them.
		/// </summary>
		private string titleKey;
		private string userName;
		private string descriptionKey;
		private Action decideCallback;

		private ConfirmWithUserNameParts content;
		private Action closeAction;

		public ConfirmWithUserNameContent(string titleKey, string userName, string descriptionKey, Action decideCallback)
		{
			this.titleKey = titleKey;
			this.userName = userName;
			this.descriptionKey = descriptionKey;
			this.decideCallback = decideCallback;
		}

		public override string TitleKey
		{
			get
			{
				return this.titleKey;
			}
		}

		public override string ContentPath
		{
			get
			{
				return "Parts/Guild/ConfirmWithUserNameParts";
			}
		}

		public override Vector2 Size
		{
			get
			{
				// Before Initialize runs, content is null and the height falls back to 100.
				// Afterwards it is the parts' measured Height at a fixed width of 460.
				float height = this.content == null ? 100f : this.content.Height;
				return new Vector2(460f, height);
			}
		}

		public override RectOffset Padding
		{
			get
			{
				return new RectOffset(0, 0, 25, 20);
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
			this.content = this.contentObj.GetComponent<ConfirmWithUserNameParts>();
			this.content.Initialize(this.userName, this.descriptionKey);
			// Called once the parts hold their text, so that Size now reports the parts' height
			// instead of the 100 placeholder.
			this.contentBaseParts.UpdateView();
		}

		public override void OnButton1Click()
		{
			base.OnButton1Click();
			this.closeAction.SafeInvoke();
		}

		public override void OnButton2Click()
		{
			// The decision callback runs before closeAction, so any work it starts begins while
			// this content is still the popup's content.
			base.OnButton2Click();
			this.decideCallback.SafeInvoke();
			this.closeAction.SafeInvoke();
		}
	}
}
