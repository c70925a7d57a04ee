/*
 * Shows a guild member's profile, or the viewer's own, together with a list of greetings, and
 * handles greeting, blocking, unblocking and deleting greetings. ScreenPreload builds a
 * GuildUserInfoModel and loads resources. OnPreactive takes that model, and Initialize fills
 * UserInfoObject and ListObject and registers InitializeMode on model.Mode. Changing tabs writes
 * model.Mode, and each refresh hands a new CellProvider to the list, whose cells call back into
 * Detail and Delete. Button handlers open popups that call the model with success and error
 * callbacks, hiding the loading indicator in each callback before showing the result or
 * refreshing.
 */
using System.Collections.Generic;
using UnityEngine;
using Product.UI.Component;
using Product.View.Model;
using Product.View.Parts;

namespace Product.View.Screen
{
	/// <summary>
	/// ギルドユーザー情報画面.
	/// </summary>
	public class GuildUserInfoScreen : BaseScreen, UnityEngine.EventSystems.IPointerClickHandler
	{
		/// <summary>
		/// ユーザー情報オブジェクト.
		/// </summary>
		[System.Serializable]
		private class UserInfoObject
		{
			/// <summary>
			/// グループ名ルート.
			/// </summary>
			public GameObject GuildNameRoot;
			/// <summary>
			/// グループ名.
			/// </summary>
			public BasicText GuildName;
			/// <summary>
			/// ユーザー名.
			/// </summary>
			public BasicText UserName;
			/// <summary>
			/// レベル.
			/// </summary>
			public BasicText Level;
			/// <summary>
			/// 好きなキャラクター.
			/// </summary>
			public BasicText FavoriteChara;
			/// <summary>
			/// メッセージ.
			/// </summary>
			public BasicText Message;
			/// <summary>
			/// カードパーツ.
			/// </summary>
			public CardSmallParts CardParts;
			/// <summary>
			/// あいさつするボタン.
			/// </summary>
			public GameObject GreetButton;
			/// <summary>
			/// ブロックボタン.
			/// </summary>
			public GameObject BlockButton;
			/// <summary>
			/// ブロック解除ボタン.
			/// </summary>
			public GameObject ReleaseBlockButton;
			/// <summary>
			/// ブロック一覧ボタン.
			/// </summary>
			public GameObject BlockListButton;
			/// <summary>
			/// タグ.
			/// </summary>
			public GuildUserTagParts UserTag;

			/// <summary>
			/// ビューの初期化をします.
			/// </summary>
			public void InitView(GuildUserInfo info, bool isJoinGuild)
			{
				// The guild name row is hidden for users who have not joined a guild, and
				// OnClickGuild also returns early in that case.
				GuildNameRoot.SetActive(info.IsJoinedGuild);
				GuildName.text = info.GuildName;

				UserName.text = info.TotalName;
				Level.text = info.Level.ToString();
				UserName.text = info.TotalName;
				FavoriteChara.text = info.FavoriteCharacter.Name;
				Message.text = info.Message;
				// The last argument is the negation of IsYokai, so it is true for non-yokai
				// profile cards.
				CardParts.Setup(info.ProfileCardStatus.AssetPath, info.ProfileCardStatus.Rarity, info.ProfileCardStatus.IsEvolution, !info.ProfileCardStatus.IsYokai);
				// Greeting is offered for anyone but the viewer. Block and unblock need the viewer
				// in a guild and another user, and IsBlocked decides which one shows, so at most
				// one of the two is active. The block list button appears only on the viewer's own
				// profile inside a guild.
				GreetButton.SetActive(!info.IsMe);
				BlockButton.SetActive(isJoinGuild && !info.IsMe && !info.IsBlocked);
				ReleaseBlockButton.SetActive(isJoinGuild && !info.IsMe && info.IsBlocked);
				BlockListButton.SetActive(isJoinGuild && info.IsMe);
				UserTag.Setup(info.Tag);
			}
		}

