/*
 * Drives the guild screen for a player who belongs to no guild, switching between a create form
 * and a search area by the model's Mode value. Preload loads the shared assets, plus any tutorial
 * assets, before the screen becomes active. OnPreactive then takes the model from it and calls
 * Initialize, which hooks InitializeMode to Mode and fills the header, create and search views.
 * Search buttons open a sub-view held in content and backableParts, whose callbacks route into the
 * Apply, Join, ShowGuildInfo and search methods here. Those methods ask the model for server work
 * between ShowLoadingIndicator and HideLoadingIndicator and report each outcome in a popup.
 */
using Product.DM;
using Product.UI;
using Product.UI.Component;
using Product.View.Model;
using Product.View.Parts;
using Product.View.Scene;
using System;
using UnityEngine;

namespace Product.View.Screen
{
	/// <summary>ギルド不参加トップ画面</summary>
	public class GuildNotJoinTopScreen : BaseScreen
	{
		[Serializable]
		private class HeaderObject
		{
			public BasicTab Tab;
			public GameObject OnlySearchTitle;

			/// <summary>
			/// In OnlySearch the tab strip is hidden and a fixed title is shown instead.
			/// Tab.SetActive runs only while the tab strip is visible, so activeTabIndex is ignored
			/// in OnlySearch.
			/// </summary>
			public void InitView(GuildNotJoinViewMode mode, int activeTabIndex)
			{
				Tab.gameObject.SetActive(mode != GuildNotJoinViewMode.OnlySearch);
				OnlySearchTitle.SetActive(mode == GuildNotJoinViewMode.OnlySearch);
				if (Tab.gameObject.activeSelf)
				{
					Tab.SetActive(activeTabIndex, true);
				}
			}
		}

		[Serializable]
		private class CreateObject
		{
			/// <summary>
			/// Shown only in Create mode.
			/// </summary>
			public GameObject Root;
			public BasicInput GuildName;
			public BasicText MoodType1;
			public BasicText MoodType2;
			public BasicToggle AutoApproval;
			public BasicInput Introduction;

			/// <summary>The prefab's buttons, wired in the editor to OnClickMoodType1/2 and OnClickCreate.</summary>
			public BasicButton MoodType1Button, MoodType2Button, CreateButton;

			/// <summary>
			/// Sets the toggle through ForceSetIsOn first, then fills the rest with UpdateView.
			/// Nothing is written to the widgets while Root is hidden.
			/// </summary>
			public void InitView(GuildNotJoinViewMode mode, GuildCreateInfo info)
			{
				Root.SetActive(mode == GuildNotJoinViewMode.Create);
				if (Root.activeSelf)
				{
					// The toggle shows the inverse of AutoApproval: on means approval is not
					// automatic. OnChangeApproval inverts it back.
					AutoApproval.ForceSetIsOn(!info.AutoApproval);
					UpdateView(info);
				}
			}

			/// <summary>
			/// Writes the model's create info into the widgets. The edit handlers call this after
			/// storing input, so the fields always show what the model holds.
			/// </summary>
			public void UpdateView(GuildCreateInfo info)
			{
				GuildName.text = info.Name;
				MoodType1.DicKey = info.MoodType1.GetNameKey();
				MoodType2.DicKey = info.MoodType2.GetNameKey();
				AutoApproval.isOn = !info.AutoApproval;
				Introduction.text = info.Introduction;
			}
		}

		[Serializable]
		private class SearchObject
		{
			/// <summary>
			/// Visible for Search and OnlySearch, hidden only for Create.
			/// </summary>
			public GameObject Root;
			/// <summary>
			/// The block for the pending application appears only in Search mode; OnlySearch shows
			/// onlySearchText instead.
			/// </summary>
			public GameObject ApplyingRoot;
			public GameObject ApplyingGuildInfoRoot;
			public GameObject NothingApplyingText;
			public Transform SearchContentRoot;

