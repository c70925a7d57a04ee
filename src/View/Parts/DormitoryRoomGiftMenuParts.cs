using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using Product.View.Model;
using Product.UI.Component;

namespace Product.View.Parts
{
	/// @cond DORMITORYROOMSCENE
	/**
	 * @~japanese
	 * @brief 寮の部屋のプレゼントメニューパーツクラス
	 * @~english
	 * @brief This is a class of the dormitory room's gift menu parts.
	 * @~
	 */
	public class DormitoryRoomGiftMenuParts : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		/**
		 * @~japanese
		 * @brief ギフトリストのフィールド
		 * @~english
		 * @brief This is a gift list field.
		 * @~
		 */
		[SerializeField]
		private BasicFixedSizeList giftList;

		/**
		 * @~japanese
		 * @brief 個数ボタンのフィールド
		 * @~english
		 * @brief This is a amount toggle field.
		 * @~
		 */
		[SerializeField]
		private BasicToggle amountToggle;

		/**
		 * @~japanese
		 * @brief On個数テキスト群のフィールド
		 * @~english
		 * @brief This is a group field of the on amount texts.
		 * @~
		 */
		[SerializeField]
		private BasicText[] onAmountText;

		/**
		 * @~japanese
		 * @brief Off個数テキスト群のフィールド
		 * @~english
		 * @brief This is a group field of the off amount texts.
		 * @~
		 */
		[SerializeField]
		private BasicText[] offAmountText;

		private IList<DormitoryGiftInfo> infos;

		private System.Action<bool> onChangeAmount;

		private System.Action onDragStartItem;

		private System.Action onDragEndItem;

		private int currentAmount;

		private int onAmount;

		private int offAmount;

		private DormitoryGiftParts selectedObject;

		private DormitoryGiftParts cloneObject;

		private bool isSelected;

		private bool isForceDragEnd;

		private Vector2 halfScreenSize;

		private float resolutionRate;

		private Vector3 beginDragPos = Vector3.zero;

		/// <summary>
		/// Horizontal travel, in screen pixels, that a drag must move leftward from its start
		/// before it picks up a gift instead of scrolling the list.
		/// </summary>
		private const float ThresholdSelectDecideX = 80.0f;

		/**
		 * @~japanese
		 * @brief 現在選択中のギフトを返すプロパティ
		 * @~english
		 * @brief This is a property that returns currently selected gift.
		 * @~
		 */
		public DormitoryGiftInfo CurrentSelectedGift {
			get { return selectedObject != null ? selectedObject.Info : null; }
		}

		/**
		 * @~japanese
		 * @brief 画面のスケールを求める処理
		 * @~english
		 * @brief This is the process to find the screen scale.
		 * @~
		 */
		private void Awake() {
			// 横向き固定
			Vector2 screenSize = new Vector2(UnityEngine.Screen.width, UnityEngine.Screen.height);
			// Pointer positions are measured from the bottom-left corner, while the clone is
			// placed relative to the centre; this half size shifts the origin.
			halfScreenSize = screenSize * 0.5f;
			
			float baseHeight = ViewConst.ReferenceResolution.y / screenSize.y;
			float baseWidth  = ViewConst.ReferenceResolution.x / screenSize.x;
			// The larger ratio is used so screen pixels map to reference units. For example, a
			// 1920x1080 screen against a 1136x640 reference gives about 0.593 for both ratios.
			resolutionRate = baseHeight > baseWidth ? baseHeight : baseWidth;

			// The editor wired the amount toggle to OnChangeAmount.
			amountToggle.onValueChanged.AddListener(OnChangeAmount);
		}

		/**
		 * @~japanese
		 * @brief ドラッグ中に複数のタッチを感知した時の処理
		 * @~english
		 * @brief This is the process when detects tap gestures.
		 * @~
		 */
		private void Update() {
			// A second finger during a gift drag cancels the gift. The force flag stops later
			// OnDrag calls in the same gesture from picking it up again.
			if(isSelected && Input.touchCount > 1) {
				isForceDragEnd = true;

				CancelGift();
			}
		}

		/**
		 * @~japanese
		 * @brief ドラッグ開始時の処理
		 * @~english
		 * @brief This is a process of the beginning drag.
		 * @~
		 */
		public void OnBeginDrag(PointerEventData pointerEventData) {
			// All selection state is cleared at the start of each drag, so nothing left over from
			// an earlier gesture carries into this one.
			beginDragPos = pointerEventData.position;
			selectedObject = null;
			cloneObject = null;
			isSelected = false;
			isForceDragEnd = false;

			// Cell raycast areas stay switched off between drags. They are switched on only for
			// the hit test below, so ordinary taps and scrolling reach the list.
			IEnumerable<RaycastArea> raycastAreas = giftList.PoplatedInfos.Select(info => info.Target.GetComponent<RaycastArea>());

			// 一旦全てのカーソル範囲を有効
			raycastAreas.ForEach(r => r.raycastTarget = true);

			// リストから押したギフトを取得
			var results = new List<RaycastResult>();
			EventSystem.current.RaycastAll(pointerEventData, results);
			selectedObject = results.Select(r => r.gameObject.GetComponent<DormitoryGiftParts>()).FirstOrDefault(p => p != null);

			// 全てカーソル範囲を無効
			raycastAreas.ForEach(r => r.raycastTarget = false);
			
			// The list is always given the begin event, so it can scroll even when the drag later
			// turns into a gift pick-up.
			giftList.OnBeginDrag(pointerEventData);
		}

