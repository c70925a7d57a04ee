/*
 * Fills one present-box row from a PresentBoxInfo and turns a click anywhere on the row into a
 * claim request. ResetView loads the thumbnail asynchronously, shows the amount only above 1,
 * hides the receive button for history entries, and stores a closure that passes the entry's Id to
 * the list's callback. OnPointerClick forwards to that closure only while the receive button is
 * active.
 */
using System;
using Product.UI.Component;
using Product.View.Model;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Product.View.Parts
{
	/// <summary>
	/// プレゼントアイテムパーツ
	/// </summary>
	public class PresentItemParts : MonoBehaviour, IPointerClickHandler
	{
		[SerializeField]
		private Image thumbnail;
		
		[SerializeField]
		private BasicText amountText;
		
		[SerializeField]
		private BasicText itemName;
		
		[SerializeField]
		private BasicText description;
		
		[SerializeField]
		private BasicText date;

		[SerializeField]
		private GameObject receiveButton;
		
		private Action onReceiveClick;
		
		private RectTransform cachedRectTransform;
		
		public RectTransform CachedRectTransform
		{
			// Looks up the RectTransform on first use and caches it.
			get { return cachedRectTransform ?? (cachedRectTransform = transform as RectTransform); }
		}

		public void ResetView(PresentBoxInfo presentBoxInfo, Action<long> onReceiveClick, string amountFormat)
		{
			ResourceManager.GetAsync<Sprite>(presentBoxInfo.ThumbnailAssetPath, ResourceCacheKey.Item, sprite =>
			{ 
				thumbnail.sprite = sprite;
			});
			
			// For example, Amount 3 fills the localized quantity format with 3, while an Amount of
			// 1 or less hides the amount text.
			bool isMultiple = presentBoxInfo.Amount > 1;
			
			amountText.gameObject.SetActive(isMultiple);
			if (isMultiple)
			{
				amountText.text = string.Format(amountFormat, presentBoxInfo.Amount);
			}

			itemName.text = presentBoxInfo.Name;
			description.text = presentBoxInfo.Description;
			date.text = presentBoxInfo.Date;

			receiveButton.gameObject.SetActive(!presentBoxInfo.IsHistory);
			// The Id is captured now, so a later click reports the entry this row showed at its
			// last ResetView.
			this.onReceiveClick = () => onReceiveClick(presentBoxInfo.Id);
		}

		public void OnReceiveClick()
		{
			onReceiveClick.SafeInvoke();
		}

		/// <summary>The editor wired the receive button (shown for presents, hidden for history) to OnReceiveClick.</summary>
		public void OnPointerClick(PointerEventData eventData)
		{
			if (receiveButton.activeSelf)
			{
				OnReceiveClick();
			}
		}
	}
}