			/// <summary>The prefab's buttons, wired in the editor to OnClickIdSearch, OnClickConditionalSearch and OnClickRecommendSearch.</summary>
			public BasicButton IdSearchButton, ConditionalSearchButton, RecommendSearchButton;
			[SerializeField]
			private GameObject onlySearchText;
			/// <summary>
			/// Created on the first non-null applying guild and reused after that. It is deleted
			/// and cleared when the guild becomes null.
			/// </summary>
			private GuildInfoParts parts;
			/// <summary>
			/// Stored so that later UpdateView calls, such as those from CancelApplying, can
			/// rebuild the buttons without being passed the callbacks again.
			/// </summary>
			private Action cancelApplying;
			private Action<GuildInfo> showGuild;

			public void InitView(GuildNotJoinViewMode mode, GuildInfo info, Action cancelApplying, Action<GuildInfo> showGuild)
			{
				this.cancelApplying = cancelApplying;
				this.showGuild = showGuild;
				Root.SetActive(mode != GuildNotJoinViewMode.Create);
				ApplyingRoot.SetActive(mode == GuildNotJoinViewMode.Search);
				onlySearchText.SetActive(mode == GuildNotJoinViewMode.OnlySearch);
				// UpdateView runs only when both roots are shown, which means Search mode.
				if (Root.activeSelf && ApplyingRoot.activeSelf)
				{
					UpdateView(info);
				}
			}

			public void UpdateView(GuildInfo info)
			{
				// A null info shows the "nothing applying" text. A non-null one shows the guild
				// panel.
				NothingApplyingText.SetActive(info == null);
				ApplyingGuildInfoRoot.SetActive(info != null);
				if (ApplyingGuildInfoRoot.activeSelf)
				{
					if (parts == null)
					{
						parts = GuildInfoParts.Create(ApplyingGuildInfoRoot.transform);
					}
					parts.ResetView(info);
					parts.ResetButton1("UI_BUTTON_CANCEL_APPLYING", cancelApplying, true, false);
					// The delegate captures this call's info, so the button opens the guild that
					// was shown when it was built.
					parts.ResetButton2("UI_BUTTON_GROUP_INFO", delegate
					{
						showGuild.SafeInvoke(info);
					}, true, false);
				}
				else if (parts != null)
				{
					parts.Delete();
					parts = null;
				}
			}
		}

		/// <summary>先読み</summary>
		public class Preload : IPreload
		{
			/// <summary>
			/// total is the number of loads expected and count the number finished. Before Load
			/// runs both are 0, so Done reads true.
			/// </summary>
			private int total;
			private int count;

			public Preload(GuildNotJoinModel model)
			{
				this.Model = model;
			}

			public bool Done
			{
				get { return total == count; }
			}

			public GuildNotJoinModel Model { get; private set; }

			public void Load()
			{
				// Four fixed loads. If the tutorial is not cleared, total grows by the number of
				// tutorial asset paths. For example, 3 paths give total 7, and Done stays false
				// until count reaches 7.
				total = 4;
				count = 0;
				ResourceManager.LoadAsync("common_sound", ResourceCacheKey.Common, delegate(string path)
				{
					count++;
				});
				ResourceManager.LoadAsync("ui_common", ResourceCacheKey.Common, delegate(string path)
				{
					count++;
				});
				ResourceManager.LoadAsync("ui_menu", ResourceCacheKey.Common, delegate(string path)
				{
					count++;
				});
				// This is the same background path that OnPreactive passes to
				// ScreenManager.AddBackground.
				ResourceManager.LoadAsync<Texture2D>("bg001|bg_blur", ResourceCacheKey.Guild, delegate(string path)
				{
					count++;
				});
				if (!this.Model.IsClearEasyTutorial(EasyTutorialType.GuildNotJoin))
				{
					string[] paths = this.Model.GetEasyTutorialAssetPaths(EasyTutorialType.GuildNotJoin);
					total += paths.Length;
					// Each completion callback adds one to count, as many as the paths.Length
					// added to total.
					ResourceManager.LoadAsync(paths, ResourceCacheKey.Guild, delegate(string path)
					{
						count++;
					});
				}
			}
		}

		[SerializeField]
		private HeaderObject headerObj;

		[SerializeField]
		private CreateObject createObj;

