/*
 * Displays one gift cell: its thumbnail, an amount badge shown only for amounts above one, and a
 * grey tint while selected. CreateClone duplicates the cell under the parent of the content root.
 * The copy gets a CanvasGroup that does not block raycasts, so it can follow a pointer while
 * targets beneath it still receive events.
 */
using UnityEngine;
using UnityEngine.UI;
using Product.UI.Component;
using Product.View.Model;

namespace Product.View.Parts
{
	// The cell carries the raycast area the gift menu switches on to find the gift under the finger.
	[RequireComponent(typeof(RaycastArea))]
	public class DormitoryGiftParts : MonoBehaviour
	{
		[SerializeField]
		private GraphicColorGroup colorGroup;

		[SerializeField]
		private GameObject amountRoot;

		[SerializeField]
		private BasicText amountText;

		[SerializeField]
		private Image giftImage;

		private DormitoryGiftInfo info;
		private RectTransform cachedRectTransform;

		/// <summary>
		/// The half-grey tint is used while the cell is selected, and white otherwise.
		/// </summary>
		readonly static Color SelectedColor = new Color(0.5f, 0.5f, 0.5f);
		readonly static Color UnselectedColor = new Color(1f, 1f, 1f);

		public RectTransform CachedRectTransform
		{
			get
			{
				// The RectTransform is looked up on first access and reused afterwards.
				return this.cachedRectTransform ?? (this.cachedRectTransform = this.GetComponent<RectTransform>());
			}
		}

		public DormitoryGiftInfo Info
		{
			get { return this.info; }
		}

		public void ResetView(DormitoryGiftInfo info)
		{
			this.info = info;

			// An amount of 1 or less hides the badge and leaves the old text as it was. An amount
			// of 3 shows "3".
			this.amountRoot.SetActive(1 < info.Amount);
			if (this.amountRoot.activeSelf)
				this.amountText.text = info.Amount.ToString();

			this.giftImage.sprite = ResourceManager.GetSync<Sprite>(info.ThumbnailAssetPath, ScreenManager.CurrentScreen.CacheKey);
		}
		
		public DormitoryGiftParts CreateClone()
		{
			var obj = GameObject.Instantiate(this.gameObject);

			// The clone is placed one level above the content root rather than inside it.
			obj.transform.SetParent(ScreenManager.GetParent(ScreenRoot.Content).parent);
			obj.transform.localScale = Vector3.one;
			obj.transform.localRotation = Quaternion.identity;

			var canvas = obj.AddComponent<CanvasGroup>();
			canvas.blocksRaycasts = false;

			return obj.GetComponent<DormitoryGiftParts>();
		}

		public void ChangeSelectView(bool isSelected)
		{
			this.colorGroup.EffectColor = isSelected ? SelectedColor : UnselectedColor;
		}

		/// <summary>
		/// This updates only the badge; Info keeps the amount it was last reset with.
		/// </summary>
		public void ChangeAmount(int amount)
		{
			this.amountRoot.SetActive(1 < amount);
			if (this.amountRoot.activeSelf)
				this.amountText.text = amount.ToString();
		}
	}
}
