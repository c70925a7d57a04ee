/*
 * Acts as a drop target laid over a character pose, and passes the gift carried by a dragged gift
 * menu to a caller-supplied action. ResetView copies the pose's size and world position, adds the
 * pose offset in local space, and turns raycasts off. Drops are therefore ignored until
 * SetRaycastTarget(true) is called. Clear shrinks the area to zero and turns raycasts off again.
 */
using UnityEngine;
using System;
using UnityEngine.EventSystems;
using Product.UI.Component;
using Product.View.Model;
using Product.DM;

namespace Product.View.Parts
{
	[DisallowMultipleComponent]
	[RequireComponent(typeof(RaycastArea))]
	public class DormitoryGiftDropParts : MonoBehaviour, IDropHandler
	{
		[SerializeField]
		private RaycastArea raycastArea;

		private RectTransform cachedRectTransform;
		private Action<DormitoryGiftInfo> onDropItem = null;

		private void Awake()
		{
			this.cachedRectTransform = this.transform as RectTransform;
		}

		public void OnDrop(PointerEventData pointerEventData)
		{
			// The drop is ignored if nothing is being dragged, if the dragged object has no gift
			// menu, or if the menu has no selected gift.
			if (pointerEventData.pointerDrag == null)
				return;

			var itemParts = pointerEventData.pointerDrag.GetComponent<DormitoryRoomGiftMenuParts>();
			if (itemParts != null && itemParts.CurrentSelectedGift != null)
			{
				this.onDropItem.SafeInvoke(itemParts.CurrentSelectedGift);
			}
		}
		
		public void SetRaycastTarget(bool targetEnable)
		{
			this.raycastArea.IsRaycastEnable = targetEnable;
		}

		public void ResetView(CharacterPoseParts parts, CharacterPoseInfo poseInfo, Action<DormitoryGiftInfo> onDropItem)
		{
			// ドロップ受付時処理の更新
			this.onDropItem = onDropItem;

			// サイズ調整
			this.cachedRectTransform.sizeDelta = new Vector2(parts.Width, parts.RealHeight);
			// World position is copied first, so the pose offset below is added in local space
			// starting from the pose's position.
			this.transform.position = parts.transform.position;

			// ポジション調整
			var pos = this.transform.localPosition;
			pos += poseInfo.PoseOffset;
			this.transform.localPosition = pos;

			// 初期状態では反応しないように
			this.SetRaycastTarget(false);
		}

		public void Clear()
		{
			this.cachedRectTransform.sizeDelta = Vector2.zero;
			this.SetRaycastTarget(false);
		}
	}
}