		[SerializeField]
		private SearchObject searchObj;

		private GuildNotJoinModel model;

		/// <summary>
		/// The open search sub-view, or null when the search root is showing. Initialize and
		/// InitializeMode branch on it.
		/// </summary>
		private GuildSearchBase content;

		/// <summary>
		/// The wrapper created for content. Apply, Join and InitializeMode use it to unwind to the
		/// root.
		/// </summary>
		private BackableContentParts backableParts;

		private void Awake()
		{
			// The editor's wiring of the prefab's events to the handlers below.
			headerObj.Tab.ChangePageHandler.AddListener(OnChangeTab);
			createObj.GuildName.onEndEdit.AddListener(OnEndEditName);
			createObj.Introduction.onEndEdit.AddListener(OnEndEditIntroduction);
			createObj.AutoApproval.onValueChanged.AddListener(OnChangeApproval);
			createObj.MoodType1Button.ClickHandler.AddListener(OnClickMoodType1);
			createObj.MoodType2Button.ClickHandler.AddListener(OnClickMoodType2);
			createObj.CreateButton.ClickHandler.AddListener(OnClickCreate);
			searchObj.IdSearchButton.ClickHandler.AddListener(OnClickIdSearch);
			searchObj.ConditionalSearchButton.ClickHandler.AddListener(OnClickConditionalSearch);
			searchObj.RecommendSearchButton.ClickHandler.AddListener(OnClickRecommendSearch);
		}

		public override void OnPreactive()
		{
			base.OnPreactive();
			// The model must be set before Initialize, which reads it throughout.
			this.model = ((Preload)base.Preload).Model;
			Initialize();
			ScreenManager.AddBackground("bg001|bg_blur", CacheKey);
		}

		public override void OnActive()
		{
			base.OnActive();
			// The tutorial check runs on activation, after Initialize has prepared the views.
			PlayEasyTutorialIfNeed();
		}

		/// <summary>タブ切り替えボタン</summary>
		public void OnChangeTab(int index)
		{
			// Tab events can fire before OnPreactive has set the model; this skips them.
			if (this.model == null)
			{
				return;
			}
			// Setting Mode.Value is what reaches InitializeMode, the handler Initialize attaches
			// to Mode. Tab 0 maps to Create and tab 1 to Search.
			this.model.Mode.Value = Convert2Category(index);
		}

		/// <summary>ギルド名</summary>
		public void OnEndEditName(string rawText)
		{
			// Reads the field's text rather than rawText, then writes the model back into the
			// widgets.
			this.model.CreateInfo.Name = createObj.GuildName.text;
			createObj.UpdateView(this.model.CreateInfo);
		}

		/// <summary>気分タイプ1</summary>
		public void OnClickMoodType1()
		{
			// The other slot's value is passed so the popup can disable it. This keeps both mood
			// types from holding the same value.
			ShowMoodTypeSelectPopup(this.model.CreateInfo.MoodType1, this.model.CreateInfo.MoodType2, delegate(GuildMoodType v)
			{
				this.model.CreateInfo.MoodType1 = v;
			});
		}

		/// <summary>気分タイプ2</summary>
		public void OnClickMoodType2()
		{
			ShowMoodTypeSelectPopup(this.model.CreateInfo.MoodType2, this.model.CreateInfo.MoodType1, delegate(GuildMoodType v)
			{
				this.model.CreateInfo.MoodType2 = v;
			});
		}

		/// <summary>承認状態</summary>
		public void OnChangeApproval(bool approval)
		{
			// The toggle means "approval required", so on (true) stores AutoApproval false.
			this.model.CreateInfo.AutoApproval = !approval;
			createObj.UpdateView(this.model.CreateInfo);
		}

		/// <summary>インフォメーション</summary>
		public void OnEndEditIntroduction(string rawText)
		{
			this.model.CreateInfo.Introduction = createObj.Introduction.text;
			createObj.UpdateView(this.model.CreateInfo);
		}

		/// <summary>新規作成決定ボタン</summary>
		public void OnClickCreate()
		{
			Create();
		}

