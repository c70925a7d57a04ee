/*
 * Drives the guild top screen. It preloads assets and shows one of three panels (info, chat,
 * settings), chosen by the model's Mode value; the info panel is further split by SubMode.
 * OnPreactive takes the GuildModel from the preload object and registers InitializeMode and
 * InitializeSubMode as the handlers on Mode and SubMode. It then builds the header, back button
 * and panels, and later tab changes write to Mode or SubMode, which reach those handlers. Each
 * panel wrapper shows its root only for its own mode and binds its parts to the screen's private
 * action methods. Most of those methods call the model behind a loading indicator and answer each
 * result with a popup, a rebuild through Initialize, or a move to the guild scene. OnDisactive
 * drops the chat receiver for members and clears both handler lists.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using Product.DM;
using Product.View.Model;
using Product.View.Parts;
using Product.View.Scene;
using Product.UI.Component;

namespace Product.View.Screen {
	public class GuildTopScreen : BaseScreen
	{
		#region parts

		[SerializeField]
		private HeaderObject headerObj;
		[SerializeField]
		private BackButtonObject backButtonObj;
		[SerializeField]
		private InfoObject infoObj;
		[SerializeField]
		private ChatObject chatObj;
		[SerializeField]
		private SettingsObject settingsObj;
		[SerializeField]
		private NewBadgeObject newBadgeObj;
		[SerializeField]
		private BasicButton infoButton;

		[System.Serializable]
		private class HeaderObject
		{
			public BasicText GuildName;
			public GameObject TabRoot;
			public BasicTab Tab;

			/// <summary>
			/// Non-members get no tab bar, so they cannot switch modes from the header.
			/// activeTabIndex comes from Convert2TabIndex: 0 info, 1 chat, 2 settings.
			/// </summary>
			public void InitView(GuildInfo guild, int activeTabIndex)
			{
				this.GuildName.text = guild.Setting.Name;
				this.TabRoot.SetActive(guild.IsMember);
				this.Tab.SetActive(activeTabIndex, true);
			}
		}

		[System.Serializable]
		private class InfoObject
		{
			public GameObject Root;
			public SubTab Tab;
			public GuildInfoTopParts InfoTopParts;
			public GuildInfoMemberParts InfoMemberParts;

			/// <summary>
			/// Handlers are bound, and the sub-tab and content are set, only when the root is shown
			/// for Info mode; in other modes this just hides the panel. UpdateView relies on that
			/// and returns early while the root is hidden.
			/// </summary>
			public void InitView(GuildViewMode mode, int activeTabIndex, GuildInfoSubMode subMode, GuildInfo info, System.Action<GuildSettingInfo> editBbsAction, System.Action<GuildInfo> greetAllAction, System.Action<GuildUserInfo> detailAction, System.Action<GuildUserInfo> greetAction, System.Action<GuildUserInfo> kickAction)
			{
				this.Root.SetActive(mode == GuildViewMode.Info);
				if (this.Root.activeSelf) {
					this.InfoTopParts.InitHandler(detailAction, editBbsAction);
					this.InfoMemberParts.InitHandler(greetAllAction, detailAction, greetAction, kickAction);
					this.Tab.SetActive(activeTabIndex, true);
					this.UpdateView(subMode, info);
				}
			}

			public void UpdateView(GuildInfoSubMode mode, GuildInfo info)
			{
				if (!this.Root.activeSelf)
				{
					return;
				}

				// Only the part for the given sub mode is refreshed, and only when its GameObject
				// is already active. Nothing here activates either part, so a hidden part keeps
				// its old content until a later refresh finds it active.
				switch(mode)
				{
					case GuildInfoSubMode.Top:
						if (this.InfoTopParts.gameObject.activeSelf)
						{
							this.InfoTopParts.ResetView(info);
						}
					break;

					case GuildInfoSubMode.Member:
						if (this.InfoMemberParts.gameObject.activeSelf)
						{
							this.InfoMemberParts.ResetView(info);
						}
					break;
				}
			}
		}

		[System.Serializable]
		private class ChatObject
		{
			public GameObject Root;
			public GuildChatParts ChatParts;

			/// <summary>
			/// In Chat mode the chat parts get their handlers and OnReceiveChats is registered on
			/// the model. In any other mode the same method group is passed to RemoveChatReceiver,
			/// so incoming chats are routed to the chat parts only while the chat panel is shown.
			/// </summary>
			public void InitView(GuildViewMode mode, GuildModel model, System.Action<GuildUserInfo> detailAction, System.Func<List<StampInfo>> getStampFunc, System.Action<string, StampInfo, System.Action> sendAction)
			{
				this.Root.SetActive(mode == GuildViewMode.Chat);
				if (this.Root.activeSelf) {
					this.ChatParts.InitHandler(detailAction, getStampFunc, sendAction);
					model.SetChatReceiver(this.ChatParts.OnReceiveChats);
				}
				else {
					model.RemoveChatReceiver(this.ChatParts.OnReceiveChats);
				}
			}
		}

		[System.Serializable]
		private class SettingsObject
		{
			public GameObject Root;
			public GuildSettingsParts SettingsParts;

			/// <summary>
			/// Binds the seven settings actions and fills the view from info only in Settings mode;
			/// otherwise the panel is just hidden.
			/// </summary>
			public void InitView(GuildViewMode mode, GuildInfo info, System.Action<GuildInfo> applicantSubLeaderAction, System.Action<GuildInfo> transferLeaderAction, System.Action<GuildInfo> dissolveGuildAction, System.Action<GuildInfo> checkApplyingAction, System.Action<GuildInfo> checkGuildIdAction, System.Action<GuildInfo> leaveGuildAction, System.Action<GuildSettingInfo> saveAction)
			{
				this.Root.SetActive(mode == GuildViewMode.Settings);
				if (this.Root.activeSelf) {
					this.SettingsParts.InitHandler(applicantSubLeaderAction, transferLeaderAction, dissolveGuildAction, checkApplyingAction, checkGuildIdAction, leaveGuildAction, saveAction);
					this.SettingsParts.ResetView(info);
				}
			}
		}

		[System.Serializable]
		private class BackButtonObject
		{
			public GameObject Root;
			public RectTransform ContentRect;
			public BasicButton Button;

			/// <summary>
			/// The back button appears only for non-members. Both offset pairs keep the same total
			/// vertical inset, 190 + 133 = 323 and 120 + 203 = 323. When the button is hidden, both
			/// content edges move 70 units down (190 to 120 at the bottom, 133 to 203 from the
			/// top).
			/// </summary>
			public void InitView(GuildInfo info)
			{
				this.Root.SetActive(!info.IsMember);
				if (this.Root.activeSelf) {
					this.ContentRect.offsetMin = new Vector2(0.0f, 190.0f);
					this.ContentRect.offsetMax = new Vector2(0.0f, -133.0f);
				}
				else {
					this.ContentRect.offsetMin = new Vector2(0.0f, 120.0f);
					this.ContentRect.offsetMax = new Vector2(0.0f, -203.0f);
				}
			}
		}

		[System.Serializable]
		private class NewBadgeObject
		{
			public UnityEngine.UI.Image[] Member;
			public UnityEngine.UI.Image[] Chat;
			public UnityEngine.UI.Image[] Applicant;

			/// <summary>
			/// Running blink tweens per badge kind, keyed 0 for member, 1 for chat and 2 for
			/// applicant. A key holding a non-empty list means that badge is already blinking.
			/// </summary>
			private Dictionary<int, List<AbstractGoTween>> tweens = new Dictionary<int, List<AbstractGoTween>>(3);

			/// <summary>
			/// Each badge kind is started or stopped on its own. Calling this again with the same
			/// flags leaves running blinks untouched, because PlayBlink returns early for a key
			/// that already has tweens.
			/// </summary>
			public void Initialize(bool hasNewMember, bool hasNewChat, bool hasNewApplicant)
			{
				if (hasNewMember) {
					PlayBlink(this.Member, 0, this.tweens);
				}
				else {
					StopBlink(this.Member, 0, this.tweens);
				}

				this.InitializeChatBadge(hasNewChat);
				this.InitializeApplicantBadge(hasNewApplicant);
			}

			public void InitializeChatBadge(bool hasNewChat)
			{
				if (hasNewChat) {
					PlayBlink(this.Chat, 1, this.tweens);
				}
				else {
					StopBlink(this.Chat, 1, this.tweens);
				}
			}

			public void InitializeApplicantBadge(bool hasNewApplicant)
			{
				if (hasNewApplicant) {
					PlayBlink(this.Applicant, 2, this.tweens);
				}
				else {
					StopBlink(this.Applicant, 2, this.tweens);
				}
			}

			/// <summary>
			/// Finishes and destroys every recorded tween, empties the map and hides all icons of
			/// the three kinds, so a following Initialize starts each blink afresh.
			/// </summary>
			public void Reset()
			{
				this.tweens.ForEach(kv => {
					if (kv.Value != null && kv.Value.Count > 0) {
						kv.Value.ForEach(RemoveTween);
					}
				});
				this.tweens.Clear();

				this.Member.ForEach(m => m.gameObject.SetActive(false));
				this.Chat.ForEach(m => m.gameObject.SetActive(false));
				this.Applicant.ForEach(m => m.gameObject.SetActive(false));
			}

			/// <summary>
			/// Guards against stacking: nothing happens if the key already holds tweens. Otherwise
			/// each icon is shown and gets its own BadgeBlink tween, which is played, recorded
			/// under the key and added to Go. With two chat icons, key 1 ends up holding two
			/// tweens. An empty icons array leaves an empty list, so the next call tries again.
			/// </summary>
			private static void PlayBlink(UnityEngine.UI.Image[] icons, int key, Dictionary<int, List<AbstractGoTween>> tweens)
			{
				if (tweens.ContainsKey(key) && tweens[key].Count > 0) {
					return;
				}

				PrepareTweenValue(key, tweens);
				icons.ForEach(m => {
					m.gameObject.SetActive(true);
					var tween = m.BadgeBlink();
					tween.play();
					tweens[key].Add(tween);
					Go.addTween(tween);
				});
			}

			/// <summary>
			/// Tweens are removed before the icons are hidden. Stopping a key that was never
			/// started only hides the icons.
			/// </summary>
			private static void StopBlink(UnityEngine.UI.Image[] icons, int key, Dictionary<int, List<AbstractGoTween>> tweens)
			{
				RemoveTweenValue(key, tweens);
				icons.ForEach(m => m.gameObject.SetActive(false));
			}

			/// <summary>
			/// Makes sure tweens[key] is a list: a missing key gets a new list, a null value is
			/// replaced, and an existing list is kept with its contents.
			/// </summary>
			private static void PrepareTweenValue(int key, Dictionary<int, List<AbstractGoTween>> tweens)
			{
				if (!tweens.ContainsKey(key)) {
					tweens.Add(key, new List<AbstractGoTween>());
					return;
				}
				if (tweens[key] == null) {
					tweens[key] = new List<AbstractGoTween>();
				}
			}

			/// <summary>
			/// The key is removed even when its value is null, so the next PlayBlink for it starts
			/// from a fresh list.
			/// </summary>
			private static void RemoveTweenValue(int key, Dictionary<int, List<AbstractGoTween>> tweens)
			{
				if (tweens.ContainsKey(key)) {
					if (tweens[key] != null) {
						tweens[key].ForEach(RemoveTween);
					}
					tweens.Remove(key);
				}
			}

			private static void RemoveTween(AbstractGoTween tween)
			{
				tween.CompleteImmediate();
				tween.SafeDestroy();
			}
		}

		#endregion


		#region members

		/// <summary>
		/// Loaded by the preload object, then registered with ScreenManager.AddBackground under
		/// this screen's cache key in OnPreactive.
		/// </summary>
		private const string BackgroundTexName = "bg001|bg_blur";

		/// <summary>
		/// Set in OnPreactive from the preload object and null before that; OnChangeTab and
		/// OnChangeInfoSubTab check for that null.
		/// </summary>
		private GuildModel model;

		/// <summary>
		/// Preload object for this screen. Load starts asynchronous loads, each completion callback
		/// increments count, and Done turns true once count equals total. It also carries the
		/// GuildModel that OnPreactive reads.
		/// </summary>
		public class ar : IPreload {
			int total;
			int count;

			public ar(GuildModel model) { this.Model = model; }

			/// <summary>
			/// Before Load runs, total and count are both 0, so Done already reads true.
			/// </summary>
			public bool Done { get { return total == count; }}

			public GuildModel Model { get; private set; }

			public void Load()
			{
				// total starts at the four fixed loads and grows by each path array's length
				// before that array is requested. For example, 6 resource paths and 3 tutorial
				// paths give 4 + 6 + 3 = 13, and Done turns true after the thirteenth callback.
				total = 4;
				count = 0;

				ResourceManager.LoadAsync("common_sound", ResourceCacheKey.Common, path => ++count);
				ResourceManager.LoadAsync("ui_common", ResourceCacheKey.Common, path => ++count);
				ResourceManager.LoadAsync("ui_menu", ResourceCacheKey.Common, path => ++count);
				// The background and the model's resource paths go under the current screen's
				// cache key when there is a current screen, otherwise under the guild key. The
				// tutorial assets below always use the guild key.
				ResourceManager.LoadAsync<Texture2D>(BackgroundTexName, (ScreenManager.CurrentScreen?.CacheKey ?? ResourceCacheKey.Guild), path => ++count);

				var paths = this.Model.GetResourcePaths();
				total += paths.Length;
				ResourceManager.LoadAsync(paths, (ScreenManager.CurrentScreen?.CacheKey ?? ResourceCacheKey.Guild), path => ++count);

				// Tutorial assets are loaded only while the guild join tutorial is not cleared,
				// the same check PlayEasyTutorialIfNeed makes before playing it.
				if (!this.Model.IsClearEasyTutorial(EasyTutorialType.GuildJoin)) {
					paths = this.Model.GetEasyTutorialAssetPaths(EasyTutorialType.GuildJoin);
					total += paths.Length;
					ResourceManager.LoadAsync(paths, ResourceCacheKey.Guild, path => ++count);
				}
			}
		}

		#endregion


		#region unity event handlers

		private void Awake()
		{
			// The editor's wiring of the tabs and the back and info buttons to the handlers below.
			headerObj.Tab.ChangePageHandler.AddListener(OnChangeTab);
			infoObj.Tab.ChangePageHandler.AddListener(OnChangeInfoSubTab);
			backButtonObj.Button.ClickHandler.AddListener(OnClickBack);
			infoButton.ClickHandler.AddListener(OnClickInfo);
		}

		/// <summary>
		/// Preload must be an ar instance: the as-cast otherwise yields null and reading Model
		/// throws. The chat receiver is started only for members, and OnDisactive stops it under
		/// the same IsMember check.
		/// </summary>
		public override void OnPreactive()
		{
			base.OnPreactive();

			this.model = (Preload as ar).Model;
			if (this.model.GuildInfo.IsMember) {
				this.model.InitializeReceiver();
			}

			// Initialize reads this.model, so it must run after the assignment above.
			this.Initialize();

			ScreenManager.AddBackground(BackgroundTexName, CacheKey);
		}

		public override void OnActive()
		{
			base.OnActive();

			this.PlayEasyTutorialIfNeed();
		}

		public override void OnDisactive()
		{
			base.OnDisactive();

			if (this.model.GuildInfo.IsMember) {
				this.model.FinalizeReceiver();
			}
			// Clearing both handler lists stops later Mode or SubMode changes from calling back
			// into this screen once it is inactive.
			this.model.Mode.RemoveAllHandler();
			this.model.SubMode.RemoveAllHandler();
		}

		#endregion


		#region event handlers

		public void OnClickBack()
		{
			ScreenManager.BackScreen();
		}

		/// <summary>
		/// Tab events that arrive before OnPreactive sets the model are ignored. Leaving chat marks
		/// new chats read first and refreshes the footer when that finishes. The new mode is then
		/// assigned, which reaches InitializeMode through the handler registered in Initialize; an
		/// index outside 0 to 2 throws in Convert2Category.
		/// </summary>
		public void OnChangeTab(int index)
		{
			if (this.model == null) {
				return;
			}

			if (this.model.Mode.Value == GuildViewMode.Chat) {
				this.model.ReadNewChat(ScreenManager.UpdateFooter);
			}
			this.model.Mode.Value = Convert2Category(index);
		}

		/// <summary>
		/// Assigning SubMode reaches InitializeSubMode; index 0 is Top, 1 is Member, and anything
		/// else throws in Convert2SubCategory.
		/// </summary>
		public void OnChangeInfoSubTab(int index)
		{
			if (this.model == null) {
				return;
			}

			this.model.SubMode.Value = Convert2SubCategory(index);
		}

		public void OnClickInfo()
		{
			var parts = new NotificationContent(this.model.GetInformation());
			PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.ShowCloseButton | CommonPopupAttr.HideFrame, parts);
		}

		#endregion

		
		#region private functions

		/// <summary>
		/// Rebuilds the screen from the model. It is also the follow-up after successful edits and
		/// many error alerts. Handlers are removed before being added, so repeated rebuilds do not
		/// register InitializeMode or InitializeSubMode twice. The current mode is then applied by
		/// a direct call, since registering a handler here does not itself run InitializeMode.
		/// </summary>
		void Initialize()
		{
			this.model.Mode.RemoveAllHandler();
			this.model.Mode.AddHandler(this.InitializeMode, false);

			this.model.SubMode.RemoveAllHandler();
			this.model.SubMode.AddHandler(this.InitializeSubMode, false);

			this.headerObj.InitView(this.model.GuildInfo, Convert2TabIndex(this.model.Mode.Value));
			this.backButtonObj.InitView(this.model.GuildInfo);

			this.InitializeMode(this.model.Mode.Value);
		}

		/// <summary>
		/// Outside Info, SubMode is reset to Top so the info panel reopens on its first sub-tab.
		/// That assignment can run InitializeSubMode before the panels below are rebuilt.
		/// </summary>
		void InitializeMode(GuildViewMode mode)
		{
			if (mode != GuildViewMode.Info) {
				this.model.SubMode.Value = GuildInfoSubMode.Top;
			}

			// Panel setup is wrapped so it can run at once or after ReadNewChat completes. Each
			// InitView shows its root only when mode matches its own value, so at most one of the
			// three panels is left visible. Badges and footer are refreshed last, from the model's
			// current flags.
			var initializeUI = new System.Action(() => {
				this.infoObj.InitView(mode,
				                      Convert2SubTabIndex(this.model.SubMode.Value),
				                      this.model.SubMode.Value,
				                      this.model.GuildInfo,
				                      this.EditBbs,
				                      this.GreetAll,
				                      this.Detail,
				                      this.Greet,
				                      this.Kick);
				this.settingsObj.InitView(mode,
				                          this.model.GuildInfo,
				                          this.SetSubLeader,
				                          this.TransferLeader,
				                          this.Dissolve,
				                          this.CheckApplying,
				                          this.CheckGuildId,
				                          this.Leave,
				                          this.SaveSetting);
				this.chatObj.InitView(mode,
				                      this.model,
				                      this.Detail,
				                      this.model.GetStamps,
				                      this.Send);
				this.newBadgeObj.Initialize(this.model.HasNewMember,
				                            this.model.HasNewChat,
				                            this.model.HasNewApplicant);
				ScreenManager.UpdateFooter();
			});

			// Entering chat with unread chats marks them read before the panels are built, so
			// HasNewChat is read for the badge only after that request returns.
			if (mode == GuildViewMode.Chat &&
			    this.model.HasNewChat) {
				this.model.ReadNewChat(initializeUI);
			}
			else {
				initializeUI();
			}
		}

		/// <summary>
		/// Opening Member while new members exist first calls ReadNewMember behind the loading
		/// indicator, then refreshes the sub view and all three badges. Every other case refreshes
		/// immediately.
		/// </summary>
		void InitializeSubMode(GuildInfoSubMode mode)
		{
			var updateSubMode = new System.Action(() => {
				this.infoObj.UpdateView(mode, this.model.GuildInfo);
				this.newBadgeObj.Initialize(this.model.HasNewMember,
				                            this.model.HasNewChat,
				                            this.model.HasNewApplicant);
			});

			if (mode == GuildInfoSubMode.Member &&
			    this.model.HasNewMember) {
				ScreenManager.ShowLoadingIndicator();
				this.model.ReadNewMember(() => {
					ScreenManager.HideLoadingIndicator();
					updateSubMode();
				});
				return;
			}

			updateSubMode();
		}

		void UpdateNewBadge(List<ChatInfo> cahts)
		{
			this.newBadgeObj.InitializeChatBadge(this.model.HasNewChat);
		}

		/// <summary>
		/// Converters between modes and tab indices. Each pair must stay the inverse of the other,
		/// and any value outside the mapping throws a UnityException.
		/// </summary>
		static int Convert2TabIndex(GuildViewMode mode)
		{
			switch(mode)
			{
				case GuildViewMode.Info: return 0;
				case GuildViewMode.Chat: return 1;
				case GuildViewMode.Settings: return 2;
			}
			throw new UnityException("invalid mode. " + mode);
		}

		static GuildViewMode Convert2Category(int index)
		{
			switch(index)
			{
				case 0: return GuildViewMode.Info;
				case 1: return GuildViewMode.Chat;
				case 2: return GuildViewMode.Settings;
			}
			throw new UnityException("invalid tab index. " + index);
		}

		static int Convert2SubTabIndex(GuildInfoSubMode mode)
		{
			switch(mode)
			{
				case GuildInfoSubMode.Top: return 0;
				case GuildInfoSubMode.Member: return 1;
			}
			throw new UnityException("invalid mode. " + mode);
		}

		static GuildInfoSubMode Convert2SubCategory(int index)
		{
			switch(index)
			{
				case 0: return GuildInfoSubMode.Top;
				case 1: return GuildInfoSubMode.Member;
			}
			throw new UnityException("invalid tab index. " + index);
		}

		/// <summary>
		/// The tutorial plays only inside GuildScene, for members, and until it is cleared. The
		/// callback given to EasyTutorialParts.Create clears it through the model, with the loading
		/// indicator shown until that call reports back.
		/// </summary>
		void PlayEasyTutorialIfNeed()
		{
			if (!SceneManager.IsCurrentScene<GuildScene>() ||
			    !this.model.GuildInfo.IsMember ||
			    this.model.IsClearEasyTutorial(EasyTutorialType.GuildJoin)) {
				return;
			}

			EasyTutorialParts.Create(this.model.GetEasyTutorial(EasyTutorialType.GuildJoin), () => {
				ScreenManager.ShowLoadingIndicator();
				this.model.EasyTutorialClear(EasyTutorialType.GuildJoin, ScreenManager.HideLoadingIndicator);
			});
		}

		/// <summary>
		/// Opens an editor prefilled with the current board text; the request is made only from its
		/// submit callback. UpdateBbs reports one of four outcomes, and each callback hides the
		/// indicator first. Success shows an alert, then rebuilds. A not-member error moves to the
		/// guild scene, and the ngWardInfo callback shows its ErrorMessage. A permission error
		/// rebuilds while still a member and moves to the guild scene otherwise.
		/// </summary>
		void EditBbs(GuildSettingInfo info)
		{
			var parts = new EditMessageContent("UI_TITLE_EDIT_BBS", info.Bbs, "UI_TITLE_EDIT_BBS_PLACEHOLDER", "UI_DES_EDIT_BBS", 1000, 100, bbs => {
				ScreenManager.ShowLoadingIndicator();
				this.model.UpdateBbs(bbs,
				                     () => {
					ScreenManager.HideLoadingIndicator();
					PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_TITLE_EDIT_SETTING_COMPLETE", Initialize);
				},
				                     () => {
					ScreenManager.HideLoadingIndicator();
					PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_NOT_MEMBER_ERROR", () => SceneManager.MoveScene(SceneName.Guild));
				},
				                     ngWardInfo => {
					ScreenManager.HideLoadingIndicator();
					PopupBaseParts.CreateSimple(ScreenRoot.Popup, ngWardInfo.ErrorMessage, PopupContentButton.Positive, "UI_BUTTON_OK", ButtonSoundType.Ok);
				},
				                     () => {
					ScreenManager.HideLoadingIndicator();
					PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_PERMISSION_ERROR", () => {
						if (this.model.GuildInfo.IsMember) {
							Initialize();
						}
						else {
							SceneManager.MoveScene(SceneName.Guild);
						}
					});
				});
			});

			PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.None, parts);
		}

		/// <summary>
		/// A null user is ignored. GetGreet's two greet lists go into the preload of the user info
		/// screen. The second failure shows an alert but stays on this screen, unlike the
		/// not-member failure, which moves to the guild scene.
		/// </summary>
		void Detail(GuildUserInfo info)
		{
			if (info == null) {
				return;
			}

			ScreenManager.ShowLoadingIndicator();
			this.model.GetGreet(info, (guildGreets, otherGreets) => {
				ScreenManager.HideLoadingIndicator();
				ScreenManager.AddScreen(ScreenRoot.Content, new GuildUserInfoScreen.ScreenPreload(info, guildGreets, otherGreets), "Screen/Guild/GuildUserInfoScreen", ResourceCacheKey.Guild, null);
			},
			                    () => {
				ScreenManager.HideLoadingIndicator();
				PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_NOT_MEMBER_ERROR", () => SceneManager.MoveScene(SceneName.Guild));
			},
			                    () => {
				ScreenManager.HideLoadingIndicator();
				PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_USER_NOT_BELONG_GROUP_ERROR");
			});
		}

		/// <summary>
		/// Same flow as Greet, but the GuildInfo overload of model.Greet addresses the whole guild
		/// instead of one member.
		/// </summary>
		void GreetAll(GuildInfo guildInfo)
		{
			var parts = new EditMessageContent("UI_TITLE_GREET", string.Empty, "UI_TITLE_GREET_PLACEHOLDER", "UI_DES_GREET", 150, 25, greet => {
				ScreenManager.ShowLoadingIndicator();
				this.model.Greet(guildInfo,
				                 greet,
				                 () => {
					ScreenManager.HideLoadingIndicator();
					PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_TITLE_GREET_COMPLETE");
				},
				                 () => {
					ScreenManager.HideLoadingIndicator();
					PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_NOT_MEMBER_ERROR", () => SceneManager.MoveScene(SceneName.Guild));
				},
				                 info => {
					ScreenManager.HideLoadingIndicator();
					PopupBaseParts.CreateSimple(ScreenRoot.Popup, info.ErrorMessage, PopupContentButton.Positive, "UI_BUTTON_OK", ButtonSoundType.Ok);
				},
				                 () => {
					ScreenManager.HideLoadingIndicator();
					PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_USER_NOT_BELONG_GROUP_ERROR");
				});
			});

			PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.None, parts);
		}

		/// <summary>
		/// Opens an empty message editor. On submit, the result is a completion alert, a move to
		/// the guild scene for a not-member error, the ngWardInfo callback's ErrorMessage, or a
		/// not-in-group alert. None of these outcomes rebuild the screen.
		/// </summary>
		void Greet(GuildUserInfo userInfo)
		{
			var parts = new EditMessageContent("UI_TITLE_GREET", string.Empty, "UI_TITLE_GREET_PLACEHOLDER", "UI_DES_GREET", 150, 25, greet => {
				ScreenManager.ShowLoadingIndicator();
				this.model.Greet(userInfo,
				                 greet,
				                 () => {
					ScreenManager.HideLoadingIndicator();
					PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_TITLE_GREET_COMPLETE");
				},
				                 () => {
					ScreenManager.HideLoadingIndicator();
					PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_NOT_MEMBER_ERROR", () => SceneManager.MoveScene(SceneName.Guild));
				},
				                 info => {
					ScreenManager.HideLoadingIndicator();
					PopupBaseParts.CreateSimple(ScreenRoot.Popup, info.ErrorMessage, PopupContentButton.Positive, "UI_BUTTON_OK", ButtonSoundType.Ok);
				},
				                 () => {
					ScreenManager.HideLoadingIndicator();
					PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_USER_NOT_BELONG_GROUP_ERROR");
				});
			});

			PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.None, parts);
		}

		/// <summary>
		/// The request runs only from the confirmation callback. Success shows the returned message
		/// and then rebuilds the screen. Missing-member and permission errors also rebuild, while a
		/// not-member error moves to the guild scene.
		/// </summary>
		void Kick(GuildUserInfo userInfo)
		{
			var parts = new ConfirmUserContent("UI_TITLE_KICK_CONFIRM", userInfo.TotalName, "UI_DES_KICK_CONFIRM", "UI_DES_KICK_ATTENTION", () => {
				ScreenManager.ShowLoadingIndicator();
				this.model.Kick(userInfo,
				                message => {
					ScreenManager.HideLoadingIndicator();
					PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, message, Initialize, false);
				},
				                () => {
					ScreenManager.HideLoadingIndicator();
					PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_NOT_MEMBER_ERROR", () => SceneManager.MoveScene(SceneName.Guild));
				},
				                () => {
					ScreenManager.HideLoadingIndicator();
					PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_NOT_EXIST_MEMBER_ERROR", Initialize);
				},
				                () => {
					ScreenManager.HideLoadingIndicator();
					PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_PERMISSION_ERROR", Initialize);
				});
			});

			PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.None, parts);
		}

		/// <summary>
		/// Exactly one of message and stamp must be set. An empty message with a stamp sends the
		/// stamp, and a non-empty message without a stamp sends the text. When both or neither are
		/// set, no request is made, no indicator is shown and onSuccess is not called. onSuccess
		/// runs only after the indicator is hidden.
		/// </summary>
		void Send(string message, StampInfo stamp, System.Action onSuccess)
		{
			if (string.IsNullOrEmpty(message) && stamp != null) {
				ScreenManager.ShowLoadingIndicator();
				this.model.Send(stamp,
				                () => {
					ScreenManager.HideLoadingIndicator();
					onSuccess.SafeInvoke();
				},
				                () => {
					ScreenManager.HideLoadingIndicator();
					PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_NOT_MEMBER_ERROR", () => SceneManager.MoveScene(SceneName.Guild));
				});
				return;
			}

			if (!string.IsNullOrEmpty(message) && stamp == null) {
				ScreenManager.ShowLoadingIndicator();
				this.model.Send(message,
				                () => {
					ScreenManager.HideLoadingIndicator();
					onSuccess.SafeInvoke();
				},
				                ngWardInfo => {
					ScreenManager.HideLoadingIndicator();
					PopupBaseParts.CreateSimple(ScreenRoot.Popup, ngWardInfo.ErrorMessage, PopupContentButton.Positive, "UI_BUTTON_OK", ButtonSoundType.Ok);
				},
				                () => {
					ScreenManager.HideLoadingIndicator();
					PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_NOT_MEMBER_ERROR", () => SceneManager.MoveScene(SceneName.Guild));
				});
				return;
			}
		}

		/// <summary>
		/// Opens the member list screen in appoint mode. If the guild info reports no one to
		/// appoint, only an alert is shown and no screen is pushed.
		/// </summary>
		void SetSubLeader(GuildInfo info)
		{
			if (!info.IsAbleToSetSubLeader) {
				PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_NOT_EXIST_APPOINT_TARGET_ERROR");
				return;
			}
			ScreenManager.AddScreen(ScreenRoot.Content, new GuildMemberListScreen.Preload(MemberListActionMode.AppointSubLeader, this.model), "Screen/Guild/GuildMemberListScreen", ResourceCacheKey.Guild, null);
		}

		/// <summary>
		/// Same shape as SetSubLeader, but gated by IsAbleToTransferLeader and opening the member
		/// list in transfer mode.
		/// </summary>
		void TransferLeader(GuildInfo info)
		{
			if (!info.IsAbleToTransferLeader) {
				PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_NOT_EXIST_TRANSFER_TARGET_ERROR");
				return;
			}
			ScreenManager.AddScreen(ScreenRoot.Content, new GuildMemberListScreen.Preload(MemberListActionMode.TransferLeader, this.model), "Screen/Guild/GuildMemberListScreen", ResourceCacheKey.Guild, null);
		}

		/// <summary>
		/// After confirmation, success shows the returned message and then moves to the guild
		/// scene. Any failure rebuilds this screen instead.
		/// </summary>
		void Dissolve(GuildInfo info)
		{
			var parts = new ConfirmUserContent("UI_TITLE_DISSOLVE_CONFIRM", info.Setting.Name, "UI_DES_DISSOLVE_CONFIRM", "UI_DES_DISSOLVE_ATTENTION", () => {
				ScreenManager.ShowLoadingIndicator();
				this.model.Dissolve(message => {
					ScreenManager.HideLoadingIndicator();
					PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, message, () => {
						SceneManager.MoveScene(SceneName.Guild);
					}, false);
				},
				                    () => {
					ScreenManager.HideLoadingIndicator();
					PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_DISSOLVE_ERROR", Initialize);
				});
			});

			PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.None, parts);
		}

		/// <summary>
		/// The applicant badge is refreshed from HasNewApplicant as soon as the list arrives,
		/// before the indicator is hidden. An empty array gives an alert instead of opening the
		/// applicants screen. A permission error rebuilds, and a not-member error leaves for the
		/// guild scene.
		/// </summary>
		void CheckApplying(GuildInfo info)
		{
			ScreenManager.ShowLoadingIndicator();
			this.model.GetApplicants(applicants => {
				this.newBadgeObj.InitializeApplicantBadge(this.model.HasNewApplicant);
				ScreenManager.HideLoadingIndicator();
				if (applicants.Length == 0) {
					PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_NOT_EXIST_APPLICANTS_ERROR");
					return;
				}
				ScreenManager.AddScreen(ScreenRoot.Content, new GuildCheckApplicantsScreen.ParameterContainer(this.model, applicants), "Screen/Guild/GuildCheckApplicantsScreen", ResourceCacheKey.Guild, null);
			},
			                         () => {
				ScreenManager.HideLoadingIndicator();
				PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_NOT_MEMBER_ERROR", () => SceneManager.MoveScene(SceneName.Guild));
			},
			                         () => {
				ScreenManager.HideLoadingIndicator();
				PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_PERMISSION_ERROR", Initialize);
			});
		}
		/// <summary>
		/// Shows the guild id in the same closable, frameless popup style that OnClickInfo uses.
		/// </summary>
		void CheckGuildId(GuildInfo info)
		{
			var parts = new CheckGuildIdContent(info.Id);
			PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.ShowCloseButton | CommonPopupAttr.HideFrame, parts);
		}

		/// <summary>
		/// Success shows the returned message and then moves to the guild scene. Here both the
		/// leader error and the not-member error rebuild this screen, whereas the other actions
		/// move to the guild scene on a not-member error.
		/// </summary>
		void Leave(GuildInfo info)
		{
			var parts = new ConfirmUserContent("UI_TITLE_LEAVE_CONFIRM", info.Setting.Name, "UI_DES_LEAVE_CONFIRM", "UI_DES_LEAVE_ATTENTION", () => {
				ScreenManager.ShowLoadingIndicator();
				this.model.Leave(message => {
					ScreenManager.HideLoadingIndicator();
					PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, message, () => {
						SceneManager.MoveScene(SceneName.Guild);
					}, false);
				},
				                 () => {
					ScreenManager.HideLoadingIndicator();
					PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_LEADER_ERROR", Initialize);
				},
				                 () => {
					ScreenManager.HideLoadingIndicator();
					PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_NOT_MEMBER_ERROR", Initialize);
				});
			});

			PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.None, parts);
		}

		/// <summary>
		/// Unlike the board, kick, dissolve and leave actions, there is no editor or confirmation
		/// popup: the edited settings are sent at once. The five callbacks are success (an alert,
		/// then a rebuild), an empty-input message, a not-member move to the guild scene, the
		/// ngWardInfo ErrorMessage, and a permission error. The permission error rebuilds only
		/// while still a member.
		/// </summary>
		void SaveSetting(GuildSettingInfo info)
		{
			ScreenManager.ShowLoadingIndicator();
			this.model.UpdateSetting(info,
			                         () => {
				ScreenManager.HideLoadingIndicator();
				PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_TITLE_EDIT_SETTING_COMPLETE", Initialize);
			},
			                         () => {
				ScreenManager.HideLoadingIndicator();
				PopupBaseParts.CreateSimple(ScreenRoot.Popup, "UI_DES_INPUT_CONTAINS_EMPTY", PopupContentButton.Positive, "UI_BUTTON_OK", ButtonSoundType.Ok);
			},
			                         () => {
				ScreenManager.HideLoadingIndicator();
				PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_NOT_MEMBER_ERROR", () => SceneManager.MoveScene(SceneName.Guild));
			},
			                         ngWardInfo => {
				ScreenManager.HideLoadingIndicator();
				PopupBaseParts.CreateSimple(ScreenRoot.Popup, ngWardInfo.ErrorMessage, PopupContentButton.Positive, "UI_BUTTON_OK", ButtonSoundType.Ok);
			},
			                         () => {
				ScreenManager.HideLoadingIndicator();
				PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_PERMISSION_ERROR", () => {
					if (this.model.GuildInfo.IsMember) {
						Initialize();
					}
					else {
						SceneManager.MoveScene(SceneName.Guild);
					}
				});
			});
		}
		#endregion
	}
}
