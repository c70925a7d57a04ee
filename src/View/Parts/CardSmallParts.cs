/*
 * Small card thumbnail that keeps the base class's sprite logic, exposes the thumbnail image, and
 * uses its own empty image.
 */
using UnityEngine.UI;

namespace Product.View.Parts
{
    public class CardSmallParts : CardThumbnailParts
    {
        public Image Card
        {
            get { return thumbnail; }
        }

        protected override string EmptyImagePath
        {
            get
            {
                return "ui_unit|empty_frame_ll";
            }
        }

        /// <summary>
        /// This forwards with level 0, and isStudent defaults to false.
        /// </summary>
        public void Setup(string assetPath, int rarity = 0, bool isEvolution = false, bool isStudent = false)
        {
            Setup(assetPath, 0, rarity, isEvolution, isStudent);
        }
    }
}
