using UnityEngine;
using Product.UI.Component;
using Product.View.Model;
namespace Product.View.Parts
{
	/// @cond DORMITORYROOMSCENE
	/**
	 * @~japanese
	 * @brief 寮の部屋一覧のフロアパーツクラス
	 * @~english
	 * @brief This is a class of the dormitory room's floor list parts.
	 * @~
	 */
	public class DormitoryRoomListParts : MonoBehaviour
	{
		/// <summary>
		/// Number of rooms per floor. infos must hold at least this many entries, or indexing it
		/// throws.
		/// </summary>
		private const int floor = 3;

		private const int space = 5;

		private DormitoryRoomListRoomParts[] roomParts;

		private RectTransform cacheRectTransform;

		/**
		 * @~japanese
		 * @brief 寮の部屋一覧のフロアパーツのRectTransformのプロパティ
		 * @~english
		 * @brief 
		 * @~
		 */
		public RectTransform CacheRectTransform
		{
			get
			{
				if (this.cacheRectTransform == null)
				{
					this.cacheRectTransform = this.gameObject.GetComponent<RectTransform>();
				}

				return this.cacheRectTransform;
			}
		}

		private DormitoryRoomListRoomParts[] RoomParts
		{
			get
			{
				// The array is created lazily, and its slots fill on the first ResetView.
				return this.roomParts ?? (this.roomParts = new DormitoryRoomListRoomParts[floor]);
			}
		}

		/**
		 * @~japanese
		 * @brief 寮の部屋の表示設定
		 * @~english 
		 * @brief
		 * @~
		 */
		public void ResetView(Transform parent, DormitoryRoomInfo[] infos, System.Action<DormitoryRoomInfo, DormitoryStudentInfo> clickAction)
		{
			for(var i = 0; i < floor; i ++)
			{
				// Rooms made on an earlier call are reused and only refreshed, so repeated calls
				// never create duplicate rooms.
				if(this.RoomParts[i] != null)
				{
					this.RoomParts[i].ResetView(infos[i], clickAction);
					continue;
				}

				var go = ResourceManager.GetSync<GameObject>("Parts/Dormitory/DormitoryRoomListRoomParts", ScreenManager.CurrentScreen.CacheKey);
				go.transform.SetParent(parent);
				go.transform.localScale = Vector3.one;
				go.transform.localRotation = Quaternion.identity;
				go.transform.localPosition = Vector3.zero;

				var component = go.GetComponent<DormitoryRoomListRoomParts>();
				this.RoomParts[i] = component;

				// 位置設定
				var rectTransform = this.RoomParts[i].CacheRectTransform;
				// Rooms stack downward by cell height plus gap. For example, height 100 gives y
				// values 0, -105 and -210. This sets the local position under the parent.
				rectTransform.localPosition = new Vector2(rectTransform.localPosition.x, (rectTransform.sizeDelta.y + space) * -i);

				this.RoomParts[i].ResetView(infos[i], clickAction);
			}
		}
	}
	/// @endcond
}