		/// <summary>
		/// リストオブジェクト.
		/// </summary>
		[System.Serializable]
		private class ListObject
		{
			/// <summary>
			/// タブルート.
			/// </summary>
			public GameObject TabRoot;
			/// <summary>
			/// タブ.
			/// </summary>
			public BasicTab Tab;
			/// <summary>
			/// リストの矩形.
			/// </summary>
			public RectTransform ListRect;
			/// <summary>
			/// リスト.
			/// </summary>
			public BasicList List;

			/// <summary>
			/// ビューの初期化をします.
			/// </summary>
			public void InitView(GuildUserInfo userInfo, int activeTabIndex)
			{
				// Tabs exist only on the viewer's own profile, so the tab index is applied only
				// then.
				TabRoot.SetActive(userInfo.IsMe);

				// activeSelf reflects the SetActive call just made, given the root's own flag
				// decides it.
				if (TabRoot.activeSelf)
				{
					// activeTabIndex comes from Convert2TabIndex: 0 for Guild, 1 for Other.
					Tab.SetActive(activeTabIndex, true);

					// タブが表示されている時はリストの上しきりを下げる
					var tmp = ListRect.offsetMax;
					// offsetMax.y is the list's top edge relative to its anchors, so -130 pushes
					// the top down 130 units to clear the tab row. Without tabs it is -78, giving
					// 52 more units of list.
					tmp.y = -130;
					ListRect.offsetMax = tmp;
				}
				else
				{
					// タブが表示されていない時はリストの上しきりを上げる
					var tmp = ListRect.offsetMax;
					tmp.y = -78;
					ListRect.offsetMax = tmp;
				}
			}

			/// <summary>
			/// ビューを更新します.
			/// </summary>
			public void UpdateView(List<GreetInfo> greets, System.Action<GuildUserInfo> detailAction, System.Action<GreetInfo> deleteAction)
			{
				// Each refresh replaces the provider, and Populate rebuilds the cells from the new
				// greeting list.
				List.Provider = new CellProvider(greets, detailAction, deleteAction);
				List.Populate();
			}
		}

		/// <summary>
		/// セルプロバイダー.
		/// </summary>
		private class CellProvider : ICellProvider
		{
			/// <summary>
			/// サイズ.
			/// </summary>
			private static readonly Vector2 CellSize = new Vector2(0, 0);
			/// <summary>
			/// 挨拶情報リスト.
			/// </summary>
			public List<GreetInfo> Greets { get; set; }
			/// <summary>
			/// 詳細アクション.
			/// </summary>
			private readonly System.Action<GuildUserInfo> detailAction;
			/// <summary>
			/// 削除アクション.
			/// </summary>
			private readonly System.Action<GreetInfo> deleteAction;

			/// <summary>
			/// 長さ.
			/// </summary>
			public int Len
			{
				// Len reads Greets directly, so a null list passed to the constructor would throw
				// here.
				get { return Greets.Count; }
			}

			/// <summary>
			/// サイズ.
			/// </summary>
			public Vector2 Size
			{
				get { return CellSize; }
			}

			/// <summary>
			/// コンストラクタ.
			/// </summary>
			public CellProvider(List<GreetInfo> greets, System.Action<GuildUserInfo> detailAction, System.Action<GreetInfo> deleteAction)
			{
				Greets = greets;
				this.detailAction = detailAction;
				this.deleteAction = deleteAction;
			}

			/// <summary>
			/// セルを取得します.
			/// </summary>
			public RectTransform GetCell(int index)
			{
				// Out-of-range indices yield null; with 3 greets, index 3 returns null.
				if (index < 0 || Len <= index) return null;

				// path.
				var path = Greets[index].SendUser.IsMe ? "Parts/Guild/GreetMyListParts" : "Parts/Guild/GreetOtherListParts";

				// prefabの生成.
				var cell = ResourceManager.GetSync<GameObject>(path, ScreenManager.CurrentScreen.CacheKey);

				// スクロールセルコンポーネント.
				var listParts = cell.GetComponent<GreetListParts>();
				// Each cell gets the screen's Detail and Delete callbacks, so taps in the list
				// reach those screen methods.
				listParts.ResetView(Greets[index], this.detailAction, this.deleteAction);

				// The list receives the cell's cached RectTransform, not the GameObject that
				// GetSync returned.
				return listParts.CachedRectTransform;
			}

