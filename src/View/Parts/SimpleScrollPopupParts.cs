/*
 * A scrollable text popup body. Initialize keeps the current width, sets the height to the given
 * value and shows the text for a dictionary key.
 */
using UnityEngine;
using Product.UI.Component;

namespace Product.View.Parts
{
	/// <summary>
	/// シンプルスクロールポップアップ
	/// </summary>
	public class SimpleScrollPopupParts : MonoBehaviour
	{
		[SerializeField]
		BasicText text;

		/// <summary>
		/// 初期化
		/// </summary>
		public void Initialize(string key, float height)
		{
			RectTransform rt = this.transform as RectTransform;
			rt.sizeDelta = new Vector2(rt.sizeDelta.x, height);
			this.text.DicKey = key;
		}
	}
}
