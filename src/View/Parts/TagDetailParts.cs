/*
 * Shows a tag's icon, name and description. The icon loads asynchronously under the current
 * screen's cache key while the texts are set at once, so the name and description can appear
 * before the icon.
 */
using UnityEngine;
using Product.UI.Component;
using Product.View.Model;

namespace Product.View.Parts
{
    public class TagDetailParts : MonoBehaviour
    {
        [SerializeField]
        private UnityEngine.UI.Image tagIcon;
        [SerializeField]
        private BasicText tagName;
        [SerializeField]
        private BasicText tagDescription;

        public void Initialize(TagInfo info)
        {
            ResourceManager.GetAsync<Sprite>(info.ThumbnailAssetPath, ScreenManager.CurrentScreen.CacheKey, sprite =>
            {
                tagIcon.sprite = sprite;
            });
            tagName.text = info.Name;
            tagDescription.text = info.Description;
        }
    }
}