			/// <summary>
			/// セルを返却します.
			/// </summary>
			public void ReturnCell(GameObject cell)
			{
				// Cells scrolled away go back to the recycle pool that GetSync draws from.
				ResourceManager.ReturnRecyclePool(cell);
			}
		}

		/// <summary>
		/// ユーザー情報オブジェクト.
		/// </summary>
		[SerializeField]
		private UserInfoObject userInfoObj;

		/// <summary>
		/// リストオブジェクト.
		/// </summary>
		[SerializeField]
		private ListObject listObj;

		/// <summary>
		/// モデル.
		/// </summary>
		private GuildUserInfoModel model;

		/// <summary>The prefab's back button, wired in the editor to OnClickBack.</summary>
		[SerializeField]
		private BasicButton backButton;

		/// <summary>
		/// Subscribes to the tab's page changes and the back button's clicks for the life of this
		/// component.
		/// </summary>
		private void Awake()
		{
			// The editor wired the tab to OnChangeTab.
			listObj.Tab.ChangePageHandler.AddListener(OnChangeTab);
			// Back simply pops the screen through OnClickBack.
			backButton.ClickHandler.AddListener(OnClickBack);
		}

		/// <summary>The editor wired the guild name, greet, block, unblock and block list buttons to their OnClick handlers.</summary>
		public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
		{
			// pointerPress is compared by reference with the five serialized objects; presses on
			// anything else are ignored.
			var pressed = eventData.pointerPress;
			if (pressed == userInfoObj.GuildNameRoot) { OnClickGuild(); }
			else if (pressed == userInfoObj.GreetButton) { OnClickGreet(); }
			else if (pressed == userInfoObj.BlockButton) { OnClickAddBlockList(); }
			else if (pressed == userInfoObj.ReleaseBlockButton) { OnClickRemoveBlockList(); }
			else if (pressed == userInfoObj.BlockListButton) { OnClickShowBlockList(); }
		}

		/// <summary>
		/// 事前処理.
		/// </summary>
		public override void OnPreactive()
		{
			// Runs the base preparation before this screen reads its preload.
			base.OnPreactive();

			// Preload must be a ScreenPreload; otherwise the as cast yields null and reading Model
			// throws.
			model = (Preload as ScreenPreload).Model;

			// Initialize needs model set, so it has to follow the assignment above.
			Initialize();

			// Adds the background under this screen's cache key; the preload loaded the same key.
			ScreenManager.AddBackground("bg001|bg_blur", CacheKey);
		}

		/// <summary>
		/// 初期化を行います.
		/// </summary>
		private void Initialize()
		{
			// Clearing handlers first keeps repeated Initialize calls, after block or unblock,
			// from stacking duplicate InitializeMode handlers.
			model.Mode.RemoveAllHandler();
			model.Mode.AddHandler(InitializeMode, false);

			// Both views read model.UserInfo, so a rerun reflects any block-state change the model
			// has applied.
			userInfoObj.InitView(model.UserInfo, model.IsJoinGuild);
			listObj.InitView(model.UserInfo, Convert2TabIndex(model.Mode.Value));

			// Fills the list for the current mode directly, without waiting for Mode to change.
			InitializeMode(model.Mode.Value);
		}

		/// <summary>
		/// 初期化を行います.
		/// </summary>
		private void InitializeMode(GuildGreetFilterMode mode)
		{
			// Guild shows GuildGreets; every other mode shows OtherGreets.
			listObj.UpdateView(mode == GuildGreetFilterMode.Guild ? model.GuildGreets : model.OtherGreets, Detail, Delete);
		}

		/// <summary>
		/// 後処理.
		/// </summary>
		public override void OnDisactive()
		{
			base.OnDisactive();

			// Drops the Mode handlers so later mode changes no longer refresh this screen's list.
			model.Mode.RemoveAllHandler();
		}

