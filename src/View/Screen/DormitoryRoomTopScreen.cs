/*
 * Runs the dormitory room top screen for the selected student or yokai room: the room plate,
 * character pose, care and pat gauges, speech bubble and voice, the Care/Gift/Info menus, and the
 * pat mode where holding the character fills a gauge. Preload picks the model type and counts
 * asset loads. OnPreactiveEvent then takes the model from it and calls Initialize, and Update
 * drives pat mode each frame. Spoken lines go through one shared queue, currentSerifQueue:
 * UpdateDormitoryVoice and UpdateGenericVoice fill it and PlayCurrentVoice takes one line from it.
 * Care, gift and pat results reach the UI through model callbacks that run the care gauge tween
 * and may show a level-up reward popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Product.DM;
using Product.UI.Component;
using Product.View.Model;
using Product.View.Parts;
using Product.View.Scene;

namespace Product.View.Screen
{
	/// <summary>
	/// 寮TOPスクリーン
	/// </summary>
	public class DormitoryRoomTopScreen : RoomTopBaseScreen
	{
		/// <summary>
		/// Fades a set of canvas groups together with the shared header and footer, to enter or
		/// leave pat mode; input is intercepted until the fade completes.
		/// </summary>
		[Serializable]
		private class PatDisplayObject
		{
			/// <summary>
			/// Canvas groups faded out on Show and back in on Hide; their raycast blocking follows
			/// the target alpha.
			/// </summary>
			[SerializeField]
			private CanvasGroup[] targetGroups;

			/// <summary>
			/// Runs from alpha 1 to 0 and plays the gauge's show tween, so the regular UI vanishes
			/// while the pat gauge appears; the callback runs only after the whole flow completes.
			/// </summary>
			public void Show(DormitoryPatGaugeParts gaugeParts, Action callback)
			{
				// Intercept is paired with ReleaseIntercept in the completion callback, so it
				// spans the whole fade.
				ScreenManager.Intercept();

				var config = new GoTweenCollectionConfig().setId(1);
				config.onComplete(_ =>
				{
					ScreenManager.AddSpecialTapEffect("anim_dormitory|PatTapEffect", ResourceCacheKey.Dormitory);
					callback.SafeInvoke();
					ScreenManager.ReleaseIntercept();
				});

				Play(config, 1.0f, 0.0f, gaugeParts.Show());
			}

			/// <summary>
			/// Mirror of Show: fades from 0 back to 1, plays the gauge hide tween and removes the
			/// pat tap effect before the callback.
			/// </summary>
			public void Hide(DormitoryPatGaugeParts gaugeParts, Action callback)
			{
				ScreenManager.Intercept();

				var config = new GoTweenCollectionConfig().setId(1);
				config.onComplete(_ =>
				{
					ScreenManager.DestoroySpecialTapEffect();
					callback.SafeInvoke();
					ScreenManager.ReleaseIntercept();
				});

				Play(config, 0.0f, 1.0f, gaugeParts.Hide());
			}

			/// <summary>
			/// Every tween is inserted at time 0, so the gauge, group, header and footer fades run
			/// in parallel and the flow completes when the longest one ends.
			/// </summary>
			void Play(GoTweenCollectionConfig config, float start, float end, AbstractGoTween gaugeTween)
			{
				foreach (var group in targetGroups)
				{
					// Raycast blocking is switched before the fade starts. For example, Show
					// passes end 0 and the groups stop taking taps at once, while Hide passes end
					// 1 and they take taps again during the fade-in.
					group.blocksRaycasts = 0 < end;
				}

				var flow = new GoTweenFlow(config);
				flow.insert(0, gaugeTween);

				foreach (var group in targetGroups)
				{
					flow.insert(0, group.FadeFromTo(start, end, 0.3f));
				}

				flow.insert(0, ScreenManager.CreateHeaderFadeAnimation(start, end, 0.3f));
				flow.insert(0, ScreenManager.CreateFooterFadeAnimation(start, end, 0.3f));

				flow.play();
			}
		}

		/// <summary>
		/// Loads every asset the screen needs and tracks completion with a pair of counters that
		/// the screen loader polls through Done.
		/// </summary>
		public class Preload : IPreload
		{
			/// <summary>
			/// TOP表示用モデル
			/// </summary>
			public DormitoryRoomBaseModel Model { get; private set; }

			/// <summary>
			/// 起動時フラグ
			/// </summary>
			public bool IsFirst { get; set; }

			/// <summary>
			/// Number of completions expected from Load; each load callback raises count by one.
			/// </summary>
			int total;
			int count;

			/// <summary>
			/// コンストラクタ
			/// </summary>
			/// <param name="room">寮部屋</param>
			/// <param name="student">寮生徒</param>
			public Preload(DormitoryRoomInfo room, DormitoryStudentInfo student)
			{
				// Student rooms use StudentRoomModel, which ResetVisual detects to show the room
				// number plate.
				Model = new StudentRoomModel(room, student);
				IsFirst = true;
			}

			/// <summary>
			/// コンストラクタ
			/// </summary>
			/// <param name="yokai">寮妖怪</param>
			public Preload(DormitoryYokaiInfo yokai)
			{
				Model = new YokaiRoomModel(yokai);
				IsFirst = true;
			}

			/// <summary>
			/// Stays true before Load runs, because both counters start at zero.
			/// </summary>
			public bool Done
			{
				get
				{
					return total == count;
				}
			}

			public void Load()
			{
				// Eight matches the eight fixed LoadAsync calls below; any added or removed fixed
				// load must change this value.
				total = 8;
				count = 0;

				// A new character adds one more expected completion, counted when Read calls back.
				if (Model.SelectCharacterInfo.IsNew)
				{
					++total;

					Model.Read(Model.SelectCharacterInfo, () =>
					{
						++count;
					});
				}

				ResourceManager.LoadAsync("common_sound", ResourceCacheKey.Common, _ => ++count);
				ResourceManager.LoadAsync("ui_common", ResourceCacheKey.Common, _ => ++count);
				ResourceManager.LoadAsync("ui_dormitory", ResourceCacheKey.Dormitory, _ => ++count);
				ResourceManager.LoadAsync("dormitory_sound|bgm_dormitory_001", ResourceCacheKey.Dormitory, _ => ++count);
				ResourceManager.LoadAsync("anim_dormitory|GaugeEffect", ResourceCacheKey.Dormitory, _ => ++count);
				ResourceManager.LoadAsync("anim_dormitory|PatTapEffect", ResourceCacheKey.Dormitory, _ => ++count);
				ResourceManager.LoadAsync("anim_dormitory|PatTapMaxEffect", ResourceCacheKey.Dormitory, _ => ++count);
				ResourceManager.LoadAsync("anim_dormitory|PatGaugeMaxEffect", ResourceCacheKey.Dormitory, _ => ++count);

				// Batch loads add paths.Length to total, so Done expects one count increment per
				// listed path. For example, three room paths and no pending tutorials give 8 + 3 =
				// 11.
				var paths = Model.GetRoomResourcePaths();
				total += paths.Length;
				ResourceManager.LoadAsync(paths, ResourceCacheKey.Dormitory, _ => ++count);

				// Tutorial assets are loaded only for the tutorial types not yet cleared; a
				// cleared type adds nothing to total.
				if (!Model.IsClearEasyTutorial(EasyTutorialType.DormitoryStudentRoom))
				{
					paths = Model.GetEasyTutorialAssetPaths(EasyTutorialType.DormitoryStudentRoom);
					total += paths.Length;
					ResourceManager.LoadAsync(paths, ResourceCacheKey.Dormitory, _ => ++count);
				}

				if (!Model.IsClearEasyTutorial(EasyTutorialType.DormitoryStudentCare))
				{
					paths = Model.GetEasyTutorialAssetPaths(EasyTutorialType.DormitoryStudentCare);
					total += paths.Length;
					ResourceManager.LoadAsync(paths, ResourceCacheKey.Dormitory, _ => ++count);
				}

				if (!Model.IsClearEasyTutorial(EasyTutorialType.DormitoryStudentInfo))
				{
					paths = Model.GetEasyTutorialAssetPaths(EasyTutorialType.DormitoryStudentInfo);
					total += paths.Length;
					ResourceManager.LoadAsync(paths, ResourceCacheKey.Dormitory, _ => ++count);
				}

				if (!Model.IsClearEasyTutorial(EasyTutorialType.DormitoryStudentGift))
				{
					paths = Model.GetEasyTutorialAssetPaths(EasyTutorialType.DormitoryStudentGift);
					total += paths.Length;
					ResourceManager.LoadAsync(paths, ResourceCacheKey.Dormitory, _ => ++count);
				}
			}
		}

		/// <summary>
		/// Room number text, shown only for student rooms.
		/// </summary>
		[SerializeField]
		BasicText roomPlateNumber;

		[SerializeField]
		RectTransform careGaugeRoot;

		[SerializeField]
		RectTransform patGaugeRoot;

		/// <summary>
		/// Passed to the care menu parts when they are created, and shown by ResetVisual when a
		/// non-vacant room is in fever.
		/// </summary>
		[SerializeField]
		GameObject feverPlateObj;

		[SerializeField]
		GameObject warningLimitObj;

		[SerializeField]
		GameObject careButtonObj;

		[SerializeField]
		GameObject giftButtonObj;

		[SerializeField]
		BasicTab menuTab;

		/// <summary>
		/// Listeners for these buttons and the menu tab are attached in Awake.
		/// </summary>
		[SerializeField]
		BasicButton patModeButton, backButton, infoButton, showRoomButton;

		// The editor wired the menu tabs to OnChangePage and OnCurrentPage, and the pat mode, back, info and show room buttons
		// to OnClickPatMode, OnBackButton, OnClickInfo and OnShowRoom.
		void Awake()
		{
			// Listeners are added in code, so each one runs once per event only as long as the
			// same handlers are not also set in the scene.
			menuTab.ChangePageHandler.AddListener(OnChangePage); menuTab.CurrentPageHandler.AddListener(OnCurrentPage);
			patModeButton.ClickHandler.AddListener(OnClickPatMode); backButton.ClickHandler.AddListener(OnBackButton);
			infoButton.ClickHandler.AddListener(OnClickInfo); showRoomButton.ClickHandler.AddListener(OnShowRoom);
		}

		/// <summary>
		/// ギフトドロップ領域
		/// </summary>
		[SerializeField]
		DormitoryGiftDropParts giftDropArea;

		[SerializeField]
		GameObject wordCharaBackground;

		[SerializeField]
		GameObject wordOtherBackground;

		/// <summary>
		/// Serialized wrapper whose groups fade out for pat mode; it always works on patGaugeParts.
		/// </summary>
		[SerializeField]
		PatDisplayObject patDisplayObject;

		/// <summary>
		/// Shown only when the room has a character, so pat mode cannot start in an empty room.
		/// </summary>
		[SerializeField]
		GameObject patModeButtonObj;

		/// <summary>
		/// TOP表示用モデル
		/// </summary>
		DormitoryRoomBaseModel model;

		/// <summary>
		/// 子愛情度ゲージ
		/// </summary>
		CarePointGaugeParts careGaugeParts;

		/// <summary>
		/// 寮部屋ケアメニュー
		/// </summary>
		DormitoryRoomCareMenuParts careMenuParts;

		/// <summary>
		/// 寮部屋ギフトメニュー
		/// </summary>
		DormitoryRoomGiftMenuParts giftMenuParts;

		/// <summary>
		/// 寮部屋なでなでゲージ
		/// </summary>
		DormitoryPatGaugeParts patGaugeParts;

		/// <summary>
		/// PATモードか？
		/// </summary>
		bool isPatMode;

		/// <summary>
		/// PATモードでの経過時間
		/// </summary>
		float patTime;

		/// <summary>
		/// キャラクターをロングタップしているか？
		/// </summary>
		bool isCharacterLongTap;

		/// <summary>
		/// PATモード待機時間
		/// </summary>
		float patAutoLeaveWaitTime;

		/// <summary>
		/// 更新時間間隔
		/// </summary>
		protected override float PlayLeftCallPeriod { get { return model.LeftPeriod; } }

		/// <summary>
		/// 背景のファイルパス
		/// </summary>
		protected override string BackgroundPath { get { return model == null ? null : model.BackgroundPath; } }

		/// <summary>
		/// アクティブ処理
		/// </summary>
		public override void OnActive()
		{
			// Shows the tutorial for the current menu if it is uncleared, then restarts the
			// idle-voice timer.
			base.OnActive();
			PlayEasyTutorialIfNeed();
			ResetLeft();
		}

		/// <summary>
		/// 前の画面に戻る
		/// </summary>
		public void OnBackButton()
		{
			// Tween中ならリターンする
			if (menuTween != null)
			{
				return;
			}

			// ゲージTween中ならリターンする
			if (careGaugeParts != null && careGaugeParts.IsPlayingTween)
			{
				return;
			}

			// Menu parts are released before going back, so a later ShowMenu creates them again.
			HideMenu();
			ScreenManager.BackScreen();
		}

		/// <summary>
		/// キャラクタークリック時の処理
		/// </summary>
		public void OnClickCharacter()
		{
			// A tap during pat mode leaves it; isPatMode stays true until the hide fade finishes.
			if (isPatMode)
			{
				patDisplayObject.Hide(patGaugeParts, () =>
					{
						ResetLeft();
						isPatMode = false;
					});

				return;
			}

			// An open menu repeats its opening voice, while the plain top view plays the next
			// queued dormitory line.
			if (model.IsExpand)
			{
				// メニュー表示中につき、ボイスメニューの初期3項目から
				UpdateGenericVoice(model.SelectCharacterInfo.IsExist ? model.GetMenuInitVoice() : null);
			}
			else
			{
				// TOP表示につき、タイミングに応じたセリフ再生する
				UpdateDormitoryVoice();
			}
			// Passing true stops the current voice before the new line plays.
			PlayCurrentVoice(true);
		}

		/// <summary>
		/// キャラクタークリック(ロングタップ)時の処理
		/// </summary>
		public void OnLongTapCharacter()
		{
			if (!model.SelectCharacterInfo.IsExist)
			{
				// 空室時は処理しない
				return;
			}

			// A long tap outside pat mode is ignored, so the pat gauge fills only after
			// OnClickPatMode has finished.
			if (!isPatMode)
			{
				// PATモード中でなければなでなで処理はしない
				return;
			}

			// Update reads this flag to fill the gauge and stops the auto-return countdown while
			// it is set.
			isCharacterLongTap = true;
			patAutoLeaveWaitTime = 0;

			// エフェクト表示
			ScreenManager.AddSpecialTapEffect("anim_dormitory|PatTapEffect", ResourceCacheKey.Dormitory);
		}

		/// <summary>
		/// BGMの一時停止切り替え
		/// </summary>
		public void OnBgmChange(bool isPlay)
		{
			// The argument is not read; every call toggles the pause of the dormitory BGM.
			SoundManager.TogglePauseCurrentBgm("dormitory_sound|bgm_dormitory_001");
		}

		/// <summary>
		/// 表示更新
		/// </summary>
		public void ResetVisual()
		{
			// A yokai model fails this cast, which hides the room number and widens the name.
			var studentInfo = model as StudentRoomModel;

			roomPlateNumber.gameObject.SetActive(studentInfo != null);
			if (studentInfo != null)
			{
				roomPlateNumber.text = studentInfo.SelectRoomInfo.RoomNoPlateText;
			}

			// A student plate gives the name 124 wide, left aligned, next to the room number; a
			// yokai plate gives it all 248, centered.
			roomPlateName.rectTransform.sizeDelta = new Vector2(studentInfo != null ? 124 : 248, 40);
			roomPlateName.alignment = studentInfo != null ? TextAnchor.MiddleLeft : TextAnchor.MiddleCenter;
			roomPlateName.text = model.SelectCharacterInfo.Name;

			ResetVisualCharacter();
			ResetVisualCareGauge();
			ResetVisualPatGauge();

			// Both plates stay hidden for a vacant room whatever the care level or fever state.
			warningLimitObj.SetActive(!model.SelectCharacterInfo.IsVacancy && model.SelectCharacterInfo.CareInfo.IsMaxLv);
			feverPlateObj.SetActive(!model.SelectCharacterInfo.IsVacancy && DormitoryRoomBaseModel.IsFever);
		}

		/// <summary>
		/// ページ変更時の処理
		/// </summary>
		public void OnChangePage(int page)
		{
			// Pages map to Menu values by integer cast; choosing the page already shown, or any
			// page before the model exists, does nothing.
			if (model == null || (int)model.MenuMode == page)
			{
				return;
			}

			HideMenu();
			model.MenuMode = (DormitoryRoomBaseModel.Menu)page;
			ShowMenu();

			// When the menu is already open the new menu only swaps in place, with no slide.
			if (model.IsExpand)
			{
				// メニュー表示中にページ変更した場合
				PlayEasyTutorialIfNeed();
				return;
			}

			// TOPはスライドインする
			PlaySlideInMenu();
		}

		/// <summary>
		/// 現ページを押した際の処理
		/// </summary>
		public void OnCurrentPage()
		{
			// Tapping the current tab toggles between the top view and the opened menu.
			if (!model.IsExpand)
			{
				// TOP表示にはメニュー表示(ボタン類を繰り下げし、キャラをスライドインさせる)
				ShowMenu();
				PlaySlideInMenu();
				return;
			}

			// メニュー表示中はスライドアウトする
			PlaySlideOutMenu();
		}

		/// <summary>
		/// 情報ボタン押下時の処理
		/// </summary>
		public void OnClickInfo()
		{
			PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.ShowCloseButton | CommonPopupAttr.HideFrame, new NotificationContent(model.GetInformation()));
		}

		/// <summary>
		/// PATモードボタン押下時の処理
		/// </summary>
		public void OnClickPatMode()
		{
			// The gauge is set up again before the fade, so pat mode starts with patTime at 0 and
			// a fresh pat count.
			ResetVisualPatGauge();
			patDisplayObject.Show(patGaugeParts, () => isPatMode = true);
			isCharacterLongTap = false;
			patAutoLeaveWaitTime = 0;
		}

		/// <summary>
		/// アクティブ前の準備
		/// </summary>
		protected override void OnPreactiveEvent()
		{
			// The cast relies on the screen having been loaded with this class's Preload.
			var preload = base.Preload as Preload;
			// Only the first activation, and only while a voice is already playing, counts as
			// first. Initialize then shows the line without stopping that voice.
			var isFirst = preload.IsFirst && SoundManager.IsPlayingVoice;

			// Clearing the flag makes later activations of the same preload always stop and replay
			// the voice.
			preload.IsFirst = false;

			model = preload.Model;

			Initialize(isFirst);
		}

		/// <summary>
		/// アクティブ解除イベント
		/// </summary>
		protected override void OnDisactiveEvent()
		{
			// 開いていた表示は破棄しておく
			if (voiceMenuParts != null)
			{
				// Hides the voice menu through its own handler when it is open.
				voiceMenuParts.RemoveHandler();
			}

			if (giftMenuParts != null)
			{
				giftMenuParts.CancelGift();
			}

			// The pat gauge goes back to the recycle pool and the field is cleared, so
			// ResetVisualPatGauge creates a new one on the next activation.
			if (patGaugeParts != null)
			{
				patGaugeParts.Dispose();
				ResourceManager.ReturnRecyclePool(patGaugeParts.gameObject);
				patGaugeParts = null;
			}

			// Stops the idle timer so OnLeftScreen does not fire while the screen is inactive.
			ClearLeft();

			// エフェクトの削除
			ScreenManager.DestoroySpecialTapEffect();
		}

		/// <summary>
		/// TOP画面滞在時の処理
		/// </summary>
		protected override void OnLeftScreen()
		{
			// 空室が選択されているないか？
			if (model.IsVacancy)
			{
				return;
			}

			// キャラクターが存在しなければ何もしない
			if (!model.SelectCharacterInfo.IsExist)
			{
				return;
			}

			// 通常セリフがあれば
			var info = model.GetLeftVoice();
			// ResetLeft below restarts the idle timer only when a character is present; the early
			// returns for a vacant room or a missing character skip it.
			if (info != null)
			{
				UpdateGenericVoice(info);
				PlayCurrentVoice(true);
			}

			// ループ終了
			ResetLeft();
		}

		/// <summary>
		/// Outside pat mode this defers to the base update; in pat mode base.Update is skipped and
		/// pat input is handled here.
		/// </summary>
		protected override void Update()
		{
			// 描画されていない場合はキャンセル
			if (model == null || !model.SelectCharacterInfo.IsExist || !isPatMode)
			{
				base.Update();
				return;
			}

			// なでなで処理中は無視
			if (patTime < 0)
			{
				// PatCharacter sets patTime to -1 and ResetVisualPatGauge sets it back to 0, so
				// touches are ignored while a pat request and its reset animation run.
				return;
			}

			// PATモード中はオートリターンあり
			if (0 < model.PatModeReturnSec)
			{
				// Auto-return applies only when PatModeReturnSec is positive, and the wait time
				// grows only while the character is not held.
				if (!isCharacterLongTap)
				{
					patAutoLeaveWaitTime += Time.deltaTime;
				}
				if (model.PatModeReturnSec < patAutoLeaveWaitTime)
				{
					// Leaves pat mode the same way as a tap on the character.
					OnClickCharacter();
					return;
				}
			}

			// Releasing every touch ends the stroke: a full gauge sends the pat, a partly filled
			// one is thrown away and reset, and an empty one is left as it is.
			if (Input.touchCount == 0)
			{
				if (1.0f <= patGaugeParts.Value)
				{
					PatCharacter();
				}
				else if (0.0f < patGaugeParts.Value)
				{
					ResetVisualPatGauge();
				}

				isCharacterLongTap = false;
				ScreenManager.DestoroySpecialTapEffect();
			}
			else if (isCharacterLongTap)
			{
				// Holding fills the gauge linearly over PatSec seconds. For example, with PatSec 2
				// and patTime 0.5 the gauge is 0.25, and the voice for that fill is requested.
				patTime += Time.deltaTime;
				if (patTime < model.PatSec)
				{
					var gauge = patTime / model.PatSec;
					patGaugeParts.Value = gauge;

					var info = model.GetPatVoice(gauge);
					if (info != null)
					{
						UpdateGenericVoice(info);
						PlayCurrentVoice(true);
					}
				}
				else
				{
					// 最大なでてたらエフェクト増やす
					if (patGaugeParts.Value < 1.0f)
					{
						// Value is still below 1 only on the first frame past PatSec, so the max
						// effect and the full-gauge voice play once per stroke; later frames only
						// pin the value at 1.
						patGaugeParts.PlayMaxGaugeEffect();
						ScreenManager.AddSpecialTapEffect("anim_dormitory|PatTapMaxEffect", ResourceCacheKey.Dormitory);

						var info = model.GetPatVoice(1.0f);
						if (info != null)
						{
							UpdateGenericVoice(info);
							PlayCurrentVoice(true);
						}
					}

					// ゲージは最大値に固定
					patGaugeParts.Value = 1.0f;
				}
			}
		}

		/// <summary>
		/// Puts the screen back to its collapsed top state for the current model. The menu area and
		/// character are placed at their resting x positions and IsExpand is cleared.
		/// </summary>
		void Initialize(bool isFirst)
		{
			ScreenManager.AddBackground(BackgroundPath, CacheKey);

			topMenuArea.anchoredPosition = new Vector2(-53, topMenuArea.anchoredPosition.y);
			characterParent.anchoredPosition = new Vector2(0, characterParent.anchoredPosition.y);
			model.IsExpand = false;

			// Clearing the queue forces UpdateDormitoryVoice below to refill it with the top
			// lines.
			if (currentSerifQueue != null)
			{
				currentSerifQueue.Clear();
			}

			// A vacant room gets no menu area at all.
			topMenuArea.gameObject.SetActive(!model.IsVacancy);
			menuTab.SetActive((int)model.MenuMode, true);

			isPatMode = false;

			ResetVisual();

			giftButtonObj.SetActive(model.SelectCharacterInfo.IsExist);
			careButtonObj.SetActive(model.SelectCharacterInfo.IsExist);
			patModeButtonObj.SetActive(model.SelectCharacterInfo.IsExist);

			UpdateDormitoryVoice();
			// On a first activation with a voice already playing, this shows the line's text and
			// pose but does not stop or start any sound.
			PlayCurrentVoice(!isFirst);
		}

		/// <summary>
		/// メニューのスライドインを再生
		/// </summary>
		void PlaySlideInMenu()
		{
			// IsExpand becomes true only when the slide ends, so OnCurrentPage and OnChangePage
			// still see the collapsed state during the slide.
			PlaySlideMenu(true, () =>
				{
					model.IsExpand = true;

					PlayEasyTutorialIfNeed();
				});
		}

		/// <summary>
		/// メニューのスライドアウトを再生
		/// </summary>
		void PlaySlideOutMenu()
		{
			// TOP表示に戻るため、寮方式のセリフを再生する
			UpdateDormitoryVoice();
			// The dormitory line is queued and played before the slide-out starts.
			PlayCurrentVoice();

			PlaySlideMenu(false, () =>
				{
					model.IsExpand = false;
				});
		}

		/// <summary>
		/// モードに応じたメニューの表示
		/// </summary>
		void ShowMenu()
		{
			// Voice and Stamp have no case here; those sub menus are opened from the Info menu
			// instead.
			switch (model.MenuMode)
			{
				case DormitoryRoomBaseModel.Menu.Care:
					ShowCareMenu();
					break;
				case DormitoryRoomBaseModel.Menu.Gift:
					ShowGiftMenu();
					break;
				case DormitoryRoomBaseModel.Menu.Info:
					ShowInfoMenu();
					break;
			}
		}

		/// <summary>
		/// モードに応じたメニューの破棄
		/// </summary>
		void HideMenu()
		{
			// Each menu reference is cleared after hiding or destroying it, so the matching Show
			// method creates a fresh one next time.
			if (careMenuParts != null)
			{
				careMenuParts.Hide();
				careMenuParts = null;
			}

			if (giftMenuParts != null)
			{
				giftMenuParts.Hide();
				giftMenuParts = null;
			}

			if (infoMenuParts != null)
			{
				infoMenuParts.Hide();
				infoMenuParts = null;
			}

			if (voiceMenuParts != null)
			{
				voiceMenuParts.Destroy();
				voiceMenuParts = null;
			}

			if (stampMenuParts != null)
			{
				stampMenuParts.Destroy();
				stampMenuParts = null;
			}
		}

		/// <summary>
		/// ケアメニュー表示
		/// </summary>
		void ShowCareMenu()
		{
			// 生成＆登録
			if (careMenuParts == null)
			{
				// Created once and reused until HideMenu clears it; the callbacks wire care
				// actions and the ticket confirmation back into this screen.
				careMenuParts = DormitoryRoomCareMenuParts.Create(menuButtonArea, feverPlateObj, model.CareInfos, CareCharacter, ShowUseTicketConfirm);
			}

			// The care gauge is refreshed, or hidden for an empty room, each time the menu opens.
			ResetVisualCareGauge();

			careMenuParts.ResetView(model.SelectCharacterInfo, model.CareTicketAmount);
			careMenuParts.Show();

			// A null line empties the queue, so PlayCurrentVoice hides the speech bubble in an
			// empty room.
			UpdateGenericVoice(model.SelectCharacterInfo.IsExist ? model.GetMenuInitVoice() : null);
			PlayCurrentVoice();
		}

		/// <summary>
		/// ギフトメニュー表示
		/// </summary>
		void ShowGiftMenu()
		{
			// 生成＆登録
			if (giftMenuParts == null)
			{
				giftMenuParts = DormitoryRoomGiftMenuParts.Create(menuButtonArea);
			}

			ResetVisualCareGauge();

			// Amount toggles go to the model, and drag start and end switch the gift drop area's
			// raycast target.
			giftMenuParts.ResetView(model.GiftInfos, model.OnGiftAmount, model.OffGiftAmount, model.CurrentGiftAmount, OnGiftChangeUseAmount, OnGiftStart, OnGiftEnd);
			giftMenuParts.Show();

			UpdateGenericVoice(model.SelectCharacterInfo.IsExist ? model.GetMenuInitVoice() : null);
			PlayCurrentVoice();
		}

		/// <summary>
		/// インフォメニュー表示
		/// </summary>
		void ShowInfoMenu()
		{
			// 生成＆登録
			if (infoMenuParts == null)
			{
				infoMenuParts = DormitoryRoomInfoMenuParts.Create(menuButtonArea, ShowProfile, ShowAlbum, ShowVoiceMenu, ShowStampMenu, ShowStory);
			}

			// The flag tells the info menu whether a character is present.
			infoMenuParts.Show(model.SelectCharacterInfo.IsExist);

			UpdateGenericVoice(model.SelectCharacterInfo.IsExist ? model.GetMenuInitVoice() : null);
			PlayCurrentVoice();
		}

		/// <summary>
		/// キャラクタープロフィールを表示
		/// </summary>
		void ShowProfile()
		{
			PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.ShowCloseButton, new CharacterProfileContent(model.SelectCharacterInfo.GetProfileInfo()));
		}

		/// <summary>
		/// キャラクターアルバムを表示
		/// </summary>
		void ShowAlbum()
		{
			// The album is opened with the character's id and whether the model is a yokai.
			ScreenManager.AddScreenWithLoading(ScreenRoot.Content, new AlbumScreen.Preloader(model.SelectCharacterInfo.Id, model.IsYokai), "Screen/AlbumScreen", ResourceCacheKey.Dormitory, null);
		}

		/// <summary>
		/// ボイスメニュー表示
		/// </summary>
		void ShowVoiceMenu()
		{
			// Runs when the voice menu closes: slides the menu area from x 50 back to -192 and
			// sets the mode back to Info, so OnChangePage treats the Info tab as current.
			Action hide = () =>
			{
				voiceMenuParts = null;

				var slide = topMenuArea.anchoredPosition;
				slide.x = 50;
				PlayAnimation(topMenuArea, slide, new Vector2(-192, slide.y), 0.3f);
				topMenuArea.gameObject.SetActive(true);

				model.MenuMode = DormitoryRoomBaseModel.Menu.Info;
			};

			// 生成＆登録
			if (voiceMenuParts == null)
			{
				// The last callback toggles the dormitory BGM pause through OnBgmChange.
				voiceMenuParts = DormitoryRoomVoiceMenuParts.Create(subMenuRoot, model.GetRewardVoices(), PlayVoiceInfo, hide, OnBgmChange);
			}

			// The menu area slides from x -192 to 50 to make room, and the voice menu is shown
			// when that slide ends.
			var rect = topMenuArea.anchoredPosition;
			rect.x = -192;
			PlayAnimation(topMenuArea, rect, new Vector2(50, rect.y), 0.3f, voiceMenuParts.Show);

			// Set right away, before the slide finishes, so the Info tab counts as a different
			// page while the sub menu is open.
			model.MenuMode = DormitoryRoomBaseModel.Menu.Voice;
		}

		/// <summary>
		/// スタンプメニュー表示
		/// </summary>
		void ShowStampMenu()
		{
			// Same close behavior as the voice menu: slide back to -192 and restore the Info mode.
			Action hide = () =>
			{
				stampMenuParts = null;

				var slide = topMenuArea.anchoredPosition;
				slide.x = 50;
				PlayAnimation(topMenuArea, slide, new Vector2(-192, slide.y), 0.3f);
				topMenuArea.gameObject.SetActive(true);

				model.MenuMode = DormitoryRoomBaseModel.Menu.Info;
			};

			// 生成＆登録
			if (stampMenuParts == null)
			{
				// Created once and reused until HideMenu or the close callback clears the
				// reference.
				stampMenuParts = DormitoryRoomStampMenuParts.Create(subMenuRoot, model.GetStamps(), hide);
			}

			var rect = topMenuArea.anchoredPosition;
			rect.x = -192;
			PlayAnimation(topMenuArea, rect, new Vector2(50, rect.y), 0.3f, stampMenuParts.Show);

			// Set right away, as in ShowVoiceMenu, so the Info tab counts as a different page
			// while the stamp menu is open.
			model.MenuMode = DormitoryRoomBaseModel.Menu.Stamp;
		}

		/// <summary>
		/// ストーリーリストを表示
		/// </summary>
		void ShowStory()
		{
			// Opens the story list for this character's stories.
			SceneManager.MoveScene(
				SceneName.StoryList,
				StoryListScene.CreateSceneParam(StoryCategory.Chara, model.SelectCharacterInfo.Id),
				true
			);
		}

		/// <summary> 子愛情度ゲージ表示 </summary>
		void ResetVisualCareGauge()
		{
			if (careGaugeParts == null)
			{
				careGaugeParts = CarePointGaugeParts.Create(careGaugeRoot);
			}

			// In an empty room the gauge object is still created but kept hidden.
			if (!model.SelectCharacterInfo.IsExist)
			{
				careGaugeParts.Hide();
				return;
			}

			careGaugeParts.ResetView(model.SelectCharacterInfo.CareInfo);
		}

		/// <summary> PATゲージ表示 </summary>
		void ResetVisualPatGauge(bool isResetEffect = false)
		{
			// Created lazily, which also rebuilds it after OnDisactiveEvent returned it to the
			// pool.
			if (patGaugeParts == null)
			{
				patGaugeParts = DormitoryPatGaugeParts.Create(patGaugeRoot);
			}

			// With the reset effect, Setup and the patTime reset wait until the effect ends, so
			// patTime stays -1 and Update keeps ignoring touches until then.
			if (isResetEffect)
			{
				patGaugeParts.PlayGaugeResetEffect(() =>
					{
						patGaugeParts.Setup(model.RemainPatCount);
						patTime = 0;
					});
			}
			else
			{
				patGaugeParts.Setup(model.RemainPatCount);
				patTime = 0;
			}

			// The model's pat state is reset at once in both branches, even while the effect is
			// still running.
			model.ResetPatInfo();
		}

		/// <summary>
		/// キャラクター部分の表示
		/// </summary>
		void ResetVisualCharacter()
		{
			// An empty room clears the pose and the gift drop area without creating anything.
			if (!model.SelectCharacterInfo.IsExist)
			{
				if (characterPoseParts != null)
				{
					characterPoseParts.Clear();
				}

				giftDropArea.Clear();
			}
			else
			{
				if (characterPoseParts == null)
				{
					characterPoseParts = DormitoryCharacterPoseParts.Create(characterParent, CacheKey, new Vector3(0f, 0f));
				}

				// The pose is rebuilt from scratch and its tap and long tap handlers are set each
				// time, so repeated calls do not add handlers twice.
				var poseInfo = model.SelectCharacterInfo.GetPoseInfo(ResourceCacheKey.Dormitory);
				characterPoseParts.Clear();
				characterPoseParts.Initialize(poseInfo, OnClickCharacter, OnLongTapCharacter);

				// The drop area is bound to the current pose so gifts dropped on the character
				// reach OnPreGift.
				giftDropArea.Clear();
				giftDropArea.ResetView(characterPoseParts, poseInfo, OnPreGift);
			}
		}

		/// <summary>
		/// ボイスキューを寮方式に空いていれば更新
		/// </summary>
		void UpdateDormitoryVoice()
		{
			// Lines still queued are kept, so a tap steps through them before new top lines are
			// fetched.
			if (currentSerifQueue != null && currentSerifQueue.Count > 0)
			{
				// セリフが残っていたら何もしない
				return;
			}

			var info = model.GetTopSerifVoice();
			if (info == null)
			{
				// A null result leaves an empty queue rather than null, so PlayCurrentVoice hides
				// the bubble.
				currentSerifQueue = new Queue<SerifVoiceInfo>();
			}
			else
			{
				currentSerifQueue = new Queue<SerifVoiceInfo>(info);
			}
		}

		/// <summary>
		/// ジェネリックボイスキューに上書き
		/// </summary>
		/// <param name="voiceInfo">情報</param>
		void UpdateGenericVoice(SerifVoiceInfo voiceInfo)
		{
			// ジェネリックボイスは喋りたい特別なセリフを喋らせるため、喋る場合は常に強制する
			currentSerifQueue = new Queue<SerifVoiceInfo>();
			// The queue is always replaced, so a generic line drops any dormitory lines still
			// waiting; a null line leaves it empty.
			if (voiceInfo != null)
			{
				currentSerifQueue.Enqueue(voiceInfo);
			}
		}

		/// <summary>
		/// ボイスキューのセリフがあれば再生
		/// </summary>
		void PlayCurrentVoice(bool needStopCurrentVoice = true)
		{
			// ボイスキューが空っぽなら終了
			if (currentSerifQueue == null || currentSerifQueue.Count == 0)
			{
				// With nothing queued the speech bubble is hidden instead of showing an old line.
				wordRoot.SetActive(false);
				return;
			}
			wordRoot.SetActive(true);

			// Takes one line per call; later lines wait for the next tap or refresh.
			PlayVoiceInfo(currentSerifQueue.Dequeue(), needStopCurrentVoice);
		}

		/// <summary>
		/// ボイス情報からセリフをプレイ
		/// </summary>
		/// <param name="info">ボイス情報</param>
		void PlayVoiceInfo(DormitoryVoiceInfo info)
		{
			// Used as the voice menu callback; it always stops the current voice and plays the
			// chosen one.
			PlayVoiceInfo(info.Character.Id, info.Character.CharacterType, info.Character.Name, info.Serif, info.GetPose(CacheKey), info.AssetPath, true);
		}

		/// <summary>
		/// ボイス情報からセリフをプレイ
		/// </summary>
		/// <param name="info">ボイス情報</param>
		void PlayVoiceInfo(SerifVoiceInfo info, bool needStopCurrentVoice)
		{
			PlayVoiceInfo(info.Character.Id, info.Character.CharacterType, info.Character.Name, info.Serif, info.GetPose(CacheKey), info.AssetPath, needStopCurrentVoice);
		}

		/// <summary>
		/// ボイス情報からセリフをプレイ
		/// </summary>
		/// <param name="characterMId">キャラクターID</param>
		/// <param name="characterType">キャラクタータイプ</param>
		/// <param name="characterName">キャラクター名</param>
		/// <param name="serif">セリフ</param>
		/// <param name="voiceAssetPath">ボイスのパス</param>
		void PlayVoiceInfo(int characterMId, CharacterType characterType, string characterName, string serif, CharacterPoseInfo poseInfo, string voiceAssetPath, bool needStopCurrentVoice)
		{
			// ネームプレートの切り替え
			if (characterType == CharacterType.Other)
			{
				// システムメッセージやモブ用ネームプレートを設定
				wordCharaBackground.SetActive(false);
				wordOtherBackground.SetActive(true);
				// The name text is moved to the left edge by offset, 46 for the Other plate and
				// 114 for the character plate, where a thumbnail sits.
				characterNameText.rectTransform.offsetMin = new Vector2(46, characterNameText.rectTransform.offsetMin.y);
			}
			else
			{
				// 基本のネームプレートを設定
				wordCharaBackground.SetActive(true);
				wordOtherBackground.SetActive(false);
				// The thumbnail loads asynchronously, so the previous sprite stays visible until
				// the new one arrives.
				characterNameText.rectTransform.offsetMin = new Vector2(114, characterNameText.rectTransform.offsetMin.y);

				// 中分イラストをアサインする
				ResourceManager.GetAsync<Sprite>(PathUtil.GetMiniCharacterPath(characterMId, CharacterExpressionType.Normal), CacheKey,
					sprite => characterWordThumb.sprite = sprite);
			}

			characterNameText.text = characterName;

			// セリフ部分の表示
			characterWordText.text = serif;
			// The text appears at the model's SerifSpeed when the text has a novel effect;
			// TryPlayEffect is called either way.
			if (characterWordText.NovelEffect != null)
			{
				characterWordText.NovelEffect.AppearanceSpeed = model.SerifSpeed;
			}
			characterWordText.TryPlayEffect();

			// キャラクターポーズを切り替え
			if (characterPoseParts != null && characterMId == model.SelectCharacterInfo.Id && poseInfo != null)
			{
				// The pose changes only when the line belongs to the character in the room, so
				// lines from other speakers keep the current pose.
				characterPoseParts.Clear();
				characterPoseParts.Show(poseInfo);
			}

			// セリフ再生
			if (needStopCurrentVoice)
			{
				// When needStopCurrentVoice is false no sound is started here; only the text and
				// pose change.
				SoundManager.StopCurrentVoice(true);
				SoundManager.PlayVoice(voiceAssetPath, ResourceCacheKey.Dormitory);
			}
		}

		/// <summary>
		/// ケア文のケア処理
		/// </summary>
		/// <param name="care">ケア内容</param>
		void CareCharacter(DormitoryCareInfo care)
		{
			ScreenManager.ShowLoadingIndicator(true);

			// The model callback receives the care info from before the action, the reply voice
			// and the reward info; the UI waits for the voice asset before it changes.
			model.Care(
				care,
				(beforeCareInfo, voiceInfo, rewardInfo) =>
				{
					// 後でUIに与えるので異なるロード内容にしておく
					ResourceManager.LoadAsync(voiceInfo.AssetPath, CacheKey, res =>
					{
						careMenuParts.ResetView(model.SelectCharacterInfo, model.CareTicketAmount);
						// The gauge animates from the old care info to the new one; the limit
						// warning and any reward popup wait for that animation to end.
						careGaugeParts.GainGaugeTween(beforeCareInfo, model.SelectCharacterInfo.CareInfo, () =>
							{
								warningLimitObj.SetActive(model.SelectCharacterInfo.CareInfo.IsMaxLv);
								if (rewardInfo.HasReward)
								{
									ShowLvUpReward(rewardInfo, model.SelectCharacterInfo.CareInfo.Lv);
								}

								// Stops the care sound effect started below once the gauge tween
								// completes.
								SoundManager.StopSe(care.SeAssetPath, false);
							});

						UpdateGenericVoice(voiceInfo);
						PlayCurrentVoice(true);

						// ケアのSEはゲージ演出の終了タイミングで止める
						SoundManager.PlaySe(care.SeAssetPath, CacheKey, false);

						// The loading indicator stays up from the request until the voice asset
						// has loaded.
						ScreenManager.HideLoadingIndicator();
					});
				}
			);
		}

		/// <summary>
		/// ケアチケットを使用する
		/// </summary>
		void UseCareTicket()
		{
			ScreenManager.ShowLoadingIndicator(true);

			// The second callback covers a care that has already been done: it shows an alert and
			// hides the loading indicator itself.
			model.UseCareTicket(
				voiceInfo =>
				{
					// 後でUIに与えるので異なるロード内容にしておく
					ResourceManager.LoadAsync(voiceInfo.AssetPath, CacheKey, res =>
					{
						// Refreshes the ticket count and the care buttons after the ticket is
						// used.
						careMenuParts.ResetView(model.SelectCharacterInfo, model.CareTicketAmount);
						UpdateGenericVoice(voiceInfo);
						PlayCurrentVoice(true);
						ScreenManager.HideLoadingIndicator();
					});
				},
				ShowAlreadyCarePopup
			);
		}

		/// <summary>
		/// ケアチケット使用の確認
		/// </summary>
		void ShowUseTicketConfirm()
		{
			// Cancel does nothing; only OK calls UseCareTicket.
			PopupBaseParts.CreateSimple(ScreenRoot.Popup, "UI_TITLE_USE_CARETICKET", "UI_DES_USE_CARETICKET",
				PopupContentButton.Negative, "UI_BUTTON_CANCEL", ButtonSoundType.Cancel, null,
				PopupContentButton.Positive, "UI_BUTTON_OK", ButtonSoundType.Ok, UseCareTicket);
		}

		/// <summary>
		/// 既にケア済かポップアップ表示
		/// </summary>
		void ShowAlreadyCarePopup()
		{
			PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_TITLE_USE_CARETICKET", "UI_DES_CARETICKET_NOT_USE");
			ScreenManager.HideLoadingIndicator();
		}

		/// <summary>
		/// 愛情度報酬表示
		/// </summary>
		/// <param name="info">報酬情報</param>
		/// <param name="afterLv">反映後の愛情度LV</param>
		void ShowLvUpReward(DormitoryLvUpRewardInfo info, int afterLv)
		{
			// When the popup closes during pat mode, the pat gauge resets with its effect, which
			// also lets Update take touches again after a pat.
			PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_TITLE_CARE_LVUP_REWARD", info.GetRewardText(afterLv), () =>
				{
					if (isPatMode)
					{
						ResetVisualPatGauge(true);
					}
				});
		}

		/// <summary>
		/// ギフトのための使用数モードを変更
		/// </summary>
		void OnGiftChangeUseAmount(bool isOn)
		{
			model.ChangeGiftAmount(isOn);
		}

		/// <summary>
		/// ギフトドラッグ開始時の処理
		/// </summary>
		void OnGiftStart()
		{
			// While a gift is being dragged the drop area takes raycasts so it can receive the
			// drop; OnGiftEnd turns this off again.
			if (giftDropArea != null)
			{
				giftDropArea.SetRaycastTarget(true);
			}
		}

		/// <summary>
		/// ギフトドラッグ終了時の処理
		/// </summary>
		void OnGiftEnd()
		{
			if (giftDropArea != null)
			{
				giftDropArea.SetRaycastTarget(false);
			}
		}

		/// <summary>
		/// プレゼント前の処理
		/// </summary>
		/// <param name="info">在庫情報</param>
		void OnPreGift(DormitoryGiftInfo info)
		{
			// At max care level the gift needs confirming and Cancel drops it; below max it is
			// given at once.
			if (model.IsCareLevelMax)
			{
				// 愛情度最大時は確認する
				PopupBaseParts.CreateSimple(ScreenRoot.Popup, "UI_TITLE_CARE_LVUP_REWARD", "UI_DES_CARE_LVUP_MAX_CONFIRM",
					PopupContentButton.Negative, "UI_BUTTON_CANCEL", ButtonSoundType.Cancel, null,
					PopupContentButton.Positive, "UI_BUTTON_OK", ButtonSoundType.Ok, () => OnGift(info));
				return;
			}

			OnGift(info);
		}

		/// <summary>
		/// ギフトを贈る
		/// </summary>
		/// <param name="info">ギフト情報</param>
		void OnGift(DormitoryGiftInfo info)
		{
			ScreenManager.ShowLoadingIndicator(true);

			// Runs like CareCharacter, but refreshes the gift list and plays no sound effect.
			model.Gift(info, (beforeCareInfo, voiceInfo, rewardInfo) =>
				{
					// 後でUIに与えるので異なるロード内容にしておく
					ResourceManager.LoadAsync(voiceInfo.AssetPath, CacheKey, res =>
						{
							giftMenuParts.ResetList(model.GiftInfos);
							careGaugeParts.GainGaugeTween(beforeCareInfo, model.SelectCharacterInfo.CareInfo, () =>
								{
									warningLimitObj.SetActive(model.SelectCharacterInfo.CareInfo.IsMaxLv);
									if (rewardInfo.HasReward)
									{
										ShowLvUpReward(rewardInfo, model.SelectCharacterInfo.CareInfo.Lv);
									}
								});

							UpdateGenericVoice(voiceInfo);
							PlayCurrentVoice(true);

							ScreenManager.HideLoadingIndicator();
						});
				}
			);
		}

		/// <summary>
		/// チュートリアルを利用可能ならば表示する
		/// </summary>
		void PlayEasyTutorialIfNeed()
		{
			// クリア済みか？
			if (model.IsClearEasyTutorial())
			{
				return;
			}

			// The completion callback reports the clear to the model behind a loading indicator
			// that the model's callback hides.
			EasyTutorialParts.Create(model.GetEasyTutorial(), () =>
				{
					ScreenManager.ShowLoadingIndicator(true);

					model.EasyTutorialClear(ScreenManager.HideLoadingIndicator);
				});
		}

		/// <summary>
		/// キャラクタなでなで
		/// </summary>
		void PatCharacter()
		{
			// 異常チェック
			if (model.RemainPatCount <= 0)
			{
				// With no pats left the gauge is reset instead of sending a request.
				ResetVisualPatGauge();
				return;
			}

			// -1 makes Update skip pat handling until ResetVisualPatGauge sets patTime back to 0.
			patTime = -1;

			ScreenManager.ShowLoadingIndicator(true);

			// After the gauge tween, a reward popup resets the pat gauge when closed; without a
			// reward the gauge resets with its effect right away.
			model.ExecutePat(
				(beforeCareInfo, rewardInfo) =>
				{
					careGaugeParts.GainGaugeTween(beforeCareInfo, model.SelectCharacterInfo.CareInfo, () =>
						{
							warningLimitObj.SetActive(model.SelectCharacterInfo.CareInfo.IsMaxLv);
							if (rewardInfo.HasReward)
							{
								ShowLvUpReward(rewardInfo, model.SelectCharacterInfo.CareInfo.Lv);
							}
							else
							{
								ResetVisualPatGauge(true);
							}
						});

					// Hidden as soon as the model replies, while the gauge tween keeps running.
					ScreenManager.HideLoadingIndicator();
				});
		}
	}
}