		/// <summary>ギルドID検索ボタン</summary>
		public void OnClickIdSearch()
		{
			// The final flag tells the sub-view whether the screen is in OnlySearch mode. The
			// sub-view is wrapped so back navigation can unwind it.
			content = new GuildIdSearch(searchObj.SearchContentRoot, searchObj.Root, Apply, Join, ShowGuildInfo, OnClickBack, SearchById, this.model.Mode.Value == GuildNotJoinViewMode.OnlySearch);
			backableParts = BackableContentParts.Create(content);
		}

		/// <summary>条件指定検索ボタン</summary>
		public void OnClickConditionalSearch()
		{
			// The condition search edits the model's SearchInfo and hands it to SearchByCondition.
			content = new GuildConditionSearch(searchObj.SearchContentRoot, searchObj.Root, OnClickBack, this.model.SearchInfo, SearchByCondition);
			backableParts = BackableContentParts.Create(content);
		}

		/// <summary>おすすめ検索ボタン</summary>
		public void OnClickRecommendSearch()
		{
			content = new GuildRecommendedSearch(searchObj.SearchContentRoot, searchObj.Root, Apply, Join, ShowGuildInfo, OnClickBack, SearchByRecommend, this.model.Mode.Value == GuildNotJoinViewMode.OnlySearch);
			backableParts = BackableContentParts.Create(content);
		}

		/// <summary>初期化</summary>
		private void Initialize()
		{
			// Clears earlier handlers so repeated calls, from OnPreactive, CancelApplying or
			// Apply, do not stack InitializeMode. In OnlySearch no handler is added, since the tab
			// strip is hidden then.
			model.Mode.RemoveAllHandler();
			if (model.Mode.Value != GuildNotJoinViewMode.OnlySearch)
			{
				model.Mode.AddHandler(InitializeMode, false);
			}
			// While a search sub-view is open, the views are left alone so it is not rebuilt under
			// the player. Only the handler is reset.
			if (content != null)
			{
				return;
			}
			// OnlySearch passes index 0 because Convert2TabIndex throws for that mode.
			// HeaderObject ignores the index there anyway.
			headerObj.InitView(model.Mode.Value, model.Mode.Value == GuildNotJoinViewMode.OnlySearch ? 0 : Convert2TabIndex(model.Mode.Value));
			createObj.InitView(model.Mode.Value, model.CreateInfo);
			searchObj.InitView(model.Mode.Value, model.ApplyingGuild, CancelApplying, ShowGuildInfo);
		}

		/// <summary>モードの初期化</summary>
		private void InitializeMode(GuildNotJoinViewMode mode)
		{
			// A mode change first unwinds any open search sub-view and clears both references, so
			// the new mode starts at its root.
			if (content != null)
			{
				backableParts.BackToRoot();
				backableParts = null;
				content = null;
			}
			headerObj.InitView(mode, mode == GuildNotJoinViewMode.OnlySearch ? 0 : Convert2TabIndex(mode));
			createObj.InitView(mode, model.CreateInfo);
			searchObj.InitView(mode, model.ApplyingGuild, CancelApplying, ShowGuildInfo);
		}

		/// <summary>気分タイプのポップアップ表示</summary>
		private void ShowMoodTypeSelectPopup(GuildMoodType current, GuildMoodType otherSelected, Action<GuildMoodType> onDecide)
		{
			// A zero value in the other slot disables nothing. Any other value is boxed as an Enum
			// and greyed out in the list.
			Enum disableType = ((int)otherSelected == 0) ? null : (Enum)otherSelected;
			PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.None, new IPopup[] { new EnumSelectInfoContent("UI_TITLE_GROUP_MOOD", typeof(GuildMoodType), current, disableType, (Enum v) => ((GuildMoodType)(object)v).GetNameKey(), delegate(Enum v)
			{
				// The caller's delegate stores the choice in CreateInfo, then the create view is
				// refreshed from the model.
				onDecide.SafeInvoke((GuildMoodType)(object)v);
				createObj.UpdateView(this.model.CreateInfo);
			}) });
		}

