/*
 * Holds one block of notice body text and fits its own RectTransform to it. Initialize sets the
 * text and rounds the text's preferred height up to a whole number. It applies that as the rect
 * height, keeping the width, and returns it so the caller can use it as a cell size.
 */
using Product.UI.Component;
using UnityEngine;

namespace Product.View.Parts
{
	/// <summary>
	/// **************************************************************************
	/// [Class-Name]	お知らせ・詳細テキスト用パーツ
	/// [Summary]		お知らせのサイズが決まり打ちになってたので
	/// 　　　　　　　　頑張って可変になるようにしてみた
	/// [CreateDate]	2017/06/06
	/// **************************************************************************
	/// [History] 初期作成
	/// </summary>
	public class NotificationDescriptionParts : MonoBehaviour
	{
		[SerializeField]
		private BasicText descriptionText;

		private RectTransform cachedRectTransform;

		/// <summary>
		/// キャッシュしたRectTransformを返す
		/// </summary>
		public RectTransform CachedRectTransform
		{
			get
			{
				return cachedRectTransform ?? (cachedRectTransform = transform as RectTransform);
			}
		}

		/// <summary>
		/// 初期化処理
		/// </summary>
		/// <param name="description"></param>
		/// <returns>文章の髙さ</returns>
		public int Initialize(string description)
		{
			this.descriptionText.text = description;
			// Rounding up keeps the last line from being cut, for example a preferred height of
			// 233.2 becomes 234.
			int height = Mathf.CeilToInt(this.descriptionText.preferredHeight);
			CachedRectTransform.sizeDelta = new Vector2(CachedRectTransform.sizeDelta.x, height);
			return height;
		}
	}
}
