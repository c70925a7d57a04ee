/*
 * One stamp icon in the list. Initialize stores the stamp, decides whether it is locked, loads its
 * sprite and draws the favorite icons. OnClick either shows the unlock requirement or passes the
 * stamp to the click handler and then redraws the icons. Only event stamps that have not been
 * gained keep a requirement text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Product.UI.Component;

namespace Product.View.Parts
{
    /// <summary>
    /// スタンプパーツ
    /// </summary>
    public class StampParts : MonoBehaviour
    {
        [SerializeField] private BasicButton button;
        [SerializeField] private Image image;
        [SerializeField] private GameObject favoriteIconOn;
        [SerializeField] private GameObject favoriteIconOff;

        /// <summary>スタンプ情報</summary>
        private View.Model.StampInfo info;
        /// <summary>スタンプ選択時の処理</summary>
        private Action<View.Model.StampInfo> onClick;
        /// <summary>お気に入りのアイコンを配置するかどうか</summary>
        private bool needFavoriteIcon;
        /// <summary>非表示条件の説明文</summary>
        private string unlockDescription;
        /// <summary>Transform</summary>
        private RectTransform cachedRectTransform;

        // The editor wired the button to OnClick.
        void Awake() { button.ClickHandler.AddListener(OnClick); }

        /// <summary>Transform</summary>
        public RectTransform CachedRectTransform {
            get { return cachedRectTransform ?? (cachedRectTransform = transform as RectTransform); }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="info">スタンプ情報</param>
        /// <param name="onClick">選択時の処理</param>
        public void Initialize(View.Model.StampInfo info, Action<View.Model.StampInfo> onClick, bool needFavoriteIcon)
        {
            this.info = info;
            this.onClick = onClick;
            this.needFavoriteIcon = needFavoriteIcon;

            // 表示状態に関するセッティング
            if (info.StampType == DM.StampType.Event)
            {
                // Event stamps are read as EventStampInfo; one that is not yet gained keeps its
                // requirement text and gets a grey button.
                var eventInfo = info as View.Model.EventStampInfo;
                unlockDescription = eventInfo.IsGained ? null : eventInfo.RequireDescription;
                button.IsGray = !eventInfo.IsGained;
            }
            else
            {
                // Both values are reset for non-event stamps, so nothing from an earlier stamp
                // carries over when a pooled part is initialized again.
                unlockDescription = null;
                button.IsGray = false;
            }

            // スタンプ画像をセット
            ResourceManager.GetAsync<Sprite>(info.AssetPath, ResourceCacheKey.Tmp, sprite =>
            {
                // The sprite is loaded asynchronously under the temporary cache key and assigned
                // when the callback fires.
                image.sprite = sprite;
            });

            UpdateView();
        }

        /// <summary>
        /// パーツの見た目を更新
        /// </summary>
        public void UpdateView()
        {
            // At most one of the two icons is active, and both are hidden when needFavoriteIcon is
            // false.
            favoriteIconOn.SetActive(needFavoriteIcon && info.IsFavorite);
            favoriteIconOff.SetActive(needFavoriteIcon && !info.IsFavorite);
        }

        /// <summary>
        /// 押されたとき
        /// </summary>
        public void OnClick()
        {
            // A non-empty requirement text blocks the click: an alert shows that text and the
            // handler is not called. A locked stamp with an empty requirement text stays
            // clickable.
            if (!string.IsNullOrEmpty(unlockDescription))
            {
                PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, unlockDescription, (Action)null, true, true);
                return;
            }

            // UpdateView runs after the handler, so a change to IsFavorite made by the handler
            // appears at once.
            onClick.SafeInvoke(info);
            UpdateView();
        }
    }
}