		/// <summary>モードをTabに変換</summary>
		private static int Convert2TabIndex(GuildNotJoinViewMode mode)
		{
			switch (mode)
			{
			case GuildNotJoinViewMode.Create:
				return 0;
			case GuildNotJoinViewMode.Search:
				return 1;
			default:
				// OnlySearch and any other value throw, so callers must map OnlySearch themselves.
				throw new UnityException("invalid mode. " + mode);
			}
		}

		/// <summary>Tabをモードに変換</summary>
		private static GuildNotJoinViewMode Convert2Category(int index)
		{
			// The inverse of Convert2TabIndex: 0 gives Create and 1 gives Search. Any other index
			// throws.
			switch (index)
			{
			case 0:
				return GuildNotJoinViewMode.Create;
			case 1:
				return GuildNotJoinViewMode.Search;
			default:
				throw new UnityException("invalid tab index. " + index);
			}
		}

		/// <summary>チュートリアル再生する</summary>
		private void PlayEasyTutorialIfNeed()
		{
			// The tutorial plays only inside GuildScene and only until it is marked clear.
			if (!SceneManager.IsCurrentScene<GuildScene>() || this.model.IsClearEasyTutorial(EasyTutorialType.GuildNotJoin))
			{
				return;
			}
			EasyTutorialParts.Create(this.model.GetEasyTutorial(EasyTutorialType.GuildNotJoin), delegate
			{
				// When the tutorial finishes, the clear is saved behind the loading indicator,
				// which is hidden in the model's completion callback.
				ScreenManager.ShowLoadingIndicator(true);
				this.model.EasyTutorialClear(EasyTutorialType.GuildNotJoin, ScreenManager.HideLoadingIndicator);
			});
		}

