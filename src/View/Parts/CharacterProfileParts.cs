/*
 * Shows a character profile from an ICharacterProfileInfo: name, kana, cv text, portrait, title
 * and value rows, and description. Initialize copies these fields into the UI and keeps the info.
 * The pose button later uses that stored info to open a popup built from its pose info.
 */
using Product.View.Model;
using Product.UI.Component;
using UnityEngine;

namespace Product.View.Parts
{
    /// <summary>生徒/カードプロフィール用パーツ</summary>
    public class CharacterProfileParts : MonoBehaviour
    {
	    [SerializeField]
	    private BasicText characterName;

	    [SerializeField]
	    private BasicText characterNameKana;

	    [SerializeField]
	    private BasicText cv;

	    [SerializeField]
	    private UnityEngine.UI.Image characterImage;

	    [SerializeField]
	    private BasicText[] title;

        [SerializeField]
        private BasicText[] data;

	    [SerializeField]
	    private BasicText description;

	    [SerializeField]
	    private BasicButton poseButton;

        private ICharacterProfileInfo info;

	    // The editor wired the pose button to OnClickPose.
	    void Awake() { poseButton.ClickHandler.AddListener(OnClickPose); }

	    public void Initialize(ICharacterProfileInfo info)
	    {
		    characterName.text	= info.Name;
		    characterNameKana.text	= info.Kana;
		    cv.text	= info.Cv;
		    ResourceManager.LoadSync<Sprite>(info.AssetPath, ScreenManager.CurrentScreen.CacheKey);
		    characterImage.sprite = ResourceManager.GetSync<Sprite>(info.AssetPath, ScreenManager.CurrentScreen.CacheKey);

        	// Each DataList entry fills one row: A becomes the title's dictionary key and B the
        	// data text. The title and data arrays need at least DataList.Length elements. Rows
        	// beyond that count keep their earlier content.
        	for (var i = 0; i < info.DataList.Length; i++)
	        {
        		title[i].DicKey		= info.DataList[i].A;
        		data[i].text		= info.DataList[i].B;
	        }

		    description.text 	= info.Description;

            // OnClickPose reads this stored info, so the pose button relies on Initialize having
            // run first.
            this.info = info;
	    }

	    /// <summary>ポーズ表示</summary>
	    public void OnClickPose()
	    {
		    // Pose info is requested under the current screen's cache key at tap time and shown in
		    // a popup that has a close button.
		    PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.ShowCloseButton,
					    new CharacterPosePopupContent(info.GetPoseInfo(ScreenManager.CurrentScreen.CacheKey)));
	    }
    }
}
