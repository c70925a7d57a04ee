using System;
using Product.UI;
using Product.View.Model;
using UnityEngine;

namespace Product.View.Parts
{
    /// <summary>
    /// ギルド入会希望者情報パーツ
    /// </summary>
    public class ApplicantInfoParts : MonoBehaviour
    {
        /// <summary>
        /// カードパーツ
        /// </summary>
        [SerializeField]
        private CardSmallParts cardParts;

        /// <summary>
        /// ユーザー名
        /// </summary>
        [SerializeField]
        private Product.UI.Component.BasicText userName;

        /// <summary>
        /// レベル
        /// </summary>
        [SerializeField]
        private Product.UI.Component.BasicText level;

        /// <summary>
        /// 最終ログイン日時
        /// </summary>
        [SerializeField]
        private Product.UI.Component.BasicText lastLoginAt;

        /// <summary>
        /// お気に入りキャラ
        /// </summary>
        [SerializeField]
        private Product.UI.Component.BasicText favoriteChara;

        /// <summary>
        /// メッセージ
        /// </summary>
        [SerializeField]
        private Product.UI.Component.BasicText message;

        /// <summary>
        /// The prefab's approve and reject buttons, wired in the editor to OnClickApplove and OnClickReject.
        /// </summary>
        [SerializeField]
        private Product.UI.Component.BasicButton approveButton, rejectButton;

        /// <summary>
        /// キャッシュされたRectTransform
        /// </summary>
        private RectTransform cachedRectTransform;

        private void Awake()
        {
            this.approveButton.ClickHandler.AddListener(this.OnClickApplove);
            this.rejectButton.ClickHandler.AddListener(this.OnClickReject);
        }

        /// <summary>
        /// ユーザー情報
        /// </summary>
        private OtherUserInfo info;

        /// <summary>
        /// 承認ボタン押下時アクション
        /// </summary>
        private Action<OtherUserInfo> onApplove;

        /// <summary>
        /// 拒否ボタン押下時アクション
        /// </summary>
        private Action<OtherUserInfo> onReject;

        /// <summary>
        /// キャッシュされたRectTransform
        /// </summary>
        public RectTransform CachedRectTransform
        {
            get { return this.cachedRectTransform ?? (this.cachedRectTransform = this.transform as RectTransform); }
        }

        /// <summary>
        /// 再設定
        /// </summary>
        /// <param name="info">ユーザー情報</param>
        /// <param name="onApplove">承認押下時</param>
        /// <param name="onReject">拒否押下時</param>
        public void ResetView(OtherUserInfo info, Action<OtherUserInfo> onApplove, Action<OtherUserInfo> onReject)
        {
            this.info = info;
            this.onApplove = onApplove;
            this.onReject = onReject;

            this.cardParts.Setup(
                this.info.ProfileCardStatus.AssetPath,
                this.info.ProfileCardStatus.Rarity,
                this.info.ProfileCardStatus.IsEvolution,
                !this.info.ProfileCardStatus.IsYokai);
            this.userName.text = this.info.TotalName;
            this.level.text = this.info.Level.ToString();
            this.lastLoginAt.text = this.info.LastLoginAt;
            // FavoriteCharacter must not be null here, since its Name is read directly.
            this.favoriteChara.text = this.info.FavoriteCharacter.Name;
            this.message.text = this.info.Message;
        }

        /// <summary>
        /// 承認ボタン押下時
        /// </summary>
        public void OnClickApplove()
        {
            // Both buttons pass back the user given in the latest ResetView.
            this.onApplove.SafeInvoke(this.info);
        }

        /// <summary>
        /// 拒否ボタン押下時
        /// </summary>
        public void OnClickReject()
        {
            this.onReject.SafeInvoke(this.info);
        }
    }
}