		/// <summary>
		/// モードをタブのインデックスに変換します.
		/// </summary>
		private static int Convert2TabIndex(GuildGreetFilterMode mode)
		{
			// Inverse of Convert2Category; any mode other than Guild or Other throws.
			switch (mode)
			{
				case GuildGreetFilterMode.Guild:
					return 0;
				case GuildGreetFilterMode.Other:
					return 1;
				default:
					throw new UnityException("invalid mode. " + mode);
			}
		}

		/// <summary>
		/// タブのインデックスをモードに変換します.
		/// </summary>
		private static GuildGreetFilterMode Convert2Category(int index)
		{
			// Inverse of Convert2TabIndex; any index other than 0 or 1 throws.
			switch (index)
			{
				case 0:
					return GuildGreetFilterMode.Guild;
				case 1:
					return GuildGreetFilterMode.Other;
				default:
					throw new UnityException("invalid tab index. " + index);
			}
		}

		/// <summary>
		/// モードが変更された時に呼ばれます.
		/// </summary>
		public void OnChangeTab(int index)
		{
			// model is null until OnPreactive runs, so tab events before that are ignored.
			if (model == null) return;
			// The list refresh comes from the InitializeMode handler that Initialize registered on
			// Mode.
			model.Mode.Value = Convert2Category(index);
		}

		/// <summary>
		/// 戻るボタンを押下した時に呼ばれます.
		/// </summary>
		public void OnClickBack()
		{
			ScreenManager.BackScreen();
		}

		/// <summary>
		/// ギルドボタンを押下した時に呼ばれます.
		/// </summary>
		public void OnClickGuild()
		{
			// Without a guild there is nothing to open.
			if (!model.UserInfo.IsJoinedGuild) return;
			
			ScreenManager.ShowLoadingIndicator(true);
			// The loading indicator stays up until the search callback runs.
			model.SearchGuild(model.UserInfo.GuildId.Value, (guild) =>
				{
					ScreenManager.HideLoadingIndicator();
					
					// A missing guild shows an alert and leaves this screen in place.
					if (guild == null)
					{
						PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_GROUP_NOT_FOUND", (System.Action)null, true, true);
						return;
					}
					
					// Opens the guild top screen in info mode for the found guild.
					var preload = new GuildTopScreen.ar(new GuildModel(GuildViewMode.Info, guild));
					ScreenManager.AddScreen(ScreenRoot.Content, preload, "Screen/Guild/GuildTopScreen", ResourceCacheKey.Guild, null);
				}
			);
		}
		/// <summary>
		/// あいさつボタンを押下した時に呼ばれます.
		/// </summary>
		public void OnClickGreet()
		{
			// Once the popup confirms, the entered text goes to Greet for the displayed user.
			var greetContent = new EditMessageContent(
				"UI_TITLE_GREET",
				string.Empty,
				"UI_TITLE_GREET_PLACEHOLDER",
				"UI_DES_GREET",
				150,
				25,
				(greet) => Greet(model.UserInfo, greet)
				);
			PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.None, greetContent);
		}

