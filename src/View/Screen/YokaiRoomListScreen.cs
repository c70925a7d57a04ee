namespace Product.View.Screen {
	using System;
	using System.Collections.Generic;
	using DM;
	using UI.Component;
	using UnityEngine;
	using Parts;
	using Model;

	/// <summary>
	/// ヨーカイ寮: 妖怪の部屋一覧
	/// </summary>
	/// <remarks>
	/// One cell per yokai, paged with the next and previous buttons like the student room list;
	/// tapping a yokai plays its enter voice and opens its room.
	/// </remarks>
	public class YokaiRoomListScreen : BaseScreen {
		private const string BackgroundPath = "bg_dormitory|yokai_list_bg";

		[SerializeField]
		private FixedSizeFitList yokaiCell = null;

		[SerializeField]
		private BasicButton nextButton = null;

		[SerializeField]
		private BasicButton prevButton = null;

		[SerializeField]
		private GameObject eventBadge = null;

		[SerializeField]
		private BasicText patRemainCount = null;

		// データモデル
		private YokaiRoomListModel model;

		private bool isDirectRoomShow;
		private int currentIndex;

		public class Preloader : IPreload {
			private int total;
			private int count;

			public Preloader(bool isDirectRoomShow) {
				this.Model = new YokaiRoomListModel();
				this.IsDirectRoomShow = isDirectRoomShow;
			}

			/// <summary>
			/// Done only when every callback has fired; total counts every request made in Load.
			/// </summary>
			public bool Done { get { return this.total == this.count; } }
			public bool IsDirectRoomShow { get; private set; }
			public YokaiRoomListModel Model { get; private set; }

			public void Load() {
				// The five fixed loads below; the yokai and tutorial paths are added to total
				// before their requests start.
				this.total = 5;
				this.count = 0;

				var paths = this.Model.YokaiAssetPaths;
				if (paths.Length > 0) {
					this.total += paths.Length;

					ResourceManager.LoadAsync(paths, ResourceCacheKey.Dormitory, (_) => {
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

				ResourceManager.LoadAsync<Texture2D>(BackgroundPath, ResourceCacheKey.Dormitory, (path) => {
					++this.count;
				});

				if (!this.Model.IsClearEasyTutorial(EasyTutorialType.DormitoryYokaiTop)) {
					paths = this.Model.GetEasyTutorialAssetPaths(EasyTutorialType.DormitoryYokaiTop);

					this.total += paths.Length;

					ResourceManager.LoadAsync(paths, ResourceCacheKey.Dormitory, (path) => {
						++this.count;
					});
				}
			}
		}

		private class YokaiCellProvider : ICellProvider {
			private List<DormitoryYokaiInfo> yokais;
			private Action<int> clickAction;

			public YokaiCellProvider(List<DormitoryYokaiInfo> yokais, Action<int> clickAction) {
				this.yokais = yokais;
				this.clickAction = clickAction;
			}

			public int Len { get { return this.yokais.Count; } }
			public Vector2 Size { get { return new Vector2(250f, 760f); } }

			public RectTransform GetCell(int index) {
				if (index < 0 || this.Len <= index) {
					return null;
				}

				var result = ResourceManager.GetSync<GameObject>("Parts/Dormitory/YokaiRoomListParts", ScreenManager.CurrentScreen.CacheKey);
				var parts = result.GetComponent<YokaiRoomListParts>();
				parts.ResetView(this.yokais[index], this.clickAction);

				return parts.CachedRectTransform;
			}

			public void ReturnCell(GameObject cell) {
				ResourceManager.ReturnRecyclePool(cell);
			}
		}

		private void Awake() {
			// The editor wired the page buttons to their handlers.
			nextButton.ClickHandler.AddListener(OnNextButton); prevButton.ClickHandler.AddListener(OnPrevButton);
		}

		private void Update() {
			if (yokaiCell.Provider == null) {
				return;
			}

			// Swiping moves CurrentIndex without the Prev or Next handlers, so the buttons follow
			// it every frame.
			ResetButton(yokaiCell.CurrentIndex);
		}

		public override void OnPreactive() {
			base.OnPreactive();

			Initialize();
		}

		public override void OnActive() {
			base.OnActive();

			PlayEasyTutorialIfNeed();
		}

		public override void OnPredisactive() {
			base.OnPredisactive();

			// Kept inside the list so Populate starts from a valid position on return.
			if (yokaiCell.Provider != null) {
				currentIndex = Mathf.Min(yokaiCell.CurrentIndex, Mathf.Max(0, yokaiCell.Provider.Len - yokaiCell.ScrollableThreshold));
			}
		}

		public override void OnDisactive() {
			base.OnDisactive();

			yokaiCell.Clear();
		}

		/// <summary>
		/// 戻るボタン
		/// </summary>
		public void OnBackButton() {
			// 直接表示時は宿舎ルートへとする
			if (this.isDirectRoomShow) {
				SceneManager.MoveScene(SceneName.Dormitory, null, true);
			} else {
				ScreenManager.BackScreen();
			}
		}

		/// <summary>
		/// 1つ左（前）へ
		/// </summary>
		public void OnPrevButton() {
			if (yokaiCell.Provider == null) {
				return;
			} else if (yokaiCell.CurrentIndex <= 0) {
				return;
			}

			yokaiCell.Prev();
		}

		/// <summary>
		/// １つ右（次）へ
		/// </summary>
		public void OnNextButton() {
			if (yokaiCell.Provider == null) {
				return;
			} else if (yokaiCell.Provider.Len - 2 <= yokaiCell.CurrentIndex) {
				return;
			}

			yokaiCell.Next();
		}

		private void OnSelectYokai(int characterId) {
			var yokai = this.model.GetYokaiInfo(characterId);
			if (yokai == null) {
				return;
			}

			SoundManager.PlayVoice(yokai.EnterVoicePath, ResourceCacheKey.Dormitory);
			ScreenManager.AddScreenWithLoading(ScreenRoot.Content, new DormitoryRoomTopScreen.Preload(yokai), "Screen/DormitoryRoomTopScreen", ResourceCacheKey.Dormitory, null);
		}

		private void Initialize() {
			var preload = this.Preload as Preloader;
			this.isDirectRoomShow = preload.IsDirectRoomShow;

			this.model = preload.Model;

			ScreenManager.AddBackground(BackgroundPath, this.CacheKey);

			yokaiCell.Provider = new YokaiCellProvider(this.model.Yokais, this.OnSelectYokai);

			// Restores the position saved in OnPredisactive; it is 0 on the first show.
			yokaiCell.Populate(currentIndex);

			eventBadge.gameObject.SetActive(DormitoryModel.IsFever);
			ResetButton(yokaiCell.CurrentIndex);

			patRemainCount.text = this.model.PatCountText;
		}

		private void ResetButton(int expectedIndex) {
			var canNext = expectedIndex < yokaiCell.Provider.Len - 2;
			this.nextButton.IsEnabled = canNext;
			this.nextButton.IsGray = !canNext;

			var canPrev = 0 < expectedIndex;
			this.prevButton.IsEnabled = canPrev;
			this.prevButton.IsGray = !canPrev;
		}

		private void PlayEasyTutorialIfNeed() {
			if (this.model.IsClearEasyTutorial(EasyTutorialType.DormitoryYokaiTop)) {
				return;
			}

			Parts.EasyTutorialParts.Create(this.model.GetEasyTutorial(EasyTutorialType.DormitoryYokaiTop), () => {
				ScreenManager.ShowLoadingIndicator(true);

				this.model.EasyTutorialClear(EasyTutorialType.DormitoryYokaiTop, ScreenManager.HideLoadingIndicator);
			});
		}
	}
}
