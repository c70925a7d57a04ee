/*
 * Shows one guild user tag as an icon and a label sized to fit the text. Tapping the tag opens a
 * popup with the tag's details. Setup hides the root for a null tag and stops there. Otherwise it
 * stores the tag, loads the icon asynchronously and resizes the root from the icon and the label
 * widths.
 */
using Product.UI.Component;
using Product.View.Model;
using UnityEngine;
using UnityEngine.UI;

namespace Product.View.Parts
{
    /// <summary>
    /// ギルドのユーザタグ
    /// </summary>
    public class GuildUserTagParts : MonoBehaviour
    {
        [SerializeField] private RectTransform root;
        [SerializeField] private Image tagIcon;
        [SerializeField] private BasicText tagName;
        [SerializeField] private BasicButton tagButton;
        
        private TagInfo tagInfo;

        // The editor wired the tag's button to OnClick.
        private void Awake()
        {
            tagButton.ClickHandler.AddListener(OnClick);
        }

        public void Setup(TagInfo tagInfo)
        {
            // A null tag hides the whole tag and leaves the stored tagInfo untouched.
            root.gameObject.SetActive(tagInfo != null);

            if (tagInfo == null)
            {
                return;
            }

            this.tagInfo = tagInfo;
            
            // The sprite arrives later in the callback. The size calculation below uses the icon's
            // existing rect, not the sprite.
            ResourceManager.GetAsync<Sprite>(tagInfo.ThumbnailAssetPath, ScreenManager.CurrentScreen.CacheKey, sp =>
                                                                   {
                                                                       tagIcon.sprite = sp;
                                                                   });
            
            tagName.text = tagInfo.Name;

            // 大きさが決まったら、大きさを再計算する(ラベルが可変長なので
            root.sizeDelta = new Vector2(
                                   tagIcon.rectTransform.sizeDelta.x + 4.0f + tagName.preferredWidth,
                                   root.sizeDelta.y
                                  );
                        
            // Sets x to half the new width, for example 72 for a width of 144, so the position
            // follows the label length.
            root.anchoredPosition = new Vector2(
                                          root.sizeDelta.x * 0.5f,
                                          root.anchoredPosition.y
                                         );
        }

        public void OnClick()
        {
            // Nothing opens until Setup has stored a non-null tag.
            if (tagInfo == null)
            {
                return;
            }
            
            PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.ShowCloseButton, new TagDetailContent(this.tagInfo));
        }
    }
}
