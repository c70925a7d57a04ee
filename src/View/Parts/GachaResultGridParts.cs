/*
 * One cell of the gacha result grid. Initialize treats the result as a point item when info.Card
 * is null: items show a shared background with their own thumbnail and keep the button disabled,
 * while cards show their thumbnail and enable a long tap that reports the card. New results get an
 * animated badge under newBadgeRoot that Update steps each frame and Clear disposes.
 */
using System;
using Product.UI;
using Product.UI.Effect;
using Product.View.Model;
using UnityEngine;
using UnityEngine.UI;

namespace Product.View.Parts
{
    /// <summary>
    /// ガチャ結果のグリッドパーツクラス
    /// </summary>
    public class GachaResultGridParts : MonoBehaviour
    {
        /// <summary>
        /// 背景パス
        /// </summary>
        private static readonly string ItemBackgroundPath = ViewConst.GetAssetBundlePath("ui_gacha", "item_bg");

        /// <summary>
        /// 新着バッジの位置
        /// </summary>
        private static readonly Vector3 NewBadgePosition = new Vector3(-31F, 77F, 0F);

        /// <summary>
        /// 新着バッジのアニメーション名
        /// </summary>
        private static readonly string NewBadgeState = "Default";

        /// <summary>
        /// ボタン
        /// </summary>
        [SerializeField]
        private Product.UI.Component.BasicButton button;

        /// <summary>
        /// アイテム表示イメージ
        /// </summary>
        [SerializeField]
        private Image itemImage;

        /// <summary>
        /// カード表示
        /// </summary>
        [SerializeField]
        private CardSmallParts cardParts;

        /// <summary>
        /// 新着バッジ親
        /// </summary>
        [SerializeField]
        private Transform newBadgeRoot;

        /// <summary>
        /// キャッシュされたRectTransform
        /// </summary>
        private RectTransform cachedRectTransform;

        /// <summary>
        /// カード情報
        /// </summary>
        private CardStatusInfo cardInfo;

        /// <summary>
        /// 長押し時のアクション
        /// </summary>
        private Action<CardStatusInfo> onLongTap;

        /// <summary>
        /// 新着バッジエフェクト
        /// </summary>
        private AnimationEffect newBadgeEffect;

        /// <summary>
        /// キャッシュされたRectTransform
        /// </summary>
        public RectTransform CachedRectTransform
        {
            get
            {
                return this.cachedRectTransform ?? (this.cachedRectTransform = this.GetComponent<RectTransform>());
            }
        }

        /// <summary>
        /// 更新
        /// </summary>
        private void Update()
        {
            if (this.newBadgeEffect == null)
            {
                return;
            }

            this.newBadgeEffect.Update();
        }

        /// <summary>
        /// 長押し時
        /// </summary>
        public void OnLongTap()
        {
            // Sends the card stored by the last card-type Initialize.
            this.onLongTap.SafeInvoke(this.cardInfo);
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="info">ガチャ取得情報</param>
        /// <param name="onLongTap">長押し時アクション</param>
        public void Initialize(GachaAcquiredInfo info, Action<CardStatusInfo> onLongTap)
        {
            // カード or ポイント判定
            var isPoint = info.Card == null;
            // For items the card part gets the item background, rarity 0 and both flags false.
            this.cardParts.Setup(
                isPoint ? ItemBackgroundPath : info.Card.AssetPath,
                isPoint ? 0 : info.Card.Rarity, 
                isPoint ? false : info.Card.IsEvolution,
                isPoint ? false : !info.Card.IsYokai);
            if (isPoint)
            {
                this.itemImage.gameObject.SetActive(true);
                // Only items load an extra thumbnail sprite; card results hide the item image.
                this.itemImage.sprite = ResourceManager.GetSync<Sprite>(
                    info.Item.ThumbnailAssetPath,
                    ScreenManager.CurrentScreen.CacheKey);
            }
            else
            {
                this.itemImage.gameObject.SetActive(false);
            }

            // 新着か
            if (info.IsNew == true)
            {
                // Initialize does not dispose an earlier badge; only Clear releases it.
                this.newBadgeEffect = new AnimationEffect("anim_new|newBadge", ScreenManager.CurrentScreen.CacheKey);
                this.newBadgeEffect.Initialize(this.newBadgeRoot);
                this.newBadgeEffect.TransformSetting(NewBadgePosition, null, null);
                this.newBadgeEffect.Play(NewBadgeState);
            }

            // The button is reset to no listeners and disabled first, so an item cell never reacts
            // to a long tap even if it showed a card before.
            this.button.LongTapHandler.RemoveAllListeners();
            this.button.IsEnabled = false;
            if (isPoint)
            {
                return;
            }

            // Only card results store the info and callback and turn the button back on.
            this.cardInfo = info.Card;
            this.onLongTap = onLongTap;
            this.button.LongTapHandler.AddListener(this.OnLongTap);
            this.button.IsEnabled = true;
        }

        /// <summary>
        /// クリア
        /// </summary>
        public void Clear()
        {
            if (this.newBadgeEffect != null)
            {
                this.newBadgeEffect.Dispose();
                // Update skips cells whose badge has been cleared.
                this.newBadgeEffect = null;
            }
        }
    }
}