		/**
		 * @~japanese
		 * @brief ドラッグ中の処理
		 * @~english
		 * @brief This is a process of the dragging.
		 * @~
		 */
		public void OnDrag(PointerEventData pointerEventData) {
			// After a forced cancel, the rest of the gesture is ignored: it neither scrolls the
			// list nor drags a gift.
			if(isForceDragEnd) {
				return;
			}

			if(!isSelected) {
				// 未選択、または左に80pix動いていないならリストスクロール
				if(selectedObject == null || beginDragPos.x - pointerEventData.position.x < ThresholdSelectDecideX) {
					giftList.OnDrag(pointerEventData);
					return;
				}
			}

			// ギフトが選択されたとき
			if(!isSelected) {
				isSelected = true;
				if(cloneObject == null) {
					// The clone is made only once per drag. The amount it shows is capped by what
					// the player owns, for example owned 3 and selected amount 10 gives 3.
					cloneObject = selectedObject.CreateClone();
					cloneObject.GetComponent<RaycastArea>().raycastTarget = true;
					cloneObject.ChangeAmount(Mathf.Min(selectedObject.Info.Amount, currentAmount));

					onDragStartItem.SafeInvoke();
				}

				selectedObject.ChangeSelectView(true);
			}

			if(cloneObject != null) {
				Vector2 pos = pointerEventData.position - halfScreenSize;
				
				// The centre-based pointer offset is scaled into reference units, so the clone
				// follows the finger on any screen size.
				cloneObject.transform.localPosition = pos * resolutionRate;
			}

			// 他メニュー起動したらキャンセル
			if(SceneManager.PopupCount > 0) {
				// Any popup that opens mid-drag cancels the gift, and the rest of the gesture is
				// then ignored.
				isForceDragEnd = true;

				CancelGift();
			}
		}

		/**
		 * @~japanese
		 * @brief ドラッグ終了時の処理
		 * @~english
		 * @brief This is a process of the ending drag.
		 * @~
		 */
		public void OnEndDrag(PointerEventData pointerEventData) {
			// The flag is cleared so the next gesture starts fresh. CancelGift runs on every drag
			// end, even when nothing was selected, so onDragEndItem always fires.
			isForceDragEnd = false;

			CancelGift();

			giftList.OnEndDrag(pointerEventData);
		}

		/**
		 * @~japanese
		 * @brief アプリのPause時の処理
		 * @~english
		 * @brief This is a process of the application pause.
		 * @~
		 */
		private void OnApplicationPause(bool isPause) {
			if(isPause) {
				// The drag is dropped on pause, so no clone is left floating when the app resumes.
				CancelGift();
			}
		}

		/**
		 * @~japanese
		 * @brief 譲り方切り替えボタン押下時の処理
		 * @~english
		 * @brief This is the process of the amountToggle's button pressed events.
		 * @~
		 */
		public void OnChangeAmount(bool isOn) {
			// Only the two configured values can become currentAmount; the toggle maps on to
			// onAmount and off to offAmount.
			currentAmount = isOn ? onAmount : offAmount;

			onChangeAmount.SafeInvoke(isOn);
		}

		/**
		 * @~japanese
		 * @brief 生成処理
		 * @param root 親となるルート
		 * @return DormitoryRoomDetailMenuPartsインスタンス
		 * @~english
		 * @brief The creation
		 * @param root [in] root
		 * @return DormitoryRoomDetailMenuParts instance
		 * @~
		 */
		public static DormitoryRoomGiftMenuParts Create(RectTransform root) {
			var go = ResourceManager.GetSync<GameObject>("Parts/Dormitory/DormitoryRoomGiftMenuParts",
				ScreenManager.CurrentScreen.CacheKey);
			go.transform.SetParent(root);
			go.transform.localScale = Vector3.one;
			go.transform.localRotation = Quaternion.identity;
			go.transform.localPosition = Vector3.zero;
			return go.GetComponent<DormitoryRoomGiftMenuParts>();
		}

		/**
		 * @~japanese
		 * @brief 表示
		 * @~english
		 * @brief It is displayed.
		 * @~
		 */
		public void Show() {
			gameObject.SetActive(true);
			// The list is filled one frame later, after the object has been activated.
			StartCoroutine(Populate());
		}

