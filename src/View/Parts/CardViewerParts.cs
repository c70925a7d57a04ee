/*
 * Shows a card image in a popup. Show adds the popup under the current screen's cache key and
 * shows the loading indicator. It then loads the card texture asynchronously. When the texture
 * arrives, the indicator is hidden, the texture, rarity markers and evolution icon are set, and
 * the popup opens. Background taps close the popup only after OnOpened has set isOpened. OnClosed
 * drops the texture and unloads everything loaded under the CardViewer cache key.
 */
using UnityEngine;
using UnityEngine.UI;
using Product.View.Parts;

namespace Product.View.Parts
{
    public class CardViewerParts : BasePopupParts, UnityEngine.EventSystems.IPointerClickHandler
    {
        /// <summary>The editor wired a tap on the background to OnClickBackground.</summary>
        public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData) { OnClickBackground(); }

        [SerializeField]
        private RawImage cardImage;

        [SerializeField]
        protected GameObject[] rarities;

        [SerializeField]
        protected Image evolutionIcon;

        /// <summary>
        /// Stays false from Show until the base popup calls OnOpened, so taps while the texture is
        /// loading or before OnOpened runs are ignored.
        /// </summary>
        private bool isOpened = false;

        public static void Show(string cardAssetPath, int rarity, bool isEvolution, bool isStudent)
        {
            var popup = ScreenManager.AddParts<CardViewerParts>(ScreenRoot.Popup, "Parts/Common/CardViewerParts", ScreenManager.CurrentScreen.CacheKey);
            popup.isOpened = false;
            popup.backgroundAlpha = 0.5f;
            ScreenManager.ShowLoadingIndicator(true);
            ResourceManager.GetAsync<Texture2D>(cardAssetPath, ResourceCacheKey.CardViewer, (tex) =>
            {
                ScreenManager.HideLoadingIndicator();
                popup.cardImage.texture = tex;
                popup.SetRarity(rarity);
                popup.SetEvolutionIcon(isEvolution, rarity, isStudent);
                // Open is called only after the texture has arrived, so the popup never opens
                // without its card image.
                popup.Open();
            });
        }

        public void OnClickBackground()
        {
            if (!isOpened)
            {
                return;
            }
            // Close runs first, then the flag is cleared, so a second tap before the popup is gone
            // does nothing.
            Close();
            isOpened = false;
        }

        protected override void OnOpened()
        {
            isOpened = true;
        }

        protected override void OnClosed()
        {
            cardImage.texture = null;

            // The card texture and the evolution icon sprite were both loaded under this key, so
            // this one call unloads both.
            ResourceManager.UnloadCache(ResourceCacheKey.CardViewer);
        }

        /// <summary>
        /// One marker is shown per rarity point, from the start of the array. With rarity 3 and
        /// five markers, indices 0 to 2 are active and 3 to 4 are hidden. A rarity of 0 or less
        /// hides them all.
        /// </summary>
        private void SetRarity(int rarity)
        {
            if (rarities == null)
            {
                return;
            }
            for (int i = 0; i < rarities.Length; i++)
            {
                rarities[i].SetActive(i < rarity);
            }
        }

        private void SetEvolutionIcon(bool isEvolution, int rarity, bool isStudent)
        {
            evolutionIcon.gameObject.SetActive(isEvolution);
            if (isEvolution)
            {
                // The icon sprite loads separately from the card texture and is assigned whenever
                // it arrives, which can be after Open.
                var path = PathUtil.GetLargeEvolutionIconPath(rarity,isStudent);
                ResourceManager.GetAsync<Sprite>(path, ResourceCacheKey.CardViewer, (res) =>
                {
                    evolutionIcon.sprite = res;
                });
            }
        }
    }
}