		/// <summary>
		/// ブロック一覧ボタンを押下した時に呼ばれます.
		/// </summary>
		public void OnClickShowBlockList()
		{
			// The first callback receives the block list; the second handles the failure case.
			ScreenManager.ShowLoadingIndicator(true);
			model.GetBlockList(
				(blockUsers) =>
				{
					ScreenManager.HideLoadingIndicator();
					// contentParts is declared before onSuccess so the lambda can capture it; it
					// is assigned before the popup opens, so it is set by the time any unblock
					// succeeds.
					BlockListContent contentParts = null;

					System.Action<GuildUserInfo[]> onSuccess = (updateBlockUsers) =>
						{
							// The popup's list is replaced by the list returned after unblocking.
							contentParts.UpdateList(updateBlockUsers);
							// Unblocking from the list can change which greetings are visible, so
							// the greeting list is refreshed too.
							InitializeMode(model.Mode.Value);
						};

					System.Action<GuildUserInfo> releaseBlockAction = (userInfo) =>
						{
							// true selects DeleteBlockListAndUpdateGreets in ReleaseBlock.
							ReleaseBlock(userInfo, onSuccess, true);
						};

					contentParts = new BlockListContent(blockUsers, model.MaxBlockNum, releaseBlockAction);
					PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.ShowCloseButton, contentParts);
				},
			() =>
			{
				ScreenManager.HideLoadingIndicator();
				// On failure the alert leads back to the Guild scene when closed.
				PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_NOT_MEMBER_ERROR", () =>
				{
					SceneManager.MoveScene(SceneName.Guild, null, true);
				}, true, true);
			});
		}

		/// <summary>
		/// ブロック追加ボタンを押下した時に呼ばれます.
		/// </summary>
		public void OnClickAddBlockList()
		{
			AddBlock(model.UserInfo, (blockUsers) =>
				{
					// Initialize rebuilds both the user panel and the list, so the block and
					// unblock buttons swap.
					Initialize();
				});
		}

		/// <summary>
		/// ブロック解除ボタンを押下した時に呼ばれます.
		/// </summary>
		public void OnClickRemoveBlockList()
		{
			ReleaseBlock(model.UserInfo, (blockUsers) =>
				{
					// false selects the plain DeleteBlockList call, since Initialize rebuilds
					// everything afterwards.
					Initialize();
				}, false);
		}

		/// <summary>
		/// ブロック追加をします.
		/// </summary>
		private void AddBlock(GuildUserInfo userInfo, System.Action<GuildUserInfo[]> onSuccess)
		{
			// Nothing is sent until the user confirms in this popup.
			var confirmContent = new ConfirmUserContent(
				"UI_TITLE_ADD_BLOCK_LIST_CONFIRM",
				userInfo.TotalName,
				"UI_DES_ADD_BLOCK_LIST_CONFIRM",
				"UI_DES_ADD_BLOCK_LIST_ATTENTION",
				() =>
				{
					ScreenManager.ShowLoadingIndicator(true);
					model.AddBlockList(
						userInfo,
						(message, blockUsers) =>
						{
							ScreenManager.HideLoadingIndicator();
							// The success alert shows the server's message, and onSuccess runs
							// only after the alert closes.
							PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, message, () =>
							{
								onSuccess.SafeInvoke(blockUsers);
							}, false, true);
						},
						() => //ブロック人数制限.
						{
							ScreenManager.HideLoadingIndicator();
							ScreenManager.HideLoadingIndicator();
							// Shown when the block limit is already reached; the screen stays as
							// it was.
							PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_ALREADY_MAX_BLOCK_USER_ERROR", (System.Action)null, true, true);
						},
						() => //アカウントエラー.
						{
							ScreenManager.HideLoadingIndicator();
							// After an account error the alert returns the user to the Guild
							// scene.
							PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_NOT_MEMBER_ERROR", () =>
							{
								SceneManager.MoveScene(SceneName.Guild, null, true);
							}, true, true);
						});
				});
			PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.None, confirmContent);
		}
		
		/// <summary>
		/// ブロック解除をします.
		/// </summary>
		private void ReleaseBlock(GuildUserInfo userInfo, System.Action<GuildUserInfo[]> onSuccess, bool isUpdateGreets)
		{
			var confirmContent = new ConfirmUserContent(
				"UI_TITLE_REMOVE_BLOCK_LIST_CONFIRM",
				userInfo.TotalName,
				"UI_DES_REMOVE_BLOCK_LIST_CONFIRM",
				"UI_DES_REMOVE_BLOCK_LIST_ATTENTION",
				() =>
				{
					ScreenManager.ShowLoadingIndicator(true);

					// true comes from the block list popup, false from the profile's unblock
					// button.
					if (isUpdateGreets)
					{
						// This branch also updates the model's greetings, so the list can be
						// refreshed afterwards.
						model.DeleteBlockListAndUpdateGreets(
							userInfo,
							(message, blockUsers) =>
							{
								ScreenManager.HideLoadingIndicator();
								PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, message, () =>
								{
									onSuccess.SafeInvoke(blockUsers);
								}, false, true);
							},
							() => //アカウントエラー.
							{
								ScreenManager.HideLoadingIndicator();
								PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_NOT_MEMBER_ERROR", () =>
								{
									SceneManager.MoveScene(SceneName.Guild, null, true);
								}, true, true);
							});
					}
					else
					{
						// This branch only removes the block; the caller rebuilds the view through
						// Initialize.
						model.DeleteBlockList(
							userInfo,
							(message, blockUsers) =>
							{
								ScreenManager.HideLoadingIndicator();
								PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, message, () =>
								{
									onSuccess.SafeInvoke(blockUsers);
								}, false, true);
							},
							() => //アカウントエラー.
							{
								ScreenManager.HideLoadingIndicator();
								PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_NOT_MEMBER_ERROR", () =>
								{
									SceneManager.MoveScene(SceneName.Guild, null, true);
								}, true, true);
							});
					}
				});
			PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.None, confirmContent);
		}

		/// <summary>
		/// 挨拶します.
		/// </summary>
		private void Greet(GuildUserInfo userInfo, string greet)
		{
			ScreenManager.ShowLoadingIndicator(true);
			// The callbacks handle, in order, success, account error, an error carrying its own
			// message, and a user outside the guild.
			model.Greet(userInfo, greet, () =>
				{ // 成功
					ScreenManager.HideLoadingIndicator();
					PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_TITLE_GREET_COMPLETE", () =>
					{
						// The list is refreshed only after the completion alert is dismissed.
						InitializeMode(model.Mode.Value);
					}, true, true);
				}, () => //アカウントエラー.
				{
					ScreenManager.HideLoadingIndicator();
					PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_NOT_MEMBER_ERROR", () =>
					{
						SceneManager.MoveScene(SceneName.Guild, null, true);
					}, true, true);
				},
				(info) =>
				{
					ScreenManager.HideLoadingIndicator();
					// This error path shows the message carried by info instead of a fixed key.
					PopupBaseParts.CreateSimple(ScreenRoot.Popup, info.ErrorMessage, PopupContentButton.Positive, "UI_BUTTON_OK", ButtonSoundType.Ok, null, true, true);
				}, () => // 参加しているギルドではない
				{
					ScreenManager.HideLoadingIndicator();
					// This alert has no action, so the screen stays open.
					PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_USER_NOT_BELONG_GROUP_ERROR", (System.Action)null, true, true);
				});
		}

		/// <summary>
		/// 挨拶情報を表示をします.
		/// </summary>
		private void Detail(GuildUserInfo info)
		{
			ScreenManager.ShowLoadingIndicator(true);
			// Fetches the tapped user's greetings before opening their profile.
			model.GetGreet(
				info,
				(guildGreets, otherGreets) =>
				{ // 成功
					ScreenManager.HideLoadingIndicator();
					// Pushes a new instance of this same screen for the tapped user. This
					// constructor disables the first refetch, since the greetings are already
					// here.
					var userPreload = new ScreenPreload(info, guildGreets, otherGreets);
					// Each Detail tap opens another screen, so profiles can stack.
					ScreenManager.AddScreen(ScreenRoot.Content, userPreload, "Screen/Guild/GuildUserInfoScreen", ResourceCacheKey.Guild, null);
				}, () => //アカウントエラー.
				{
					ScreenManager.HideLoadingIndicator();
					PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_NOT_MEMBER_ERROR", () =>
					{
						SceneManager.MoveScene(SceneName.Guild, null, true);
					}, true, true);
				}, () => // 参加しているギルドではない
				{
					ScreenManager.HideLoadingIndicator();
					// A user outside the guild gets an alert and no new screen.
					PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_USER_NOT_BELONG_GROUP_ERROR", (System.Action)null, true, true);
				});
		}

		/// <summary>
		/// 挨拶情報を削除をします.
		/// </summary>
		private void Delete(GreetInfo info)
		{
			// Only the OK button runs the deletion; Cancel does nothing.
			PopupBaseParts.CreateSimple(ScreenRoot.Popup, "UI_TITLE_DELETE_GREET_CONFIRM", "UI_DES_DELETE_GREET_CONFIRM", PopupContentButton.Negative, "UI_BUTTON_CANCEL", ButtonSoundType.Cancel, null, PopupContentButton.Positive, "UI_BUTTON_OK", ButtonSoundType.Ok, () =>
				{
					ScreenManager.ShowLoadingIndicator(true);
					model.DeleteGreet(
						info,
						() =>
						{ // 成功
							ScreenManager.HideLoadingIndicator();
							
							// The list is refreshed after the completion alert is dismissed.
							PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_TITLE_DELETE_GREET_COMPLETE", () =>
							{
								InitializeMode(model.Mode.Value);
							}, true, true);
						}, () => //アカウントエラー.
						{
							ScreenManager.HideLoadingIndicator();
							PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_NOT_MEMBER_ERROR", () =>
							{
								SceneManager.MoveScene(SceneName.Guild, null, true);
							}, true, true);
						}, () =>
						{ // 存在していない
							ScreenManager.HideLoadingIndicator();
							// A greeting that no longer exists still triggers a refresh, so it
							// drops from the list.
							PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_APPLYING_ALREDY_DELETED_ERROR", () =>
							{
								InitializeMode(model.Mode.Value);
							}, true, true);
						});
				}, true, true);
		}
		
		/// <summary>
		/// プリロード.
		/// </summary>
		public class ScreenPreload : IPreload
		{
			/// <summary>
			/// Done is true once every counted load has finished.
			/// </summary>
			public bool Done { get { return total == count; } }
			public GuildUserInfoModel Model { get; private set; }

			/// <summary>
			/// ロード総数.
			/// </summary>
			private int total;
			/// <summary>
			/// ロード完了数.
			/// </summary>
			private int count;

			/// <summary>
			/// 更新が必要か.
			/// </summary>
			private bool isNeedReload = true;

			/// <summary>
			/// The greetings given here seed the model before any load runs.
			/// </summary>
			public ScreenPreload(GuildUserInfo userInfo, List<GreetInfo> guildGreets, List<GreetInfo> otherGreets)
			{
				Model = new GuildUserInfoModel(userInfo, guildGreets, otherGreets);
				// Skips the refetch in the first Load, because the greetings were just supplied.
				isNeedReload = false;
			}

			public void Load()
			{
				// 画面追加事前ロード
				total = 4;	// ui_common, common_sound, ui_menu, background.
				count = 0;
				
				ResourceManager.LoadAsync("common_sound", ResourceCacheKey.Common, (path) => { count++; });
				ResourceManager.LoadAsync("ui_common", ResourceCacheKey.Common, (path) => { count++; });
				ResourceManager.LoadAsync("ui_menu", ResourceCacheKey.Common, (path) => { count++; });
				
				ResourceManager.LoadAsync<Texture2D>("bg001|bg_blur", ScreenManager.CurrentScreen.CacheKey, (path) => { count++; });
				
				// 必要なリソースのロード.
				var loadPaths = Model.GetResourcePaths();
				// Each resource path adds one; with 3 paths, total is 7, or 8 when the greetings
				// are also refetched.
				total += loadPaths.Length;
				// One callback per path is expected here, matching the per-path increase of total.
				ResourceManager.LoadAsync(loadPaths, ScreenManager.CurrentScreen.CacheKey, (path) => { count++; });

				if (isNeedReload)
				{
					// The greeting fetch counts as one more load.
					total++;
					Model.GetGreet(
						Model.UserInfo,
						(guildGreets, otherGreets) =>
						{
							// Fresh greetings replace the model's lists before the load is
							// counted.
							Model.UpdateGreets(guildGreets, otherGreets);
							count++;
						}, () =>
						{ //アカウントエラー.
							PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_NOT_MEMBER_ERROR", () =>
							{
								SceneManager.MoveScene(SceneName.Guild, null, true);
							}, true, true);
							// Error paths also increment count so Done can still become true while
							// the alert leads away.
							count++;
						}, () =>
						{ // 参加しているギルドではない
							PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_USER_NOT_BELONG_GROUP_ERROR", () =>
							{
								SceneManager.MoveScene(SceneName.Guild, null, true);
							}, true, true);
							count++;
						});
				}

				// Any later Load on this same preload refetches the greetings.
				isNeedReload = true;
			}
		}
	}
}
