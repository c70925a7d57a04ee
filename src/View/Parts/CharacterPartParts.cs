/*
 * Fills a character card with a portrait, a name and a name label tinted by the character's belong
 * type. The card can be filled from dormitory data or from story-chapter data. Both public Setup
 * overloads reduce their info to an asset path, a name and a belong type, pass these to the
 * color-based Setup, and then set the portrait tint.
 */
using Product.View.Model;
using Product.UI.Component;
using UnityEngine;
using UnityEngine.UI;

namespace Product.View.Parts
{
    public class CharacterPartParts : MonoBehaviour
    {
        [SerializeField]
		private BasicText characterName;

	    [SerializeField]
	    private Image nameLabel;

	    [SerializeField]
	    private Image characterImage;

	    protected Image NameLabel
        {
            get { return nameLabel; }
        }

	    public void Setup(DormitoryYokaiInfo info)
	    {
		    Setup(info.AssetPath, info.Name, info.GetProfileInfo().Belong);
		    // This runs after the shared Setup, which resets the portrait to white, so the gray
		    // tint for an absent dormitory character is not overwritten.
		    characterImage.color = info.IsExist == true
			    ? Color.white
			    : ViewConst.GrayOutColor;
	    }

	    public void Setup(StoryCharacterChapterInfo info)
	    {
		    Setup(info.AssetPath, info.Name, info.BelongType);
		    characterImage.color = Color.white;
	    }

        protected void Setup(string assetPath, string charaName, Color nameLabelColor)
        {
		    characterImage.color = Color.white;
		    // Loaded synchronously under the current screen's cache key.
		    characterImage.sprite 	= ResourceManager.GetSync<Sprite>(assetPath, ScreenManager.CurrentScreen.CacheKey);
		    characterName.text 			= charaName;
		    nameLabel.color 				= nameLabelColor;
	    }

        private void Setup(string assetPath, string charaName, Product.DM.CharacterBelongType belong)
        {
            // The belong type is converted to a label color through ToBelongTypeColor.
            Setup(assetPath, charaName, belong.ToBelongTypeColor());
        }
    }
}
