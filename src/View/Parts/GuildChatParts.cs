/*
 * Drives a guild chat panel made of a scroll list of messages, a text input, a send button and a
 * stamp button. InitHandler must run first: it clears the list, stores the callbacks and drops the
 * provider. The first OnReceiveChats after that builds a provider and sets the list to position 0.
 * Later calls swap the new chat list into the same provider and repopulate, keeping the scroll
 * position only while the user drags or the list is still moving. Sending text and sending a stamp
 * both go through one callback, and its completion action resets the input or closes the stamp
 * popup.
 */
using Product.UI.Component;
using Product.View.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace Product.View.Parts
{
    /// <summary>
    /// ギルドチャットパーツ 
    /// </summary>
    public class GuildChatParts : MonoBehaviour
    {
        [SerializeField]
        private BasicList list = null;
        [SerializeField]
        private BasicInput input = null;
        [SerializeField]
        private BasicButton sendButton = null;
        [SerializeField]
        private BasicButton stampButton = null;


        /// <summary>
        /// Null until the first chat list after InitHandler; whether it is set decides which path
        /// OnReceiveChats takes.
        /// </summary>
        private CellProvider provider;
        private Action<GuildUserInfo> detailAction;
        /// <summary>
        /// Its arguments are the text, the stamp and a completion action; text sends pass a null
        /// stamp, and stamp sends pass null text.
        /// </summary>
        private Action<string, StampInfo, Action> sendChatAction;
        private Func<List<StampInfo>> getStampFunc;


        private void Awake()
        {
            // The editor wired the send and stamp buttons and the input's end of edit.
            sendButton.ClickHandler.AddListener(OnClickSend);
            stampButton.ClickHandler.AddListener(OnClickStamp);
            input.onEndEdit.AddListener(OnMessageEndEdit);
        }

        /// <summary>
        /// メッセージ送信ボタンを押したときに呼ばれる
        /// </summary>
        public void OnClickSend()
        {
            // The input is cleared and the button refreshed only when the caller runs the
            // completion action.
            sendChatAction.SafeInvoke(input.text, null, () =>
            {
                input.text = string.Empty;
                SetupSendButton();
            });
        }

        /// <summary>
        /// スタンプ送信ボタンを押したときに呼ばれる
        /// </summary>
        public void OnClickStamp()
        {
            var stamps = getStampFunc.SafeInvoke();

            // Declared before Show so the callback can capture it and close the popup it belongs
            // to.
            StampListParts popup = null;
            // The popup opens on the favourites tab when any stamp is a favourite, and on all
            // stamps otherwise.
            popup = StampListParts.Show(stamps, stamp =>
            {
                sendChatAction.SafeInvoke(null, stamp, () =>
                {
                    // The popup is closed only once; later completions find popup null.
                    if (popup != null)
                    {
                        popup.Close();
                    }
                    popup = null;

                    SetupSendButton();
                });
            }, null, stamps.Any(s => s.IsFavorite) ? StampListParts.Category.Favorite : StampListParts.Category.All, StampListParts.ViewAttributes.Simple);
        }


        /// <summary>
        /// チャット情報のリストを受け取ったとき
        /// </summary>
        public void OnReceiveChats(List<ChatInfo> chats)
        {
            if (provider == null)
            {
                provider = new CellProvider(chats, detailAction);
                list.Provider = provider;
                list.Populate();
                // A newly built provider always starts at normalized position 0.
                list.verticalNormalizedPosition = 0f;
            }
            else
            {
                provider.Chats = chats;

                // リストをリセットする前のスクロール位置を記録しておく
                var scrollPos = Mathf.Clamp01(list.verticalNormalizedPosition);

                list.Populate();

                // スクロール位置をリセットする前の値に合わせてあげる
                // リストのドラッグ操作中の場合は操作中の位置を優先させる。
                var pos = list.Dragging || (list.velocity.y != 0f) ? scrollPos : 0f;
                // Applied from a coroutine at end of frame rather than directly after Populate.
                StartCoroutine(WaitNext(pos));
            }
        }

        private IEnumerator WaitNext(float scrollPos)
        {
            yield return new WaitForEndOfFrame();
            list.verticalNormalizedPosition = scrollPos;
        }

        /// <summary>
        /// メッセージを編集完了したときに呼ばれる
        /// </summary>
        public void OnMessageEndEdit(string text)
        {
            // The send button's state is refreshed only here, on send completion and in
            // InitHandler, not on each keystroke.
            SetupSendButton();
        }


        /// <summary>
        /// ハンドラーを登録する
        /// </summary>
        /// <param name="detailAction">詳細ボタンが押されたときのハンドラ</param>
        /// <param name="getStampFunc">スタンプが必要になったときのデータ取得ハンドラ</param>
        /// <param name="sendChatAction">チャットを送信する時のハンドラ（第一引数メッセージ、第二引数使用したスタンプ、第三引数送信したとき）</param>
        public void InitHandler(Action<GuildUserInfo> detailAction, Func<List<StampInfo>> getStampFunc, Action<string, StampInfo, Action> sendChatAction)
        {
            // Clearing the list here and nulling provider below makes the next chat list build a
            // fresh provider.
            list.Clear();

            this.detailAction = detailAction;
            this.getStampFunc = getStampFunc;
            this.sendChatAction = sendChatAction;
            provider = null;
            SetupSendButton();
        }

        private void SetupSendButton()
        {
            // Empty or null input disables and greys the button; any text enables it.
            var isEmpty = string.IsNullOrEmpty(input.text);
            sendButton.IsEnabled = !isEmpty;
            sendButton.IsGray = isEmpty;
        }


        /// <summary>
        /// Supplies chat cells to the list from a chat list that can be replaced.
        /// </summary>
        private class CellProvider : ICellProvider
        {
            private static readonly Vector2 CellSize = new Vector2(0f, 0f);

            private readonly Action<GuildUserInfo> detailAction;

            public CellProvider(List<ChatInfo> chats, Action<GuildUserInfo> detailAction)
            {
                Chats = chats;
                this.detailAction = detailAction;
            }

            public int Len { get { return Chats.Count; } }
            public Vector2 Size { get { return CellSize; } }

            /// <summary>
            /// OnReceiveChats replaces this, so the list repopulates from new data without a new
            /// provider.
            /// </summary>
            public List<ChatInfo> Chats { get; set; }


            public RectTransform GetCell(int index)
            {
                // Out-of-range indices return null instead of throwing.
                if (index < 0 || Len <= index)
                {
                    return null;
                }

                // The viewer's own messages and other users' messages use different prefabs.
                var path = Chats[index].SendUser.IsMe ? "Parts/Guild/ChatMyListParts" : "Parts/Guild/ChatOtherListParts";
                var parts = ResourceManager.GetSync<GameObject>(path, ScreenManager.CurrentScreen.CacheKey)
                                           .GetComponent<ChatListParts>();
                parts.ResetView(Chats[index], detailAction);
                return parts.CachedRectTransform;
            }

            public void ReturnCell(GameObject cell)
            {
                // Cells handed back by the list go to the ResourceManager recycle pool.
                ResourceManager.ReturnRecyclePool(cell);
            }
        }
    }
}
