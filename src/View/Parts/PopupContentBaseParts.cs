/*
 * Frames a pooled popup body. Create pulls this frame from the common cache. Initialize pulls the
 * body's own prefab, parents it under contentParent and calls UpdateView. UpdateView reads the
 * PopupContentBase settings to pick frame and title sprites by color, show or hide the title and
 * the button row, wire the button clicks, and then resize the frame to fit its active children.
 * Dispose hands both objects back to the recycle pool unless OnDestroy has already marked this
 * object destroyed. Initialize must run before UpdateView or Dispose, since both read content and
 * contentObj.
 */
using Product.DM;
using Product.UI.Component;
using UnityEngine;
using UnityEngine.UI;

namespace Product.View.Parts
{
	/// <summary>
	/// ポップアップコンテンツ基底パーツ.
	/// </summary>
	public class PopupContentBaseParts : MonoBehaviour
	{
		[SerializeField]
		VerticalLayoutGroup layoutGroup;

		[SerializeField]
		Image titleImage;

		[SerializeField]
		Image frameImage;

		[SerializeField]
		GameObject titleRoot;

		[SerializeField]
		BasicText titleText;

		[SerializeField]
		GameObject buttonRoot;

		[SerializeField]
		BasicButton[] buttons;

		[SerializeField]
		BasicText[] buttonTexts;

		[SerializeField]
		Image[] buttonImages;

		[SerializeField]
		RectTransform contentParent;

		GameObject contentObj;

		PopupContentBase content;

		/// <summary>
		/// Set by OnDestroy so that Dispose does not return an object Unity has already destroyed
		/// to the pool.
		/// </summary>
		bool isAlreadyDestroy;

		/// <summary>
		/// このパーツのGameObjectが破棄された時に呼ばれる
		/// </summary>
		void OnDestroy()
		{
			this.isAlreadyDestroy = true;
		}
		
		/// <summary>
		/// 生成.
		/// </summary>
		public static PopupContentBaseParts Create()
		{
			GameObject obj = ResourceManager.GetSync<GameObject>("Common/PopupParts/PopupContentBaseParts", ResourceCacheKey.Common);
			return obj.GetComponent<PopupContentBaseParts>();
		}
		
		/// <summary>
		/// 初期化
		/// </summary>
		public virtual GameObject Initialize(PopupContentBase content)
		{
			this.content = content;

			this.contentObj = ResourceManager.GetSync<GameObject>(this.content.ContentPath, this.content.ContentCacheKey);
			// Resets the local transform after reparenting, so the pooled body sits at the
			// parent's origin at unit scale and rotation whatever it kept from earlier use.
			this.contentObj.transform.SetParent(this.contentParent);
			this.contentObj.transform.localPosition = Vector3.zero;
			this.contentObj.transform.localScale = Vector3.one;
			this.contentObj.transform.localRotation = Quaternion.identity;

			this.UpdateView();
			return this.contentObj;
		}

