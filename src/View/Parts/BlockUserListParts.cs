/*
 * One row of the block list. ResetView fills the card thumbnail, name, level, guild name and last
 * login from a GuildUserInfo and stores the release callback; the release button passes the stored
 * user to that callback. The separator line is hidden on the last row.
 */
using System;
using Product.UI;
using Product.View.Model;
using UnityEngine;

namespace Product.View.Parts
{
    /// <summary>
    /// ブロックユーザーリストパーツ
    /// </summary>
    public class BlockUserListParts : MonoBehaviour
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
        /// ギルド名
        /// </summary>
        [SerializeField]
        private Product.UI.Component.BasicText guildName;

        /// <summary>
        /// 最終ログイン日時
        /// </summary>
        [SerializeField]
        private Product.UI.Component.BasicText lastLoginAt;

        /// <summary>
        /// ライン
        /// </summary>
        [SerializeField]
        private GameObject lineParts;

        /// <summary>
        /// The prefab's release button, wired in the editor to OnClickReleaseBlock.
        /// </summary>
        [SerializeField]
        private Product.UI.Component.BasicButton releaseButton;

        /// <summary>
        /// キャッシュされたRectTransform
        /// </summary>
        private RectTransform cachedRectTransform;

        private void Awake()
        {
            // Added once per instance; ResetView only swaps the stored info and callback, so a
            // reused row reports its current user.
            this.releaseButton.ClickHandler.AddListener(this.OnClickReleaseBlock);
        }

        /// <summary>
        /// ユーザー情報
        /// </summary>
        private GuildUserInfo info;

        /// <summary>
        /// 解除時アクション
        /// </summary>
        private Action<GuildUserInfo> onReleaseBlock;

        /// <summary>
        /// キャッシュされたRectTransform
        /// </summary>
        public RectTransform CachedRectTransform
        {
            // Caches the cast on first access; it stays null if the object has no RectTransform.
            get { return this.cachedRectTransform ?? (this.cachedRectTransform = this.transform as RectTransform); }
        }

        /// <summary>
        /// 再設定
        /// </summary>
        /// <param name="info">ユーザー情報</param>
        /// <param name="onReleaseBlock">解除押下時</param>
        /// <param name="isLast">最後の項目か</param>
        public void ResetView(GuildUserInfo info, Action<GuildUserInfo> onReleaseBlock, bool isLast)
        {
            this.info = info;
            this.onReleaseBlock = onReleaseBlock;

            // The fourth argument is the inverse of IsYokai.
            this.cardParts.Setup(
                this.info.ProfileCardStatus.AssetPath,
                this.info.ProfileCardStatus.Rarity,
                this.info.ProfileCardStatus.IsEvolution,
                !this.info.ProfileCardStatus.IsYokai);
            this.userName.text = this.info.TotalName;
            this.level.text = this.info.Level.ToString();
            this.guildName.text = this.info.GuildName;
            this.lastLoginAt.text = this.info.LastLoginAt;
            this.lineParts.SetActive(!isLast);
        }

        /// <summary>
        /// 解除ボタン押下時
        /// </summary>
        public void OnClickReleaseBlock()
        {
            // Passes the info from the latest ResetView.
            this.onReleaseBlock.SafeInvoke(this.info);
        }
    }
}
