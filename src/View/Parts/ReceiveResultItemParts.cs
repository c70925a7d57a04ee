/*
 * A single row of a received-item list. ResetView writes one name into its text, and
 * CachedRectTransform looks up the row's RectTransform once so list providers can return it.
 */
using UnityEngine;
using Product.UI.Component;

namespace Product.View.Parts
{
	/// <summary>
	/// プレゼントで受け取ったアイテムリストを表示する
	/// </summary>
	public class ReceiveResultItemParts : MonoBehaviour
	{
		[SerializeField]
		BasicText itemName;
		
		private RectTransform cachedTransform;
		
		public RectTransform CachedRectTransform
		{
			get { return cachedTransform ?? (cachedTransform = transform as RectTransform); }
		}

		public void ResetView(string receiveItemName)
		{
			itemName.text = receiveItemName;
		}
	}
}