		/// <summary>
		/// View更新
		/// </summary>
		public virtual void UpdateView()
		{
			this.frameImage.sprite = ResourceManager.GetSync<Sprite>(ConvertColor2FramePath(this.content.Color), ResourceCacheKey.Common);

			this.layoutGroup.padding = content.Padding;
			this.layoutGroup.spacing = this.content.Spaceing;

			if (this.content.HasTitle)
			{
				this.titleRoot.SetActive(true);
				this.titleText.DicKey = this.content.TitleKey;
				this.titleImage.sprite = ResourceManager.GetSync<Sprite>(ConvertColor2TitlePath(this.content.Color), ResourceCacheKey.Common);
			}
			else
			{
				this.titleRoot.SetActive(false);
			}
			
			if (this.content.HasButton)
			{
				this.buttonRoot.SetActive(true);

				for (int i = 0, len = this.buttons.Length; i < len; ++i)
				{
					int index = i;

					// Slots past the end of ButtonTypes, or typed None, are hidden. For example,
					// with two buttons and a ButtonTypes of length 1, only the first button shows.
					if (this.content.ButtonTypes.Length <= index ||
						this.content.ButtonTypes[index] == PopupContentButton.None)
					{
						this.buttons[index].gameObject.SetActive(false);
					}
					else
					{
						this.buttons[index].gameObject.SetActive(true);
						this.buttons[index].IsGray = false;
						this.buttons[index].SoundType = content.ButtonSoundTypes[i];
						// Clearing listeners first stops repeated UpdateView calls from stacking
						// click handlers on the same button.
						this.buttons[index].ClickHandler.RemoveAllListeners();

						// Slot 0 calls OnButton1Click and every later slot calls OnButton2Click.
						if (index == 0)
						{
							this.buttons[index].ClickHandler.AddListener(content.OnButton1Click);
						}
						else
						{
							this.buttons[index].ClickHandler.AddListener(content.OnButton2Click);
						}

						Vector2 size = this.buttons[index].CachedRectTransform.sizeDelta;
						// The ButtonSizeTypes enum value itself becomes the width. The height is
						// kept from the current sizeDelta.
						size.x = (float)this.content.ButtonSizeTypes[index];
						this.buttons[index].CachedRectTransform.sizeDelta = size;

						this.buttonImages[index].sprite = ResourceManager.GetSync<Sprite>(ConvertButton2Path(this.content.ButtonTypes[index]), ResourceCacheKey.Common);
						this.buttonTexts[index].DicKey = this.content.ButtonTexts[index];
						this.buttonTexts[index].ColorType = ConvertButton2Color(this.content.ButtonTypes[index]);
						this.buttons[index].CachedGraphicColorGroup.OverwriteGraphicInfo();
						this.buttons[index].IsEnabled = this.content.ButtonIsEnabled[index];
						this.buttons[index].IsGray = this.content.ButtonIsGray[index];
					}
				}
			}
			else
			{
				this.buttonRoot.SetActive(false);
			}

			this.contentParent.sizeDelta = this.content.Size;

			RectTransform parentRt = this.transform as RectTransform;
			RectTransform childRt = null;
			// The sum starts at top plus bottom padding, then adds each active child's height plus
			// one spacing. The spacing counted after the last child is subtracted below.
			float sumHeight = this.content.Padding.top + this.content.Padding.bottom;
			for (int i = 0; i < parentRt.childCount; ++i)
			{
				childRt = parentRt.GetChild(i) as RectTransform;

				if (childRt.gameObject.activeSelf)
				{
					sumHeight += (childRt.sizeDelta.y + this.content.Spaceing);
				}
			}
			
			// For example, padding 20 and 20, two active children of heights 100 and 50, and
			// spacing 10 give 40 + 110 + 60 = 210. Subtracting 10 leaves 200. Any result under 160
			// is raised to 160.
			parentRt.sizeDelta = new Vector2(this.content.ParentWidth, Mathf.Max(160.0f, sumHeight - this.content.Spaceing));

			// IsUseCustomFont switches the title and every button label between the rounded bold
			// font and the default font.
			FontType fontType = this.content.IsUseCustomFont ? FontType.RoundedMplus1cBold : FontType.Default;
			this.titleText.FontType = fontType;
			for (int i = 0; i < this.buttonTexts.Length; i++)
			{
				this.buttonTexts[i].FontType = fontType;
			}
		}
		
		/// <summary>
		/// 破棄
		/// </summary>
		public virtual void Dispose()
		{
			if (this.isAlreadyDestroy)
			{
				return;
			}
			// Clears the body's area, then returns the body before this frame. Each comes back
			// through its own GetSync on next use.
			this.contentParent.sizeDelta = Vector3.zero;
			ResourceManager.ReturnRecyclePool(this.contentObj);
			ResourceManager.ReturnRecyclePool(this.gameObject);
		}
		
		/// <summary>
		/// 色->タイトル背景パス変換.
		/// </summary>
		static string ConvertColor2TitlePath(PopupContentColor colorType)
		{
			// Only Red and Blue have title sprites; any other color gets string.Empty.
			switch (colorType)
			{
			case PopupContentColor.Red	: return "BuiltIn/title_bg_r";
			case PopupContentColor.Blue	: return "BuiltIn/title_bg_b";
			}
			return string.Empty;
		}

		/// <summary>
		/// 色->フレーム背景パス変換.
		/// </summary>
		static string ConvertColor2FramePath(PopupContentColor colorType)
		{
			switch (colorType)
			{
				case PopupContentColor.Red		: return "BuiltIn/frame_r";
				case PopupContentColor.Blue		: return "BuiltIn/frame_b";
			}
			return string.Empty;
		}

		/// <summary>
		/// ボタンタイプ->パス変換.
		/// </summary>
		static string ConvertButton2Path(PopupContentButton buttonType)
		{
			// UpdateView calls this and ConvertButton2Color only for button types other than None.
			switch (buttonType)
			{
			case PopupContentButton.Positive	: return "BuiltIn/btn_r";
			case PopupContentButton.Negative	: return "BuiltIn/btn_pink";
			}
			return string.Empty;
		}

		/// <summary>
		/// ボタンタイプ->文字色変換.
		/// </summary>
		static FontColorType ConvertButton2Color(PopupContentButton buttonType)
		{
			switch (buttonType)
			{
				case PopupContentButton.Positive	: return FontColorType.White;
				case PopupContentButton.Negative	: return FontColorType.Red;
			}
			return FontColorType.Black;
		}
	}
}
