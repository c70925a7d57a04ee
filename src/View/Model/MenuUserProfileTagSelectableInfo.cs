/*
 * Builds one row of the tag picker, either from a TagVO or, when none is given, as the no-tag
 * entry. IsSelected is the live bindable choice, while IsCurrentSetting is the last committed one,
 * changed from the selection only by UpdateCurrent.
 */
using Product.DM;

namespace Product.View.Model
{
    public class MenuUserProfileTagSelectableInfo
    {
        private readonly TagInfo tagInfo;
        private readonly BindableObject<bool> isSelected;

        private bool isCurrentSetting;

        public MenuUserProfileTagSelectableInfo(bool isCurrentSelected, TagVO vo = null)
        {
            IsNotSetInfo = (vo == null);
            // For the no-tag entry tagInfo is null, so Id, Description, ThumbnailAssetPath and
            // IsGained must not be read on it.
            tagInfo = IsNotSetInfo ? null : new TagInfo(vo);
            IsNew = !IsNotSetInfo && tagInfo.IsNew;
            isSelected = new BindableObject<bool>(isCurrentSelected);
            IsCurrentSetting = isCurrentSelected;
            // Name is the placeholder text for the no-tag entry, the tag's own name once gained,
            // and a not-yet-gained label otherwise.
            Name = IsNotSetInfo ? Localizer.Localize("UI_TITLE_NO_TAG_PLACEHOLDER") : tagInfo.IsGained ? tagInfo.Name : Localizer.Localize("UI_BUTTON_NOT_GET_TAG");
        }

        public bool IsNotSetInfo { get; private set; }

        public int Id { get { return tagInfo.Id; } }

        public string Name { get; private set; }

        public string Description { get { return tagInfo.Description; } }

        public string ThumbnailAssetPath { get { return tagInfo.ThumbnailAssetPath; } }

        public bool IsGained { get { return tagInfo.IsGained; } }

        public bool IsNew { get; private set; }

        public bool IsSelected
        {
            get { return isSelected.Value; }
            set
            {
                if (isSelected.Value == value)
                {
                    return;
                }
                isSelected.Value = value;
            }
        }

        public bool IsCurrentSetting { get; private set; }

        public void UpdateCurrent()
        {
            IsCurrentSetting = isSelected.Value;
        }

        public void Read()
        {
            // Clears the new mark on this entry only.
            IsNew = false;
        }

        public void AddSelectedHandler(System.Action<bool> onSelected)
        {
            isSelected.AddHandler(onSelected, false);
        }

        public void RemoveSelectedHandler()
        {
            isSelected.RemoveAllHandler();
        }
    }
}
