/*
 * Confirmation popup with cancel and OK buttons, showing a user name plus a description and an
 * attention text given by key. Initialize keeps the popup's Close, fills ConfirmUserParts, then
 * asks the base parts to refresh. That refresh lets the size be re-read from the filled content.
 * Cancel only closes; OK runs decideCallback and then closes.
 */
using Product.UI.Component;
using System;
using UnityEngine;
using Product;

namespace Product.View.Parts
{
	/// <summary>
	/// **************************************************************************
	/// [Class-Name]	ユーザー確認ポップアップのコンテンツ
	/// [Summary]		たまに出てくるやつの中身じゃよ
	/// [CreateDate]	2017/08/02
	/// **************************************************************************
	/// [History] 初期作成
	/// </summary>
	public class ConfirmUserContent : PopupContentBase
	{
		private readonly string titleKey;
		private readonly string userName;
		private readonly string descriptionKey;
		private readonly string attentionKey;
		private readonly Action decideCallback;

		private ConfirmUserParts content;
		private Action closeAction;

		public ConfirmUserContent(string titleKey, string userName, string descriptionKey, string attentionKey, Action decideCallback)
		{
			this.titleKey = titleKey;
			this.userName = userName;
			this.descriptionKey = descriptionKey;
			this.attentionKey = attentionKey;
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
				return "Parts/Guild/ConfirmUserParts";
			}
		}

		public override Vector2 Size
		{
			get
			{
				// Until Initialize assigns content, the height is a fixed 100. After that it
				// follows the parts' own Height, so a Height of 180 gives a 460 by 180 area.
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
			this.content = this.contentObj.GetComponent<ConfirmUserParts>();
			this.content.Initialize(this.userName, this.descriptionKey, this.attentionKey);
			// The refresh comes after content is assigned. Only from that point does Size switch
			// from the 100 placeholder to the filled parts' height.
			this.contentBaseParts.UpdateView();
		}

		public override void OnButton1Click()
		{
			base.OnButton1Click();
			this.closeAction.SafeInvoke();
		}

		public override void OnButton2Click()
		{
			// The base handling runs first, then the decision callback, and closing comes last.
			base.OnButton2Click();
			this.decideCallback.SafeInvoke();
			this.closeAction.SafeInvoke();
		}
	}
}
