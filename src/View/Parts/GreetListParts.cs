/*
 * Shows one greeting row: the sender's icon, name, message and send time, plus a delete button for
 * the viewer's own greetings. ResetView stores the greeting and two callbacks, fills the texts,
 * loads the icon asynchronously and sizes the row to the message. Taps on the icon or the delete
 * button go to those callbacks, with the sender or the whole greeting.
 */
using Product.View.Model;
using Product.UI.Component;
using System;
using UnityEngine;
using UnityEngine.UI;


namespace Product.View.Parts
{
    /// <summary>
    /// 挨拶リストパーツ 
    /// </summary>
    public class GreetListParts : MonoBehaviour, UnityEngine.EventSystems.IPointerClickHandler
    {
        [SerializeField]
        private Image iconImage = null;
        [SerializeField]
        private BasicText userName = null;
        [SerializeField]
        private BasicText message = null;
        [SerializeField]
        private BasicText sendAt = null;

        [SerializeField]
        private RectTransform messageRoot = null;
        [SerializeField]
        private GameObject deleteButton = null;


        /// <summary>
        /// Filled on the first access to CachedRectTransform and reused after that.
        /// </summary>
        private RectTransform cachedRectTransform = null;
        public RectTransform CachedRectTransform
        {
            get
            {
                return cachedRectTransform = cachedRectTransform ?? transform as RectTransform;
            }
        }


        private GreetInfo info;
        private Action<GuildUserInfo> iconClickAction;
        private Action<GreetInfo> deleteAction;


        /// <summary>The editor wired a tap on the icon to OnClickIcon and the delete button to OnClickDelete.</summary>
        public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
        {
            // Dispatches by the object that received the press; presses on any other object do
            // nothing.
            if (eventData.pointerPress == iconImage.gameObject) { OnClickIcon(); }
            else if (eventData.pointerPress == deleteButton) { OnClickDelete(); }
        }

        /// <summary>
        /// アイコンクリックボタンを押したときに呼ばれる
        /// </summary>
        public void OnClickIcon()
        {
            // Passes the sending user, not the greeting.
            iconClickAction.SafeInvoke(info.SendUser);
        }

        /// <summary>
        /// 削除ボタンを押したときに呼ばれる
        /// </summary>
        public void OnClickDelete()
        {
            deleteAction.SafeInvoke(info);
        }

        /// <summary>
        /// パーツをリセットする
        /// </summary>
        public void ResetView(GreetInfo info, Action<GuildUserInfo> detailAction, Action<GreetInfo> deleteAction)
        {
            this.info = info;
            this.iconClickAction = detailAction;
            this.deleteAction = deleteAction;

            // The sprite is assigned in the callback whenever loading finishes, so the icon can
            // appear after the texts.
            ResourceManager.GetAsync<Sprite>(info.SendUser.ProfileCardStatus.IconAssetPath, ScreenManager.CurrentScreen.CacheKey, sprite => iconImage.sprite = sprite);
            userName.text = info.SendUser.TotalName;
            message.text = info.Greet;
            sendAt.text = info.SendAt;

            // Shown when the greeting is marked as the viewer's or when its sender is the viewer.
            deleteButton.SetActive(info.IsMe || info.SendUser.IsMe);

            var topOffset = messageRoot.offsetMin;
            // message.text was set above, so preferredHeight reflects the new message. For a
            // preferred height of 40, the message area's bottom offset becomes -118 and the row
            // height becomes 118.
            topOffset.y = -message.preferredHeight - 78f;
            messageRoot.offsetMin = topOffset;

            var size = CachedRectTransform.sizeDelta;
            size.y = message.preferredHeight + 78f;

            CachedRectTransform.sizeDelta = size;
        }
    }
}
