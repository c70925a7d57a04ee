/*
 * Shows the dormitory rooms as a horizontally paged list with three rooms per cell, and opens the
 * room screen when a student in a room is picked. The nested Preloader starts asynchronous
 * resource loads and counts their callbacks, so its Done becomes true once count reaches total.
 * Initialize, run from OnPreactive, takes the model and direct-show flag from that preloader and
 * installs RoomCellProvider as roomCell.Provider. Update and the page buttons do nothing while
 * Provider is null. The scroll position is saved into currentIndex in OnPredisactive and passed to
 * Populate on the next activation.
 */
namespace Product.View.Screen {
	using System;
	using System.Collections.Generic;
	using DM;
	using UI.Component;
	using UnityEngine;
	using Parts;
	using Model;

	public class DormitoryRoomListScreen : BaseScreen {
		[SerializeField]
		protected FixedSizeFitList roomCell = null;

		[SerializeField]
		private BasicButton nextButton = null;

		[SerializeField]
		private BasicButton prevButton = null;

		[SerializeField]
		private BasicButton backButton = null;

		[SerializeField]
		protected GameObject eventBadge = null;

		[SerializeField]
		protected BasicText patRemainCount = null;

		// データモデル
		private StudentRoomListModel model;

		/// <summary>
		/// Copied from the preloader; when true, the back button reloads the dormitory scene
		/// instead of popping this screen.
		/// </summary>
		protected bool isDirectRoomShow;
		/// <summary>
		/// Survives the Clear in OnDisactive, so reactivating the screen restores the last page; it
		/// starts at 0.
		/// </summary>
		protected int currentIndex;

		public class Preloader : IPreload {
			private int total;
			private int count;

			public Preloader(bool isDirectRoomShow) {
				this.Model = new StudentRoomListModel();
				this.IsDirectRoomShow = isDirectRoomShow;
			}

			/// <summary>
			/// Before Load runs, both fields are 0, so Done already reads true.
			/// </summary>
			public bool Done { get { return this.total == this.count; } }
			public bool IsDirectRoomShow { get; private set; }
			public StudentRoomListModel Model { get; private set; }

			public void Load() {
				// The five fixed loads below each add one; room resource paths and tutorial asset
				// paths add their array lengths further down.
				this.total = 5;
				this.count = 0;

				var roomPath = this.Model.GetRoomListResourcePaths();
				if (roomPath.Length > 0) {
					this.total += roomPath.Length;

					ResourceManager.LoadAsync(roomPath, ResourceCacheKey.Dormitory, (_) => {
						++this.count;
					});
				}

				ResourceManager.LoadAsync("common_sound", ResourceCacheKey.Common, (path) => {
					++this.count;
				});

				ResourceManager.LoadAsync("ui_common", ResourceCacheKey.Common, (path) => {
					++this.count;
				});

				ResourceManager.LoadAsync("ui_dormitory", ResourceCacheKey.Dormitory, (path) => {
					++this.count;
				});

				ResourceManager.LoadAsync("ui_dormitory_room", ResourceCacheKey.Dormitory, (path) => {
					++this.count;
				});

				ResourceManager.LoadAsync<Texture2D>("bg_dormitory|st_list_bg", ResourceCacheKey.Dormitory, (path) => {
					++this.count;
				});

				// Tutorial assets are loaded only while the tutorial is uncleared, the same check
				// PlayEasyTutorialIfNeed makes before playing it.
				if (!this.Model.IsClearEasyTutorial(EasyTutorialType.DormitoryStudentTop)) {
					roomPath = this.Model.GetEasyTutorialAssetPaths(EasyTutorialType.DormitoryStudentTop);

					this.total += roomPath.Length;

					ResourceManager.LoadAsync(roomPath, ResourceCacheKey.Dormitory, (path) => {
						++this.count;
					});
				}
			}
		}

		private class RoomCellProvider : ICellProvider {
			private List<DormitoryRoomInfo> rooms;
			private Action<DormitoryRoomInfo, DormitoryStudentInfo> clickAction;
			/// <summary>
			/// Integer division drops leftover rooms; for example, 10 rooms give 3 cells and the
			/// tenth room is never shown.
			/// </summary>
			private int len;

			const int floor = 3; // 3戸で1セル

			public RoomCellProvider(List<DormitoryRoomInfo> rooms, Action<DormitoryRoomInfo, DormitoryStudentInfo> clickAction) {
				this.rooms = rooms;
				this.len = rooms.Count / floor;
				this.clickAction = clickAction;
			}

			public int Len { get { return this.len; } }
			public Vector2 Size { get { return new Vector2(250f, 760f); } }

			public RectTransform GetCell(int index) {
				if (index < 0 || this.len <= index) {
					return null;
				}

				// The cell prefab is loaded under the current screen's cache key, and ReturnCell
				// hands it back to the recycle pool.
				var result = ResourceManager.GetSync<GameObject>("Parts/Dormitory/DormitoryRoomListParts", ScreenManager.CurrentScreen.CacheKey);
				var roomListPart = result.GetComponent<DormitoryRoomListParts>();
				// Cell index 2 takes rooms 6, 7 and 8; the bounds check above keeps the range
				// inside the list.
				roomListPart.ResetView(result.transform, this.rooms.GetRange(index * floor, floor).ToArray(), this.clickAction);

				return roomListPart.CacheRectTransform;
			}

