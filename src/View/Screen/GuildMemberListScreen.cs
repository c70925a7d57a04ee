/*
 * Shows the guild's members so the player can either appoint a sub-leader or hand over leadership,
 * with the action chosen by the mode in the Preload object. Preload.Load starts the resource loads
 * and counts finished ones until Done. OnPreactive then copies the mode and model into fields and
 * calls Initialize. Initialize picks the texts, the member filter and the first button's action by
 * mode, and passes them to a CellProvider that builds each row. Row buttons open a confirmation
 * popup, confirming calls the model, and when the model reports the member missing Initialize runs
 * again to rebuild the list.
 */
using System;
using System.Collections.Generic;
using Product.UI.Component;
using Product.View.Model;
using Product.View.Parts;
using UnityEngine;

namespace Product.View.Screen
{
    public class GuildMemberListScreen : BaseScreen
    {
        [SerializeField]
        private BasicText titleText;
        [SerializeField]
        private BasicText backText;
        [SerializeField]
        private BasicFixedSizeList list;
        [SerializeField]
        private BasicButton backButton;

        /// <summary>
        /// Both fields are set only in OnPreactive and are read by Initialize and every click
        /// handler, so none of those can run before OnPreactive.
        /// </summary>
        private MemberListActionMode mode;
        private GuildModel model;

        // The editor wired the back button to OnClickBack.
        private void Awake()
        {
            this.backButton.ClickHandler.AddListener(this.OnClickBack);
        }

        public override void OnPreactive()
        {
            base.OnPreactive();

            // The cast uses as, so a preload of any other type gives null and the next line throws
            // a NullReferenceException.
            var preload = base.Preload as Preload;
            this.mode = preload.Mode;
            this.model = preload.Model;
            
            this.Initialize();

            // The key matches the blurred background texture that Preload.Load fetched under the
            // current screen's cache key.
            ScreenManager.AddBackground("bg001|bg_blur", this.CacheKey);
        }

        private void OnClickSetSubLeader(GuildUserInfo userInfo)
        {
            // The lambda defers SetSubLeader until the popup calls it, so the model is never
            // called just by opening the popup.
            var body = new ConfirmUserContent("UI_TITLE_CONFIRM_APPOINT_TO_SUBLEADER", userInfo.TotalName,
                "UI_DES_CONFIRM_APPOINT_TO_SUBLEADER", "UI_DES_CONFIRM_APPOINT_TO_SUBLEADER_ATTENTION", () =>
                {
                    this.SetSubLeader(userInfo);
                });
            PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.None, body);
        }

