/*
 * Shows a block of info text and sets its own RectTransform height to the text's preferred height,
 * exposing that height for the caller's layout.
 */
using UnityEngine;
using Product.UI.Component;

namespace Product.View.Parts
{
    public class DeviceLinkCreateCodeInfoParts : MonoBehaviour
    {
        [SerializeField]
        private BasicText infoText;

        private RectTransform cachedRectTransform;

        public float Height { get; private set; }

        public RectTransform CachedRectTransform
        {
            get
            {
                return cachedRectTransform ?? (cachedRectTransform = transform as RectTransform);
            }
        }

        public void Initialize(string text)
        {
            infoText.text = text;
            // Marking the text dirty before reading preferredHeight lets the measured height
            // reflect the new string.
            infoText.SetAllDirty();
            Height = infoText.preferredHeight;
            var sizeDelta = CachedRectTransform.sizeDelta;
            sizeDelta.y = Height;
            CachedRectTransform.sizeDelta = sizeDelta;
        }
    }
}
