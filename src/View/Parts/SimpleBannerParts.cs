/*
 * A tappable banner. Set starts loading the sprite asynchronously under the given cache key,
 * resizes the banner at once, and stores the tap callback. A tap runs that callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Product.View.Parts
{
    public class SimpleBannerParts : MonoBehaviour, IPointerClickHandler
    {
        [SerializeField]
        private RectTransform trans;

        [SerializeField]
        private CanvasGroup canvasGroup;

        [SerializeField]
        protected Image banner;

        private Action onClick;

        public CanvasGroup Group
        {
            get { return canvasGroup; }
        }

        public void Set(string path, ResourceCacheKey cacheKey, Vector2 size, Action onClick)
        {
	        // The sprite is assigned whenever the load completes. Until then, the banner keeps
	        // whatever sprite it had before.
	        ResourceManager.GetAsync<Sprite>(path, cacheKey, (sprite) =>
	                {
		            banner.sprite	= sprite;
	                });
            trans.sizeDelta = size;

            this.onClick = onClick;
        }

        public void OnClick()
        {
            onClick.SafeInvoke();
        }

        /// <summary>The editor wired the banner's tap to OnClick.</summary>
        public void OnPointerClick(PointerEventData eventData) { OnClick(); }
    }
}