			public void ReturnCell(GameObject cell) {
				ResourceManager.ReturnRecyclePool(cell);
			}
		}

		private void Awake() {
			// The editor wired the page and back buttons to their handlers.
			nextButton.ClickHandler.AddListener(OnNextButton); prevButton.ClickHandler.AddListener(OnPrevButton);
			backButton.ClickHandler.AddListener(OnBackButton);
		}

		private void Update() {
			if (roomCell.Provider == null) {
				return;
			}

			// Runs every frame because scrolling can change CurrentIndex without going through the
			// page buttons.
			ResetButton(roomCell.CurrentIndex);
		}

		/// <summary>
		/// 表示処理開始
		/// </summary>
		public override void OnPreactive() {
			base.OnPreactive();

			Initialize();
		}

		/// <summary>
		/// 表示処理開始
		/// </summary>
		public override void OnActive() {
			base.OnActive();

			PlayEasyTutorialIfNeed();
		}

		public override void OnPredisactive() {
			base.OnPredisactive();

			// Example: with Len 10 and ScrollableThreshold 3, the saved index is capped at 7; with
			// Len 2, it becomes 0.
			if (roomCell.Provider != null) {
				// ScrollableThresholdに値が入っているなら、CurrentIndexは呼び出し前に一度整形されている
				// その場合はScrollableThreshold分だけ引いて戻す
				currentIndex = Mathf.Min(roomCell.CurrentIndex, Mathf.Max(0, roomCell.Provider.Len - roomCell.ScrollableThreshold));
			}
		}

		public override void OnDisactive() {
			base.OnDisactive();

			// This runs after OnPredisactive has already saved the scroll position.
			roomCell.Clear();
		}

		/// <summary>
		/// 戻るボタン
		/// </summary>
		public void OnBackButton() {
			// 直接表示時は宿舎ルートへとする
			if (this.isDirectRoomShow) {
				// 宿舎画面再表示
				SceneManager.MoveScene(SceneName.Dormitory, null, true);
			} else {
				ScreenManager.BackScreen();
			}
		}

		/// <summary>
		/// 1つ左（前）へ
		/// </summary>
		public void OnPrevButton() {
			if (roomCell.Provider == null) {
				return;
			} else if (roomCell.CurrentIndex <= 0) {
				return;
			}

			roomCell.Prev();
		}

		/// <summary>
		/// １つ右（次）へ
		/// </summary>
		public void OnNextButton() {
			if (roomCell.Provider == null) {
				return;
			} else if (roomCell.Provider.Len - 2 <= roomCell.CurrentIndex) {
				return;
			}

			roomCell.Next();
		}

		private void OnSelectStudent(DormitoryRoomInfo room, DormitoryStudentInfo student) {
			SoundManager.PlayVoice(student.EnterVoicePath, ResourceCacheKey.Dormitory);
			// The room and the selected student travel to the next screen through its Preload
			// object.
			ScreenManager.AddScreenWithLoading(ScreenRoot.Content, new DormitoryRoomTopScreen.Preload(room, student), "Screen/DormitoryRoomTopScreen", ResourceCacheKey.Dormitory, null);
		}

		protected virtual void Initialize() {
			// Preload must be a Preloader; otherwise as yields null and the next line throws.
			var preload = this.Preload as Preloader;
			this.isDirectRoomShow = preload.IsDirectRoomShow;

			this.model = preload.Model;

			ScreenManager.AddBackground("bg_dormitory|st_list_bg", this.CacheKey);

			roomCell.Provider = new RoomCellProvider(this.model.GetRoomInfo(), this.OnSelectStudent);

			// Restores the page saved by OnPredisactive, or starts at 0 on the first show.
			roomCell.Populate(currentIndex);

			eventBadge.gameObject.SetActive(StudentRoomListModel.IsFever);
			ResetButton(roomCell.CurrentIndex);

			patRemainCount.text = this.model.PatCountText;
		}

		protected void ResetButton(int expectedIndex) {
			var nextButton = expectedIndex < roomCell.Provider.Len - 2;
			this.nextButton.IsEnabled = nextButton;
			this.nextButton.IsGray = !nextButton;

			var prevButton = 0 < expectedIndex;
			this.prevButton.IsEnabled = prevButton;
			this.prevButton.IsGray = !prevButton;
		}

		protected virtual void PlayEasyTutorialIfNeed() {
			if (this.model.IsClearEasyTutorial(EasyTutorialType.DormitoryStudentTop)) {
				return;
			}

			Parts.EasyTutorialParts.Create(this.model.GetEasyTutorial(EasyTutorialType.DormitoryStudentTop), () => {
				ScreenManager.ShowLoadingIndicator(true);

				// The loading indicator stays visible until the clear request calls
				// HideLoadingIndicator.
				this.model.EasyTutorialClear(EasyTutorialType.DormitoryStudentTop, ScreenManager.HideLoadingIndicator);
			});
		}
	}
}
