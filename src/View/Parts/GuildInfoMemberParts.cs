/*
 * Shows a guild's member count and a fixed-size list of its members, each row with buttons chosen
 * by the viewer's role and the member's role. InitHandler stores the callbacks and must run before
 * ResetView, because ResetView hands them to a new cell provider that keeps its own copies. The
 * greet-all button passes the stored guild to its callback.
 */
using Product.UI.Component;
using Product.View.Model;
using System;
using UnityEngine;


namespace Product.View.Parts
{
    /// <summary>
    /// ギルド情報、メンバー一覧部分
    /// </summary>
    public class GuildInfoMemberParts : MonoBehaviour
    {
        [SerializeField]
        private BasicFixedSizeList list = null;
        [SerializeField]
        private BasicText memberCountText = null;
        /// <summary>The prefab's greet-all button, wired in the editor to OnClickAllGreet.</summary>
        [SerializeField]
        private BasicButton allGreetButton = null;


        private GuildInfo info;
        private Action<GuildInfo> greetAllAction;
        private Action<GuildUserInfo> detailAction;
        private Action<GuildUserInfo> greetAction;
        private Action<GuildUserInfo> kickAction;


        private void Awake()
        {
            allGreetButton.ClickHandler.AddListener(OnClickAllGreet);
        }

        /// <summary>
        /// 皆に一言を送るボタンを押したときに呼ばれる
        /// </summary>
        public void OnClickAllGreet()
        {
            // Uses the guild from the last ResetView; the field is null before ResetView has been
            // called.
            greetAllAction.SafeInvoke(info);
        }


        /// <summary>
        /// ハンドラーを登録する
        /// </summary>
        /// <param name="greetAllAction">皆に一言を送るボタンを押したとき</param>
        /// <param name="greetAction">ユーザーに一言を送るボタンを押したとき</param>
        /// <param name="kickAction">ユーザーをキックするボタンを押したとき</param>
        public void InitHandler(Action<GuildInfo> greetAllAction, Action<GuildUserInfo> detailAction, Action<GuildUserInfo> greetAction, Action<GuildUserInfo> kickAction)
        {
            this.greetAllAction = greetAllAction;
            this.detailAction = detailAction;
            this.greetAction = greetAction;
            this.kickAction = kickAction;
        }

        /// <summary>
        /// 情報をセットする
        /// </summary>
        /// <param name="info">ギルド情報</param>
        public void ResetView(GuildInfo info)
        {
            this.info = info;

            memberCountText.text = info.MemberCountText;
            // A new provider is built on every call, so handlers set later by InitHandler reach
            // the list only at the next ResetView.
            list.Provider = new CellProvider(info, detailAction, greetAction, kickAction);
            list.Populate(0);
        }


        private class CellProvider : ICellProvider
        {
            /// <summary>
            /// Every row is 610 by 230.
            /// </summary>
            private static readonly Vector2 CellSize = new Vector2(610f, 230f);

            private readonly GuildInfo guildInfo;
            private readonly GuildUserInfo[] members;
            private readonly Action<GuildUserInfo> detailAction;
            private readonly Action<GuildUserInfo> greetAction;
            private readonly Action<GuildUserInfo> kickAction;


            public CellProvider(GuildInfo info, Action<GuildUserInfo> detailAction, Action<GuildUserInfo> greetAction, Action<GuildUserInfo> kickAction)
            {
                guildInfo = info;
                // Null entries are dropped, so Len and the indices follow the filtered array; for
                // members [A, null, B], Len is 2 and index 1 is B.
                members = info.Members.Where(m => m != null).ToArray();
                this.detailAction = detailAction;
                this.greetAction = greetAction;
                this.kickAction = kickAction;
            }


            public int Len { get { return members.Length; } }
            public Vector2 Size { get { return CellSize; } }


            public RectTransform GetCell(int index)
            {
                // Out-of-range indices return null.
                if (index < 0 || Len <= index)
                {
                    return null;
                }

                const string path = "Parts/Guild/GuildMemberListParts";
                var parts = ResourceManager.GetSync<GameObject>(path, ScreenManager.CurrentScreen.CacheKey).GetComponent<GuildMemberListParts>();
                parts.ResetView(members[index]);

                // Management buttons appear only when the viewer belongs to this guild and has
                // leader authority.
                var isMine = guildInfo.IsMember && guildInfo.IsHasLeaderAuthority;
                if (isMine)
                {
                    // The viewer's own row shows only Detail; HideButton is called in each branch
                    // that fills fewer than three slots.
                    if (members[index].IsMe)
                    {
                        parts.HideButton();
                        parts.ResetButton1("UI_BUTTON_DETAIL", detailAction);
                    }
                    else if (members[index].IsLeader)
                    {
                        // Another leader's row offers Greet and Detail but no Kick.
                        parts.HideButton();
                        parts.ResetButton1("UI_BUTTON_GREET", greetAction);
                        parts.ResetButton2("UI_BUTTON_DETAIL", detailAction);
                    }
                    else
                    {
                        // Ordinary members fill all three slots with Kick, Greet and Detail, so no
                        // HideButton call is made.
                        parts.ResetButton1("UI_BUTTON_KICK", kickAction);
                        parts.ResetButton2("UI_BUTTON_GREET", greetAction);
                        parts.ResetButton3("UI_BUTTON_DETAIL", detailAction);
                    }
                }
                else
                {
                    // Viewers without authority never see Kick: their own row shows Detail, and
                    // other rows show Greet and Detail.
                    parts.HideButton();
                    if (members[index].IsMe)
                    {
                        parts.ResetButton1("UI_BUTTON_DETAIL", detailAction);
                    }
                    else
                    {
                        parts.ResetButton1("UI_BUTTON_GREET", greetAction);
                        parts.ResetButton2("UI_BUTTON_DETAIL", detailAction);
                    }
                }

                return parts.CachedRectTransform;
            }

            public void ReturnCell(GameObject cell)
            {
                // Rows handed back by the list go to the ResourceManager recycle pool.
                ResourceManager.ReturnRecyclePool(cell);
            }
        }
    }
}
