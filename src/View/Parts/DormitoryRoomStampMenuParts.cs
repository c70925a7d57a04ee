using System.Collections.Generic;
using UnityEngine;
using Product.UI.Component;
using Product.View.Model;

namespace Product.View.Parts
{
	/// @cond DORMITORYROOMSCENE
	/**
	 * @~japanese
	 * @brief 寮の部屋のスタンプ一覧パーツクラス
	 * @~english
	 * @brief This is a class of the dormitory room's stamp list parts.
	 * @~
	 */
	public class DormitoryRoomStampMenuParts : MonoBehaviour
	{
		/**
		 * @~japanese
		 * @brief スタンプリストのフィールド
		 * @~english
		 * @brief This is a stamp list field.
		 * @~
		 */
		[SerializeField]
		private BasicFixedSizeList stampList;

		/**
		 * @~japanese
		 * @brief ルートのフィールド
		 * @~english
		 * @brief This is a root field.
		 * @~
		 */
		[SerializeField]
		private RectTransform root;

		[SerializeField]
		private BasicButton closeButton;

		// The editor wired the close button to OnClickClose.
		private void Awake() { closeButton.ClickHandler.AddListener(OnClickClose); }

		private System.Action onCloseCallback;

		private GoTweenFlow tween;

		private const float ShowPosX = 40.0f;

		private const float HidePosX = 240.0f;

		/// <summary>
		/// Both the show and hide flows use this same id.
		/// </summary>
		private const int TweenId = 1;

		private const float Duration = 0.3f;

		/**
		 * @~japanese
		 * @brief スタンプ一覧パーツの作成
		 * @param root 作成対象のルート
		 * @return プレハブのコンポーネント
		 * @~english
		 * @brief 
		 * @param root [in] Target of root to create.
		 * @return component of the prefab
		 * @~
		 */
		public static DormitoryRoomStampMenuParts Create(RectTransform root, List<StampInfo> stampList, System.Action onCloseCallback) {
			var go = ResourceManager.GetSync<GameObject>("Parts/Dormitory/DormitoryRoomStampMenuParts", ScreenManager.CurrentScreen.CacheKey);
			var menu = go.GetComponent<DormitoryRoomStampMenuParts>();

			go.transform.SetParent(root);
			go.transform.localScale = Vector3.one;
			go.transform.localRotation = Quaternion.identity;
			go.transform.localPosition = Vector3.zero;
			
			menu.stampList.Provider = new StampCellProvider(stampList);
			menu.stampList.Populate(0);

			menu.onCloseCallback = onCloseCallback;

			// The menu starts off-screen at HidePosX until Show slides it in.
			menu.root.anchoredPosition = new Vector2(HidePosX, menu.root.anchoredPosition.y);

			return menu;
		}

		/**
		 * @~japanese
		 * @brief 破棄処理
		 * @~english
		 * @brief Discard process.
		 * @~
		 */
		public void Destroy()
		{
			ResourceManager.ReturnRecyclePool(gameObject);
		}

		/**
		 * @~japanese
		 * @brief ダイアログの非表示ボタン押下時の処理
		 * @~english
		 * @brief Process at Hide dialog button pressed.
		 * @~
		 */
		public void OnClickClose()
		{
			SoundManager.StopCurrentVoice(false);
			Hide();
		}

		/**
		 * @~japanese
		 * @brief 表示
		 * @~english
		 * @brief It is displayed.
		 * @~
		 */
		public void Show()
		{
			gameObject.SetActive(true);

			this.tween = new GoTweenFlow(new GoTweenCollectionConfig().setId(TweenId));

			var anchoredPosition = this.root.anchoredPosition;
			anchoredPosition.x = HidePosX;
			// The slide always starts from HidePosX, whatever the current x, so a repeat Show
			// restarts from off-screen.
			this.tween.insert(0f, this.root.AnchoredMoveFromTo(anchoredPosition, new Vector2(ShowPosX, anchoredPosition.y), Duration, 0f, GoEaseType.QuartOut, null));

			var flow = this.tween;
			this.tween.setOnCompleteHandler(_ => {
				flow.complete();
				flow.destroy();
				if (this.tween == flow) {
					this.tween = null;
				}
			});

			this.tween.play();
		}

		/**
		 * @~japanese
		 * @brief 非表示
		 * @~english
		 * @brief It is not displayed.
		 * @~
		 */
		private void Hide()
		{
			this.tween = new GoTweenFlow(new GoTweenCollectionConfig().setId(TweenId));

			var anchoredPosition = this.root.anchoredPosition;
			anchoredPosition.x = ShowPosX;
			// The slide always starts from ShowPosX. Its completion handler runs the close
			// callback and then returns the object to the pool, so the callback fires before the
			// menu disappears.
			this.tween.insert(0f, this.root.AnchoredMoveFromTo(anchoredPosition, new Vector2(HidePosX, anchoredPosition.y), Duration, 0f, GoEaseType.QuartOut, null));

			this.tween.setOnCompleteHandler(_ =>
			{
				this.tween.CompleteImmediate();
				this.tween.SafeDestroy();
				this.tween = null;
				this.onCloseCallback.SafeInvoke();
				this.Destroy();
			});

			this.tween.play();
		}

		/**
		 * @brief スタンプ用のセルプロバイダ
		 */
		private class StampCellProvider : ICellProvider
		{
			private static readonly Vector2 CellSize = new Vector2(130.0f, 130.0f);

			private readonly List<StampInfo> stamps;

			public StampCellProvider(List<StampInfo> stamps) {
				this.stamps = stamps;
			}

			public int Len {
				get { return stamps.Count; }
			}

			public Vector2 Size {
				get { return CellSize; }
			}

			public RectTransform GetCell(int index) {
				// Indexes outside 0 to Len-1 give null, not a cell.
				if(index < 0 || Len <= index) {
					return null;
				}

				var go = ResourceManager.GetSync<GameObject>("Parts/Dormitory/DormitoryStampParts", ScreenManager.CurrentScreen.CacheKey);
				var parts = go.GetComponent<DormitoryStampParts>();
				parts.ResetView(stamps[index]);

				return parts.CachedRectTransform;
			}
			
			public void ReturnCell(GameObject cell) {
				ResourceManager.ReturnRecyclePool(cell);
			}
		}
	}
	/// @endcond
}