		/**
		 * @~japanese
		 * @brief 表示データをリセット
		 * @param infos 表示するデータリスト
		 * @param onAmount on時の数値
		 * @param offAmount off時の数値
		 * @param currentAmount 現在のoff/on状態
		 * @param onChangeAmount off/on切り替え時の処理
		 * @param onDragStartItem ドラッグ開始時の処理
		 * @param onDragEndItem ドラッグ終了時の処理
		 * @~english
		 * @brief Reset the display data.
		 * @param gifts [in] Display data list
		 * @param onAmount [in] The 'on' state numeric value
		 * @param offAmount [in] The 'off' state numeric value
		 * @param currentAmount [in] Current 'on' or 'off' state.
		 * @param onChangeAmount [in] The process of 'off' and 'on' switch
		 * @param onDragStartItem [in] The process at the start of the drag item.
		 * @param onDragEndItem [in] The process at the end of the drag item.
		 * @~
		 */
		public void ResetView(IList<DormitoryGiftInfo> infos, int onAmount, int offAmount, 
			int currentAmount, System.Action<bool> onChangeAmount, System.Action onDragStartItem, System.Action onDragEndItem) {
			this.infos = infos;
			this.onAmount = onAmount;
			this.offAmount = offAmount;
			this.currentAmount = currentAmount;
			this.onChangeAmount = onChangeAmount;
			this.onDragStartItem = onDragStartItem;
			this.onDragEndItem = onDragEndItem;

			// Initialize must run after the fields above are set, because it reads onAmount,
			// offAmount and currentAmount.
			Initialize();
		}

		/**
		 * @~japanese
		 * @brief リスト表示データをリセット
		 * @param infos 表示するデータリスト
		 * @~english
		 * @brief Reset the list display data.
		 * @param gifts [in] Display data list
		 * @~
		 */
		public void ResetList(IList<DormitoryGiftInfo> infos) {
			this.infos = infos;
			StartCoroutine(Populate());
		}

		/**
		 * @~japanese
		 * @brief 非表示
		 * @~english
		 * @brief It is not displayed.
		 * @~
		 */
		public void Hide() {
			// Any gift drag is cleared before the object goes back to the pool, so no clone and no
			// selected look remain.
			CancelGift();

			ResourceManager.ReturnRecyclePool(gameObject);
		}

		/**
		 * @~japanese
		 * @brief ギフトをキャンセルし、パーツを削除する処理
		 * @~english
		 * @brief The process of canceling the gift, removing the parts.
		 * @~
		 */
		public void CancelGift() {
			if(cloneObject != null) {
				// Clearing is safe to repeat: both references are null-checked and reset, yet
				// onDragEndItem fires on every call.
				Destroy(cloneObject.gameObject);
			}

			cloneObject = null;

			if(selectedObject != null) {
				selectedObject.ChangeSelectView(false);	
			}

			selectedObject = null;
			isSelected = false;

			onDragEndItem.SafeInvoke();
		}

		/**
		 * @~japanese
		 * @brief 各パーツの数値表示変更をする処理
		 * @~english
		 * @brief The process of change the number of parts numeric indication.
		 * @~
		 */
		private void Initialize() {
			string onAmountTxt = onAmount.ToString();
			string offAmountTxt = offAmount.ToString();

			onAmountText.ForEach(t => t.text = onAmountTxt);
			offAmountText.ForEach(t => t.text = offAmountTxt);

			// The toggle shows on only when currentAmount equals onAmount. If onAmount and
			// offAmount are equal, it always shows on.
			amountToggle.ForceSetIsOn(currentAmount == onAmount);

			selectedObject = null;
			cloneObject = null;
		}

		/**
		 * @~japanese
		 * @brief リスト更新処理
		 * @~english
		 * @brief Update the list.
		 * @~
		 */
		private IEnumerator Populate()
		{
			// Waits one frame before populating the list.
			yield return 0;

			giftList.Provider = new CellProvider(infos);
			// Each call replaces the provider and repopulates from index 0, so the scroll position
			// resets.
			giftList.Populate(0);
		}

		/**
		 * @brief セルプロバイダ
		 */
		private class CellProvider : ICellProvider
		{
			private static readonly Vector2 CellSize = new Vector2(100f, 100f);

			private readonly IList<DormitoryGiftInfo> gifts;

			public CellProvider(IList<DormitoryGiftInfo> infos)
			{
				this.gifts = infos;
			}

			public int Len
			{
				get { return gifts.Count; }
			}

			public Vector2 Size
			{
				get { return CellSize; }
			}

			public RectTransform GetCell(int index)
			{
				// Indexes outside 0 to Len-1 give null, not a cell.
				if (index < 0 || this.Len <= index)
				{
					return null;
				}

				var parts = ResourceManager.GetSync<GameObject>("Parts/Dormitory/DormitoryGiftParts", ScreenManager.CurrentScreen.CacheKey).GetComponent<DormitoryGiftParts>();
				parts.ResetView(gifts[index]);
				return parts.CachedRectTransform;
			}

			public void ReturnCell(GameObject cell)
			{
				ResourceManager.ReturnRecyclePool(cell);
			}
		}
	}
	/// @endcond
}
