/*
 * Fills one backlog row with a speaker name and line from a serif command; CachedRectTransform
 * hands back the serialized rect so a list can place the row without a lookup.
 */
using Product.UI.Component;
using Product.View.Model;
using UnityEngine;

namespace Product.View.Parts
{
    public class StoryLogInfoParts : MonoBehaviour
    {
        [SerializeField]
        private RectTransform rectTransform = null;
        [SerializeField]
        private BasicText nameText = null;
        [SerializeField]
        private BasicText serifText = null;

        public RectTransform CachedRectTransform
        {
            get { return rectTransform; }
        }

        public void Initialize(StorySerifCommand info)
        {
            nameText.text = info.Name;
            serifText.text = info.Serif;
        }
    }
}