        private void OnClickTransferLeader(GuildUserInfo userInfo)
        {
            var body = new ConfirmUserContent("UI_TITLE_CONFIRM_TRANSFER_LEADER", userInfo.TotalName,
                "UI_DES_CONFIRM_TRANSFER_LEADER", "UI_DES_CONFIRM_TRANSFER_LEADER_ATTENTION", () =>
                {
                    this.TransferLeader(userInfo);
                });
            PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.None, body);
        }

        private void OnClickShowDetail(GuildUserInfo info)
        {
            ScreenManager.ShowLoadingIndicator();
            // Every outcome hides the loading indicator shown above first. Success opens the
            // member detail screen with the greets it received. The first failure sends the player
            // back to the Guild scene after the alert. The second failure only shows an alert.
            this.model.GetGreet(info, (guildGreets, otherGreets) =>
            {
                ScreenManager.HideLoadingIndicator();
                ScreenManager.AddScreen(ScreenRoot.Content,
                    new GuildUserInfoScreen.ScreenPreload(info, guildGreets, otherGreets), "Screen/Guild/GuildUserInfoScreen",
                    ResourceCacheKey.Guild);
            }, () =>
            {
                ScreenManager.HideLoadingIndicator();
                PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_NOT_MEMBER_ERROR", () =>
                {
                    SceneManager.MoveScene(SceneName.Guild, null);
                });
            }, () =>
            {
                ScreenManager.HideLoadingIndicator();
                PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_USER_NOT_BELONG_GROUP_ERROR");
            });
        }

        public void OnClickBack()
        {
            ScreenManager.BackScreen();
        }

        private void Initialize()
        {
            this.titleText.DicKey = GetModeTitleKey(this.mode);
            this.backText.DicKey = GetModeDescriptionKey(this.mode);
            // The first button's label and action both follow the mode, and any mode other than
            // AppointSubLeader gets transfer. The second button always opens member details.
            this.list.Provider = new CellProvider(
                GetModeMembers(this.model.GuildInfo.Members, this.mode),
                GetModeButton1Key(this.mode),
                this.mode == MemberListActionMode.AppointSubLeader
                    ? (Action<GuildUserInfo>) this.OnClickSetSubLeader
                    : (Action<GuildUserInfo>) this.OnClickTransferLeader,
                "UI_BUTTON_DETAIL",
                this.OnClickShowDetail);
            // Initialize is also the retry path after a failed appoint or transfer, so the list is
            // refilled from the current Members each time.
            this.list.Populate();
        }

        private static GuildUserInfo[] GetModeMembers(List<GuildUserInfo> members, MemberListActionMode mode)
        {
            // Null entries and the player are dropped in both modes, and appoint mode also drops
            // existing sub-leaders. For example, members [me, A (sub-leader), B, null] give [B]
            // when appointing and [A, B] when transferring.
            return mode == MemberListActionMode.AppointSubLeader
                ? IEnumerableExtensions.ToArray(IEnumerableExtensions.Where(members, m => m != null && !m.IsMe && !m.IsSubLeader))
                : IEnumerableExtensions.ToArray(IEnumerableExtensions.Where(members, m => m != null && !m.IsMe));
        }

        /// <summary>
        /// These three key helpers share one rule: AppointSubLeader picks the appoint keys and
        /// every other mode falls through to the transfer keys.
        /// </summary>
        private static string GetModeTitleKey(MemberListActionMode mode)
        {
            return mode == MemberListActionMode.AppointSubLeader
                ? "UI_TITLE_APPOINT_TO_SUBLEADER"
                : "UI_TITLE_TRANSFER_LEADER";
        }
        
        private static string GetModeDescriptionKey(MemberListActionMode mode)
        {
            return mode == MemberListActionMode.AppointSubLeader
                ? "UI_DES_APPOINT_TO_SUBLEADER"
                : "UI_DES_TRANSFER_LEADER";
        }
        
        private static string GetModeButton1Key(MemberListActionMode mode)
        {
            return mode == MemberListActionMode.AppointSubLeader ? "UI_BUTTON_APPOINT" : "UI_BUTTON_TRANSFER";
        }

        private void SetSubLeader(GuildUserInfo info)
        {
            ScreenManager.ShowLoadingIndicator();
            // On success the model's message is shown as the alert text, and closing the alert
            // leaves this screen. On failure the list is rebuilt so that the missing member can
            // drop out of it.
            this.model.SetSubLeader(info, message =>
            {
                ScreenManager.HideLoadingIndicator();
                PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, message, () => ScreenManager.BackScreen(), false);
            }, () =>
            {
                ScreenManager.HideLoadingIndicator();
                PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_NOT_EXIST_MEMBER_ERROR", this.Initialize);
            });
        }

        private void TransferLeader(GuildUserInfo info)
        {
            ScreenManager.ShowLoadingIndicator();
            // Works the same as SetSubLeader and differs only in the model call, so the two must
            // be kept in step when one changes.
            this.model.TransferLeader(info, message =>
            {
                ScreenManager.HideLoadingIndicator();
                PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, message, () => ScreenManager.BackScreen(), false);
            }, () =>
            {
                ScreenManager.HideLoadingIndicator();
                PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_NOT_EXIST_MEMBER_ERROR", this.Initialize);
            });
        }

        /// <summary>
        /// Gives the list a fixed-size row for each filtered member and hands rows back to the
        /// resource recycle pool.
        /// </summary>
        private class CellProvider : ICellProvider
        {
            private readonly GuildUserInfo[] members;
            private readonly string button1Key;
            private readonly Action<GuildUserInfo> button1Action;
            private readonly string button2Key;
            private readonly Action<GuildUserInfo> button2Action;

            public CellProvider(GuildUserInfo[] members, string button1Key, Action<GuildUserInfo> button1Action, string button2Key, Action<GuildUserInfo> button2Action)
            {
                this.members = members;
                this.button1Key = button1Key;
                this.button1Action = button1Action;
                this.button2Key = button2Key;
                this.button2Action = button2Action;
            }

            public int Len
            {
                get { return this.members.Length; }
            }

            public Vector2 Size
            {
                get { return CellSize; }
            }

            public RectTransform GetCell(int index)
            {
                // An index outside 0 to Len - 1 returns null instead of throwing.
                if (index < 0 || this.Len <= index)
                {
                    return null;
                }

                // The prefab is fetched under the cache key of the screen that is current when the
                // row is built. Cells go back through ReturnRecyclePool, so all row content and
                // both buttons are set again on every call.
                var component = ResourceManager
                    .GetSync<GameObject>("Parts/Guild/GuildMemberListParts", ScreenManager.CurrentScreen.CacheKey)
                    .GetComponent<GuildMemberListParts>();
                component.ResetView(this.members[index]);
                component.HideButton();
                component.ResetButton1(this.button1Key, this.button1Action);
                component.ResetButton2(this.button2Key, this.button2Action);

                return component.CachedRectTransform;
            }

            public void ReturnCell(GameObject cell)
            {
                ResourceManager.ReturnRecyclePool(cell);
            }

            /// <summary>
            /// Size returns this value for every row, so the list sees each cell as 610 by 262
            /// regardless of member data.
            /// </summary>
            private static readonly Vector2 CellSize = new Vector2(610.0f, 262.0f);
        }

        public class Preload : IPreload
        {
            public Preload(MemberListActionMode mode, GuildModel model)
            {
                this.Model = model;
                this.Mode = mode;
            }
            
            public GuildModel Model { get; private set; }
            
            public MemberListActionMode Mode { get; private set; }

            /// <summary>
            /// Load must have been called first. Done compares finished callbacks with the expected
            /// count, and both start at zero, so Done is true before Load runs.
            /// </summary>
            public bool Done
            {
                get { return this.total == this.count; }
            }
            
            private int total;
            private int count;

            public void Load()
            {
                // Four covers the three common loads and the background texture below. Resetting
                // count lets Load be called again.
                this.total = 4;
                this.count = 0;

                ResourceManager.LoadAsync("common_sound", ResourceCacheKey.Common, path =>
                {
                    count++;
                });
                
                ResourceManager.LoadAsync("ui_common", ResourceCacheKey.Common, path =>
                {
                    count++;
                });
                
                ResourceManager.LoadAsync("ui_menu", ResourceCacheKey.Common, path =>
                {
                    count++;
                });
                
                ResourceManager.LoadAsync<Texture2D>("bg001|bg_blur", ScreenManager.CurrentScreen.CacheKey, path =>
                {
                    this.count++;
                });

                var paths = this.Model.GetResourcePaths();
                // The model's paths add to the total. With 3 paths the total is 7, so Done needs
                // seven callbacks, and it is only reached if the callback below runs once for each
                // path.
                total += paths.Length;

                ResourceManager.LoadAsync(paths, ScreenManager.CurrentScreen.CacheKey, path =>
                {
                    this.count++;
                });
            }
        }
    }
}
