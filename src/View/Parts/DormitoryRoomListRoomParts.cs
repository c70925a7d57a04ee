using UnityEngine;
using UnityEngine.UI;
using Product.UI.Component;
using Product.View.Model;

namespace Product.View.Parts
{
	/// @cond DORMITORYROOMSCENE
	/**
	 * @~japanese
	 * @brief 寮の部屋一覧の部屋パーツクラス
	 * @~english
	 * @brief This is a class of the dormitory room's room list parts.
	 * @~
	 */
	public class DormitoryRoomListRoomParts : MonoBehaviour
	{
		/**
		 * @~japanese
		 * @brief 部屋番号プレートのフィールド
		 * @~english
		 * @brief This is a room number plate field.
		 * @~
		 */
		[SerializeField]
		private BasicText number;

		/**
		 * @~japanese
		 * @brief 背景イメージのフィールド
		 * @~english
		 * @brief This is a background image field.
		 * @~
		 */
		[SerializeField]
		private Image background;

		/**
		 * @~japanese
		 * @brief 空きボタンのフィールド
		 * @~english
		 * @brief This is a vacant room button field.
		 * @~
		 */
		[SerializeField]
		private BasicButton vacancyRoomButton;

		/**
		 * @~japanese
		 * @brief キャラクタパーツ群のフィールド
		 * @~english
		 * @brief This is a group of character parts field.
		 * @~
		 */
		[SerializeField]
		private DormitoryRoomStudentParts[] characterParts;

		private RectTransform cacheRectTransform;

		/**
		 * @~japanese
		 * @brief 寮の部屋一覧の部屋パーツクラスのRectTransformのプロパティ
		 * @~english 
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

		/**
		 * @~japanese
		 * @brief 寮の部屋の表示設定
		 * @param info 表示設定を行う寮の部屋データ
		 * @param clickAction 設定するクリック時のコールバック
		 * @~english
		 * @brief The setting of the dormitory room's display.
		 * @param info [in] The dormitory room data to set the display
		 * @param parts [in] Callback when clicking to set.
		 * @~
		 */
		public void ResetView(DormitoryRoomInfo info, System.Action<DormitoryRoomInfo, DormitoryStudentInfo> clickAction)
		{
			this.number.text = info.RoomNoPlateText;
			this.background.sprite = ResourceManager.GetSync<Sprite>(info.ListBackgroundPath, ScreenManager.CurrentScreen.CacheKey);
			this.vacancyRoomButton.IsEnabled = info.IsVacancyRoom;
			// Old listeners are removed first, because this view is reused and its button would
			// otherwise fire stale callbacks.
			this.vacancyRoomButton.ClickHandler.RemoveAllListeners();
			if(info.IsVacancyRoom)
			{
				// A vacant room passes a vacancy student built from the room, and every character
				// slot is hidden.
				this.vacancyRoomButton.ClickHandler.AddListener(() => clickAction.SafeInvoke(info, DormitoryStudentInfo.CreateVacancyMan(info)));
				for(var i = 0; i < this.characterParts.Length; i++)
				{
					this.characterParts[i].Hide();
				}

				return;
			}

			for(var i = 0; i < this.characterParts.Length; i++)
			{
				// Characters beyond the slot count are not shown, and unused slots are hidden.
				if(i < info.Characters.Count)
				{
					this.characterParts[i].ResetView(info, info.Characters[i], clickAction);
				}
				else
				{
					this.characterParts[i].Hide();
				}
			}
		}
	}
	/// @endcond
}