		/// <summary>新規作成</summary>
		private void Create()
		{
			PopupBaseParts.CreateSimple(ScreenRoot.Popup, "UI_TITLE_CONFIRM_CREATE_GROUP", "UI_DES_CONFIRM_CREATE_GROUP", PopupContentButton.Negative, "UI_BUTTON_CANCEL", ButtonSoundType.Cancel, null, PopupContentButton.Positive, "UI_BUTTON_OK", ButtonSoundType.Ok, delegate
			{
				ScreenManager.ShowLoadingIndicator(true);
				// Four outcome callbacks. Success shows the message, then reloads the Guild scene.
				// Empty input and NG-word errors leave the form open for editing. An
				// already-joined error reloads the Guild scene after its alert.
				this.model.Create(delegate(string message)
				{
					ScreenManager.HideLoadingIndicator();
					PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, message, delegate
					{
						SceneManager.MoveScene(SceneName.Guild, null, true);
					}, false, true);
				}, delegate
				{
					ScreenManager.HideLoadingIndicator();
					PopupBaseParts.CreateSimple(ScreenRoot.Popup, "UI_DES_INPUT_CONTAINS_EMPTY", PopupContentButton.Positive, "UI_BUTTON_OK", ButtonSoundType.Ok, null, true, true);
				}, delegate(NgWordErrorInfo info)
				{
					ScreenManager.HideLoadingIndicator();
					PopupBaseParts.CreateSimple(ScreenRoot.Popup, info.ErrorMessage, PopupContentButton.Positive, "UI_BUTTON_OK", ButtonSoundType.Ok, null, true, true);
				}, delegate
				{
					ScreenManager.HideLoadingIndicator();
					PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_ALREADY_JOIN_GROUP_ERROR", delegate
					{
						SceneManager.MoveScene(SceneName.Guild, null, true);
					}, true, true);
				});
			}, true, true);
		}

		/// <summary>戻る</summary>
		private void OnClickBack()
		{
			// Only drops the references; the sub-view handles its own back navigation. The next
			// Initialize or InitializeMode then treats the screen as being at its root.
			backableParts = null;
			content = null;
		}

		/// <summary>ギルドIDで検索</summary>
		private void SearchById(long guildId, Action<GuildInfo> onSuccess)
		{
			ScreenManager.ShowLoadingIndicator(true);
			model.SearchGuild(guildId, delegate(GuildInfo info)
			{
				ScreenManager.HideLoadingIndicator();
				// A missing guild shows an alert, but onSuccess is still called, with null.
				if (info == null)
				{
					PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_GROUP_NOT_FOUND_WITH_ID", (System.Action)null, true, true);
				}
				onSuccess.SafeInvoke(info);
			});
		}

		/// <summary>条件で検索</summary>
		private void SearchByCondition(GuildSeachInfo info)
		{
			ScreenManager.ShowLoadingIndicator(true);
			model.SearchGuilds(info, delegate(GuildInfo[] guilds)
			{
				ScreenManager.HideLoadingIndicator();
				// A null or empty result shows an alert and opens no list.
				if (guilds == null || guilds.Length == 0)
				{
					PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_GROUP_NOT_FOUND_WITH_RECOMMEND", (System.Action)null, true, true);
				}
				else
				{
					// The result list is placed under SearchContentRoot with the current
					// backable's object as its second argument. Its own BackableContentParts is
					// not stored in backableParts.
					var content = new GuildSearchResultList(searchObj.SearchContentRoot, backableParts.gameObject, guilds, delegate(GuildInfo guild)
					{
						Apply(guild);
					}, delegate(GuildInfo guild)
					{
						Join(guild);
					}, delegate(GuildInfo guild)
					{
						ShowGuildInfo(guild);
					}, null, model.Mode.Value == GuildNotJoinViewMode.OnlySearch);
					BackableContentParts.Create(content);
				}
			});
		}

		/// <summary>おすすめで検索</summary>
		private void SearchByRecommend(Action<GuildInfo> onSuccess)
		{
			ScreenManager.ShowLoadingIndicator(true);
			// The model picks the guild; as with SearchById, a null result shows an alert and is
			// still passed to onSuccess.
			model.SearchGuild(delegate(GuildInfo info)
			{
				ScreenManager.HideLoadingIndicator();
				if (info == null)
				{
					PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_GROUP_NOT_FOUND_WITH_RECOMMEND", (System.Action)null, true, true);
				}
				onSuccess.SafeInvoke(info);
			});
		}

		/// <summary>申請状態クリア</summary>
		private void CancelApplying()
		{
			// The confirm text is formatted with the guild currently being applied to.
			PopupBaseParts.CreateSimple(ScreenRoot.Popup, "UI_TITLE_CONFIRM_CANCEL_APPLYING", model.LocalizeWithGroup("UI_DES_CONFIRM_CANCEL_APPLYING_FORMAT", model.ApplyingGuild), PopupContentButton.Negative, "UI_BUTTON_CANCEL", ButtonSoundType.Cancel, null, PopupContentButton.Positive, "UI_BUTTON_OK", ButtonSoundType.Ok, delegate
			{
				ScreenManager.ShowLoadingIndicator(true);
				model.CancelApply(delegate(string message)
				{
					// Refreshes the applying panel from the model before the alert. Closing the
					// alert calls Initialize.
					searchObj.UpdateView(this.model.ApplyingGuild);
					ScreenManager.HideLoadingIndicator();
					PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, message, Initialize, false, true);
				}, delegate(GuildInfo info)
				{
					ScreenManager.HideLoadingIndicator();
					PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_ALREADY_PROCESSED_ERROR", delegate
					{
						// The second outcome shows an "already processed" alert. After it closes,
						// a null guild only refreshes the panel; a non-null one reloads the Guild
						// scene.
						if (info == null)
						{
							searchObj.UpdateView(this.model.ApplyingGuild);
						}
						else
						{
							SceneManager.MoveScene(SceneName.Guild, null, true);
						}
					}, true, true);
				});
			}, false, true);
		}

		/// <summary>申請の確認ポップアップ表示</summary>
		private void Apply(GuildInfo info)
		{
			// The same guard as Join: when the model forbids a new request, only an alert is
			// shown.
			if (!model.IsAble2JoinRequest)
			{
				PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_ALREADY_APPLYING_ERROR", (System.Action)null, true, true);
				return;
			}
			PopupBaseParts.CreateSimple(ScreenRoot.Popup, "UI_TITLE_CONFIRM_APPLY_GROUP", model.LocalizeWithGroup("UI_DES_CONFIRM_APPLY_GROUP_FORMAT", info), PopupContentButton.Negative, "UI_BUTTON_CANCEL", ButtonSoundType.Cancel, null, PopupContentButton.Positive, "UI_BUTTON_OK", ButtonSoundType.Ok, delegate
			{
				ScreenManager.ShowLoadingIndicator(true);
				model.Apply(info, delegate(string message)
				{
					ScreenManager.HideLoadingIndicator();
					PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, message, delegate
					{
						// After a successful application, the search stack is unwound and cleared.
						// Initialize then sees content null and rebuilds every view, including the
						// applying panel.
						backableParts.BackToRoot();
						backableParts = null;
						content = null;
						Initialize();
					}, false, true);
				}, delegate
				{
					ScreenManager.HideLoadingIndicator();
					PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_NOT_MEMBER_ERROR", delegate
					{
						SceneManager.MoveScene(SceneName.Guild, null, true);
					}, true, true);
				}, delegate(string message, GuildInfo applyingFailGuild)
				{
					ScreenManager.HideLoadingIndicator();
					PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, message, delegate
					{
						// One failure outcome refreshes the open sub-view with the guild data
						// returned by the failure.
						content.UpdateInfo(applyingFailGuild);
					}, false, true);
				}, delegate(string message, GuildInfo applyingFailGuild)
				{
					ScreenManager.HideLoadingIndicator();
					// The last outcome shows the message and nothing else.
					PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, message, (System.Action)null, false, true);
				});
			}, false, true);
		}

		/// <summary>参加の確認ポップアップ表示</summary>
		private void Join(GuildInfo info)
		{
			if (!model.IsAble2JoinRequest)
			{
				PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_ALREADY_APPLYING_ERROR", (System.Action)null, true, true);
				return;
			}
			PopupBaseParts.CreateSimple(ScreenRoot.Popup, "UI_TITLE_CONFIRM_JOIN_GROUP", model.LocalizeWithGroup("UI_DES_CONFIRM_JOIN_GROUP_FORMAT", info), PopupContentButton.Negative, "UI_BUTTON_CANCEL", ButtonSoundType.Cancel, null, PopupContentButton.Positive, "UI_BUTTON_OK", ButtonSoundType.Ok, delegate
			{
				ScreenManager.ShowLoadingIndicator(true);
				// Success shows a message formatted with the joined guild. Closing it unwinds the
				// search stack and reloads the Guild scene.
				model.Join(info, delegate(GuildInfo joiningGuild)
				{
					ScreenManager.HideLoadingIndicator();
					PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, model.LocalizeWithGroup("UI_DES_COMPLETE_JOIN_GROUP_FORMAT", joiningGuild), delegate
					{
						backableParts.BackToRoot();
						backableParts = null;
						content = null;
						SceneManager.MoveScene(SceneName.Guild, null, true);
					}, false, true);
				}, delegate
				{
					ScreenManager.HideLoadingIndicator();
					PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_NOT_MEMBER_ERROR", delegate
					{
						SceneManager.MoveScene(SceneName.Guild, null, true);
					}, true, true);
				}, delegate(string message, GuildInfo joiningGuild)
				{
					ScreenManager.HideLoadingIndicator();
					PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, message, delegate
					{
						// As in Apply, this failure updates the open sub-view with the guild data
						// returned.
						content.UpdateInfo(joiningGuild);
					}, false, true);
				}, delegate(string message, GuildInfo joiningGuild)
				{
					ScreenManager.HideLoadingIndicator();
					PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, message, (System.Action)null, false, true);
				});
			}, false, true);
		}

		/// <summary>ギルド情報表示</summary>
		private void ShowGuildInfo(GuildInfo info)
		{
			// Pushes the guild top screen in Info mode for the given guild, loaded from its prefab
			// path under the Guild cache key.
			ScreenManager.AddScreen(ScreenRoot.Content, new GuildTopScreen.ar(new GuildModel(GuildViewMode.Info, info)), "Screen/Guild/GuildTopScreen", ResourceCacheKey.Guild, null);
		}
	}
}
