/*
 * Large card image that shows the art in a RawImage texture instead of the base class's sprite.
 * Card textures go under the StrengthenUnit cache key, the empty frame goes under the current
 * screen's key, and the evolution icon uses the large icon path.
 */
using UnityEngine.UI;

namespace Product.View.Parts
{
    /// <summary>
    /// カードフレーム付きの大きいフレームアイコン
    /// </summary>
    public class CardLargeParts : CardThumbnailParts
    {
        [UnityEngine.SerializeField]
        private RawImage cardImage;

        protected override string EmptyImagePath
        {
            get
            {
                // This is the same empty frame path that CardMediumParts uses.
                return "empty_frame_ll|card";
            }
        }

        /// <summary>
        /// This forwards with level 0. Here isStudent defaults to false, whereas the base Setup
        /// defaults it to true.
        /// </summary>
        public void Setup(string assetPath, int rarity = 0, bool isEvolution = false, bool isStudent = false)
        {
            Setup(assetPath, 0, rarity, isEvolution, isStudent);
        }

        /// <summary>
        /// カード画像の設定
        /// </summary>
        protected override void SetThumbnail(string assetPath)
        {
            if (cardImage == null)
            {
                return;
            }
            if (IsEmpty)
            {
                // The empty frame is cached under the current screen's key rather than Common, as
                // the base class does.
                ResourceManager.GetAsync<UnityEngine.Texture>(EmptyImagePath, View.ScreenManager.CurrentScreen.CacheKey, res =>
                {
                    cardImage.texture = res;
                });
            }
            else
            {
                // Unloading the StrengthenUnit cache before each load releases any texture held
                // under that key, including ones loaded by other parts. Only the newest card
                // texture stays cached there.
                ResourceManager.UnloadCache(ResourceCacheKey.StrengthenUnit);
                ResourceManager.GetAsync<UnityEngine.Texture>(assetPath, ResourceCacheKey.StrengthenUnit, res =>
                {
                    cardImage.texture = res;
                });
            }
        }

        /// <summary>
        /// 進化アイコンの設定
        /// </summary>
        protected override void SetEvolutionIcon(bool isEvolution, int rarity, bool isStudent)
        {
            if (evolutionIcon == null)
            {
                return;
            }
            // The icon is hidden for cards that are not evolved, and its sprite is loaded only
            // when the icon is shown.
            evolutionIcon.gameObject.SetActive(isEvolution);
            if (isEvolution)
            {
                var iconPath = PathUtil.GetLargeEvolutionIconPath(rarity, isStudent);
                ResourceManager.GetAsync<UnityEngine.Sprite>(iconPath, ResourceCacheKey.Common, (UnityEngine.Sprite res) =>
                {
                    evolutionIcon.sprite = res;
                });
            }
        }
    }
}
