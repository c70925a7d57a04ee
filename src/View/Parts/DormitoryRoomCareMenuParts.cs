/*
 * Shows the care menu for a dormitory character: care buttons, a countdown until care is next
 * possible, the care-ticket count with its use button, and a fever plate passed in from outside.
 * Create loads the prefab under the root, sets a one-second update interval, builds the list
 * provider and subscribes the ticket button. ResetView has to supply a target before an update
 * runs, because UpdateView reads it. Hide unsubscribes the ticket button, drops the fever plate
 * reference and returns the object to the recycle pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Product.UI;
using Product.UI.Component;
using Product.View.Model;
using Product.DM;

namespace Product.View.Parts
{
    public class DormitoryRoomCareMenuParts : IntervalUpdateBaheviour
	{
		[SerializeField]
		private BasicFixedSizeList careList;

		[SerializeField]
		private GameObject nextAtDialogObj;

		[SerializeField]
		private BasicText nextAtText;

		[SerializeField]
		private BasicText careTicketText;

		[SerializeField]
		private BasicButton useTicketButton;

		private IDormitoryCharacterInfo targetInfo;
		private GameObject feverPlateObj;

		protected override void IntervalUpdate()
		{
			// 次にケアが可能になる時間の更新(1秒間隔)
			// ケアが可能になるとケアボタンが表示される
			this.UpdateView();
		}

		public static DormitoryRoomCareMenuParts Create(RectTransform root, GameObject feverPlateObj, List<DormitoryCareInfo> careInfos, Action<DormitoryCareInfo> careCallback, UnityAction useTicketCallback)
		{
			var obj = ResourceManager.GetSync<GameObject>("Parts/Dormitory/DormitoryRoomCareMenuParts", ScreenManager.CurrentScreen.CacheKey);
			var parts = obj.GetComponent<DormitoryRoomCareMenuParts>();

			var objTrans = obj.transform;
			objTrans.SetParent(root);
			objTrans.localScale = Vector3.one;
			objTrans.localRotation = Quaternion.identity;
			objTrans.localPosition = Vector3.zero;

			parts.UpdateInterval = 1;
			parts.feverPlateObj = feverPlateObj;
			parts.careList.Provider = new CareCellProvider(careInfos, careCallback);

			// Hide removes all listeners from this button, which stops a pooled instance from
			// gathering callbacks across Create calls.
			parts.useTicketButton.ClickHandler.AddListener(useTicketCallback);

			return parts;
		}

		/// <summary>
		/// 表示
		/// ※FeverPlateの生成が非同期での生成を考慮
		/// </summary>
		public void Show()
		{
			this.gameObject.SetActive(true);
			// The care list is populated one frame later by the coroutine.
			this.StartCoroutine(Populate());
		}

		/// <summary>
		/// ビューの反映
		/// </summary>
		public void ResetView(IDormitoryCharacterInfo target, int ticketAmount)
		{
			this.targetInfo = target;
			this.UpdateView();

			this.careTicketText.text = string.Format(Localizer.Localize("UI_PARAM_CARETICKET_FORMAT"), ticketAmount);
			// A ticket count of zero or less greys and disables the button. For example, 0 gives
			// IsGray true and IsEnabled false, and 1 gives the reverse.
			this.useTicketButton.IsGray = 0 >= ticketAmount;
			this.useTicketButton.IsEnabled = 0 < ticketAmount;
		}

		/// <summary>
		/// 非表示
		/// </summary>
		public void Hide()
		{
			this.useTicketButton.ClickHandler.RemoveAllListeners();

			this.feverPlateObj = null;

			ResourceManager.ReturnRecyclePool(this.gameObject);
		}

		// ケア可能時間を更新
		private void UpdateView()
		{
			// ケアが可能になるとケアボタンが表示される
			this.nextAtDialogObj.SetActive(!this.targetInfo.CareInfo.CanCare);

			if (!this.targetInfo.CareInfo.CanCare)
			{
				// The countdown text is refreshed only while care is unavailable. Once CanCare is
				// true, the dialog hides and keeps its last text.
				this.nextAtText.text = TimeUtil.ConverToRestTime(this.targetInfo.CareInfo.RemainAt);
			}

			// FeverPlateの表示/非表示切り替え
			this.feverPlateObj.SetActive(DormitoryRoomBaseModel.IsFever);
		}

		private System.Collections.IEnumerator Populate()
		{
			yield return 0;
			this.careList.Populate(0);
		}

		private class CareCellProvider : ICellProvider
		{
			/// <summary>
			/// Every care cell is 110 by 110.
			/// </summary>
			readonly static Vector2 CellSize = new Vector2(110, 110);

			private readonly List<DormitoryCareInfo> cares;
			private readonly Action<DormitoryCareInfo> onClickCare;

			public CareCellProvider(List<DormitoryCareInfo> cares, Action<DormitoryCareInfo> onClickCare)
			{
				this.cares = cares;
				this.onClickCare = onClickCare;
			}

			public int Len
			{
				get { return this.cares.Count; }
			}

			public Vector2 Size
			{
				get { return CellSize; }
			}

			public RectTransform GetCell(int index)
			{
				if (index < 0 || Len <= index)
				{
					return null;
				}

				// Each request gets a cell from the resource manager and binds it to the care at
				// that index and the shared click action. ReturnCell sends the cell back to the
				// recycle pool.
				var obj = ResourceManager.GetSync<GameObject>("Parts/Dormitory/DormitoryCareParts", ScreenManager.CurrentScreen.CacheKey);
				var parts = obj.GetComponent<DormitoryCareParts>();
				parts.ResetView(this.cares[index], this.onClickCare);

				return parts.CachedRectTransform;
			}

			public void ReturnCell(GameObject cell)
			{
				ResourceManager.ReturnRecyclePool(cell);
			}
		}
	}
}
