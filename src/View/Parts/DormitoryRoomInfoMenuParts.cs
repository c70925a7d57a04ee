using System;
using System.Collections.Generic;

using UnityEngine;

using Product.View.Model;
using Product.UI.Component;

namespace Product.View.Parts
{
	/// @cond DORMITORYROOMSCENE
	/**
	 * @~japanese
	 * @brief 寮の部屋のメニューパーツクラス
	 * @~english
	 * @brief This is a class of the dormitory room's menu parts.
	 * @~
	 */
	public class DormitoryRoomInfoMenuParts : MonoBehaviour
	{
		/**
		 * @~japanese
		 * @brief メニューリストのフィールド
		 * @~english
		 * @brief This is a menu list field.
		 * @~
		 */
		[SerializeField]
		private BasicFixedSizeList menuList;

		private System.Action onProfileCallback;
		private System.Action onAlbumCallback;
		private System.Action onVoiceCallback;
		private System.Action onStampCallback;
		private System.Action onStoryCallback;

		/**
		 * @~japanese
		 * @brief メニューコンポーネントの登録
		 * @param root 作成対象のルート
		 * @param onProfileCallback プロフィールボタン押下時のコールバック
		 * @param onAlbumCallback アルバムボタン押下時のコールバック
		 * @param onVoiceCallback ボイスボタン押下時のコールバック
		 * @param onStoryCallback ストーリーボタン押下時のコールバック
		 * @return プレハブのコンポーネント
		 * @~english
		 * @brief Registration of the menu components.
		 * @param root [in] root
		 * @param onProfileCallback [in] action of the callback when pressing the profile button
         * @param onAlbumCallback [in] action of the callback when pressing the album button
         * @param onVoiceCallback [in] action of the callback when pressing the voice button
         * @param onStoryCallback [in] action of the callback when pressing the story button
		 * @return component of the prefab
		 * @~
		 */
		public static DormitoryRoomInfoMenuParts Create(RectTransform root, Action onProfileCallback, 
			Action onAlbumCallback, Action onVoiceCallback, Action onStampCallback, Action onStoryCallback) {
			var go = ResourceManager.GetSync<GameObject>("Parts/Dormitory/DormitoryRoomInfoMenuParts", ScreenManager.CurrentScreen.CacheKey);
			go.transform.SetParent(root);
			go.transform.localScale = Vector3.one;
			go.transform.localRotation = Quaternion.identity;
			go.transform.localPosition = Vector3.zero;

			// 作成後にコンポーネントを設定
			var menu = go.GetComponent<DormitoryRoomInfoMenuParts>();
			menu.onProfileCallback = onProfileCallback;
			menu.onAlbumCallback = onAlbumCallback;
			menu.onVoiceCallback = onVoiceCallback;
			menu.onStampCallback = onStampCallback;
			menu.onStoryCallback = onStoryCallback;

			return menu;
		}

		/**
		 * @~japanese
		 * @brief 表示
		 * @param isExist ボイスが存在するか
		 * @~english
		 * @brief It is displayed.
		 * @param isExist [in] If the voice is exist
		 * @~
		 */
		public void Show(bool isExist) {
			// A null callback drops that button from the menu completely. Only the voice button
			// can appear but be turned off, controlled by isExist.
			var infos = new List<DormitoryMenuInfo> {
				onProfileCallback == null ? null : new DormitoryMenuInfo("ui_dormitory|profile_btn", "UI_BUTTON_PROFILE", FontSizeType.Tiny, true, onProfileCallback),
				onAlbumCallback == null ? null : new DormitoryMenuInfo("ui_dormitory|album_btn", "UI_BUTTON_ALBUM", FontSizeType.Small, true, onAlbumCallback),
				onVoiceCallback == null ? null : new DormitoryMenuInfo("ui_dormitory|voice_btn", "UI_BUTTON_VOICE", FontSizeType.Small, isExist, onVoiceCallback),
				onStampCallback == null ? null : new DormitoryMenuInfo("ui_dormitory|stamp_btn", "UI_BUTTON_STAMP", FontSizeType.Small, true, onStampCallback),
				onStoryCallback == null ? null : new DormitoryMenuInfo("ui_dormitory|story_btn", "UI_BUTTON_STORY", FontSizeType.Small, true, onStoryCallback)
			};

			// Null entries are removed, so cell indexes match only the buttons that are shown.
			menuList.Provider = new MenuCellProvider(infos.Where(m => m != null).ToList());
			menuList.Populate(0);
			gameObject.SetActive(true);
		}

		/**
		 * @~japanese
		 * @brief 非表示
		 * @~english
		 * @brief It is not displayed.
		 * @~
		 */
		public void Hide() {
			// The list is cleared before pooling, so its cells return to the pool rather than
			// staying under a recycled object.
			menuList.Clear();
			ResourceManager.ReturnRecyclePool(gameObject);
		}

		/**
		 * @brief セルプロバイダ
		 */
		private class MenuCellProvider : ICellProvider
		{
			private static readonly Vector2 CellSize = new Vector2(110.0f, 110.0f);

			private readonly List<DormitoryMenuInfo> menus;
			
			public MenuCellProvider(List<DormitoryMenuInfo> menus)
			{
				this.menus = menus;
			}

			public int Len
			{
				get { return this.menus.Count; }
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

				var parts = ResourceManager.GetSync<GameObject>("Parts/Dormitory/DormitoryMenuParts", ScreenManager.CurrentScreen.CacheKey).GetComponent<DormitoryMenuParts>();
				parts.ResetView(this.menus[index]);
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
