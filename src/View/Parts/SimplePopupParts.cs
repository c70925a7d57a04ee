/*
 * A text-only popup body. Initialize sets the transform's offsets, the font, rich-text support and
 * the dictionary key on its text, and Height reports the text's preferred height.
 */
using UnityEngine;
using Product.UI.Component;

namespace Product.View.Parts
{
	/// <summary>
	/// シンプルなポップアップ
	/// </summary>
	public class SimplePopupParts : MonoBehaviour
	{
		[SerializeField]
		BasicText text;

		/// <summary>
		/// 高さ
		/// </summary>
		public float Height { get { return this.text.preferredHeight; } }

		/// <summary>
		/// 初期化
		/// </summary>
		public void Initialize(string key, bool isUseCustomFont, bool isRichText)
		{
			RectTransform rt = this.transform as RectTransform;
			rt.offsetMin = new Vector2(0.0f, 0.5f);
			rt.offsetMax = new Vector2(1.0f, 0.5f);
			
			this.text.FontType = isUseCustomFont ? FontType.RoundedMplus1cBold : FontType.Default;
			this.text.supportRichText = isRichText;
			this.text.DicKey = key;
		}
	}
}
