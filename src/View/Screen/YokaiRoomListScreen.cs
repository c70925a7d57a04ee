/*
 * Shows the yokai dormitory's room list, one cell per yokai. The Preloader creates the model and
 * loads the sounds, UI bundles, background, yokai assets and, while its tutorial is uncleared, the
 * tutorial assets. Initialize then reads the Preloader's model and flag, sets the background and
 * fills the paged cell list. Tapping a cell plays that yokai's enter voice and opens its room
 * screen above this one.
 */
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
	/// One cell per yokai, paged with the next and previous buttons of the student room list it
	/// shares them with; tapping a yokai plays its enter voice and opens its room.
	/// </remarks>
	public class YokaiRoomListScreen : DormitoryRoomListScreen {
		private const string BackgroundPath = "bg_dormitory|yokai_list_bg";

		// データモデル
		private YokaiRoomListModel model;

		/// <summary>
		/// Initialize reads Model and IsDirectRoomShow from this object, so the model made here is
		/// the one the screen uses.
		/// </summary>
		public new class Preloader : IPreload {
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
				// With no yokai asset paths nothing is requested and total stays at the five fixed
				// loads.
				if (paths.Length > 0) {
					this.total += paths.Length;

					// total grew by one per path, so Done waits for this callback once per path.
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

				// Uses the same tutorial check as PlayEasyTutorialIfNeed, so tutorial assets are
				// loaded only when the tutorial will be shown.
				if (!this.Model.IsClearEasyTutorial(EasyTutorialType.DormitoryYokaiTop)) {
					paths = this.Model.GetEasyTutorialAssetPaths(EasyTutorialType.DormitoryYokaiTop);

					this.total += paths.Length;

					ResourceManager.LoadAsync(paths, ResourceCacheKey.Dormitory, (path) => {
						++this.count;
					});
				}
			}
		}

		/// <summary>
		/// Cells are pooled prefabs: GetCell takes one from the current screen's cache and refills
		/// it; ReturnCell gives it back to the pool.
		/// </summary>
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
				// Out-of-range indexes yield no cell; with three yokais, index 3 returns null.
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

		/// <summary>
		/// An id the model does not know does nothing, with no voice and no move.
		/// </summary>
		private void OnSelectYokai(int characterId) {
			var yokai = this.model.GetYokaiInfo(characterId);
			if (yokai == null) {
				return;
			}

			SoundManager.PlayVoice(yokai.EnterVoicePath, ResourceCacheKey.Dormitory);
			// The room screen is pushed on the Content stack, so going back returns to this list.
			ScreenManager.AddScreenWithLoading(ScreenRoot.Content, new DormitoryRoomTopScreen.Preload(yokai), "Screen/DormitoryRoomTopScreen", ResourceCacheKey.Dormitory, null);
		}

		protected override void Initialize() {
			var preload = this.Preload as Preloader;
			this.isDirectRoomShow = preload.IsDirectRoomShow;

			this.model = preload.Model;

			ScreenManager.AddBackground(BackgroundPath, this.CacheKey);

			roomCell.Provider = new YokaiCellProvider(this.model.Yokais, this.OnSelectYokai);

			// Restores the position saved in OnPredisactive; it is 0 on the first show.
			roomCell.Populate(currentIndex);

			eventBadge.gameObject.SetActive(DormitoryModel.IsFever);
			ResetButton(roomCell.CurrentIndex);

			patRemainCount.text = this.model.PatCountText;
		}

		protected override void PlayEasyTutorialIfNeed() {
			if (this.model.IsClearEasyTutorial(EasyTutorialType.DormitoryYokaiTop)) {
				return;
			}

			// HideLoadingIndicator is passed as EasyTutorialClear's callback, so the indicator
			// stays up until that callback runs.
			Parts.EasyTutorialParts.Create(this.model.GetEasyTutorial(EasyTutorialType.DormitoryYokaiTop), () => {
				ScreenManager.ShowLoadingIndicator(true);

				this.model.EasyTutorialClear(EasyTutorialType.DormitoryYokaiTop, ScreenManager.HideLoadingIndicator);
			});
		}
	}
}
