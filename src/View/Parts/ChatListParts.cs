/*
 * Renders one chat entry: the sender's icon and name, the send time in every sendAt label, and
 * either a text message or a stamp image. For text the row height grows with the message's
 * preferred height; for a stamp the height is fixed. Tapping the icon hands the sender to the
 * callback stored by ResetView.
 */
using System;
using Product.UI;
using Product.View.Model;
using UnityEngine;
using UnityEngine.UI;

namespace Product.View.Parts
{
    /// <summary>
    /// チャットリストパーツ
    /// </summary>
    public class ChatListParts : MonoBehaviour
    {
        /// <summary>
        /// アイコン画像
        /// </summary>
        [SerializeField]
        private Image iconImage;

        /// <summary>
        /// アイコンのボタン
        /// </summary>
        [SerializeField]
        private Product.UI.Component.BasicButton iconButton;

        /// <summary>
        /// ユーザー名
        /// </summary>
        [SerializeField]
        private Product.UI.Component.BasicText userName;

        /// <summary>
        /// メッセージルート
        /// </summary>
        [SerializeField]
        private RectTransform messageRoot;

        /// <summary>
        /// メッセージテキスト
        /// </summary>
        [SerializeField]
        private Product.UI.Component.BasicText message;

        /// <summary>
        /// スタンプルート
        /// </summary>
        [SerializeField]
        private RectTransform stampRoot;

        /// <summary>
        /// スタンプ
        /// </summary>
        [SerializeField]
        private Image stampImage;

        /// <summary>
        /// 送信日時
        /// </summary>
        [SerializeField]
        private Product.UI.Component.BasicText[] sendAt;

        /// <summary>
        /// キャッシュされたRectTransform
        /// </summary>
        private RectTransform cachedRectTransform;

        /// <summary>
        /// チャット情報
        /// </summary>
        private ChatInfo info;

        /// <summary>
        /// メンバリスト押下時
        /// </summary>
        private Action<GuildUserInfo> clickAction;

        /// <summary>
        /// キャッシュされたRectTransform
        /// </summary>
        public RectTransform CachedRectTransform
        {
            get { return this.cachedRectTransform ?? (this.cachedRectTransform = this.transform as RectTransform); }
        }

        // The editor wired the icon's button to OnClick.
        private void Awake()
        {
            // Added once per instance in Awake; each ResetView only replaces the info and callback
            // it reads.
            this.iconButton.ClickHandler.AddListener(this.OnClick);
        }

        /// <summary>
        /// ボタン押下時
        /// </summary>
        public void OnClick()
        {
            // Sends info.SendUser from the latest ResetView.
            this.clickAction.SafeInvoke(this.info.SendUser);
        }

        /// <summary>
        /// 再設定
        /// </summary>
        /// <param name="info">チャット情報</param>
        /// <param name="clickAction">メンバ一覧押下時</param>
        public void ResetView(ChatInfo info, Action<GuildUserInfo> clickAction)
        {
            this.info = info;
            this.clickAction = clickAction;

            // The icon loads asynchronously; its sprite is assigned whenever the callback runs,
            // which can be after ResetView has returned.
            ResourceManager.GetAsync<Sprite>(
                info.SendUser.ProfileCardStatus.IconAssetPath,
                ScreenManager.CurrentScreen.CacheKey,
                (sprite) => { this.iconImage.sprite = sprite; });

            this.userName.text = info.SendUser.TotalName;

            if (info.MessageType == MessageType.Text)
            {
                // Clearing the stamp sprite and hiding its root keeps a previous stamp from
                // showing on a text row.
                this.stampImage.sprite = null;
                this.stampRoot.gameObject.SetActive(false);
                this.messageRoot.gameObject.SetActive(true);
                this.message.text = info.Chat;
                // message.text is set first because preferredHeight depends on it. Example: a
                // preferred height of 40 gives offsetMin.y = -118 and a row height of 118.
                var vec = this.messageRoot.offsetMin;
                vec.y = -this.message.preferredHeight - 78;
                this.messageRoot.offsetMin = vec;
                vec = this.CachedRectTransform.sizeDelta;
                vec.y = this.message.preferredHeight + 78;
                this.CachedRectTransform.sizeDelta = vec;
            }
            else
            {
                // For stamps info.Chat holds a sprite asset path, not text; the stamp image is
                // activated only once the sprite has loaded.
                this.message.text = string.Empty;
                this.messageRoot.gameObject.SetActive(false);
                this.stampRoot.gameObject.SetActive(true);
                ResourceManager.GetAsync<Sprite>(
                    info.Chat,
                    ScreenManager.CurrentScreen.CacheKey,
                    (sprite) =>
                    {
                        this.stampImage.gameObject.SetActive(true);
                        this.stampImage.sprite = sprite;
                    });
                var vec = this.CachedRectTransform.sizeDelta;
                // Stamp rows have a fixed height of 242.
                vec.y = 242;
                this.CachedRectTransform.sizeDelta = vec;
            }

            // Every label in sendAt gets the same time string.
            this.sendAt.ForEach(comp => comp.text = info.SendAt);
        }
    }
}
