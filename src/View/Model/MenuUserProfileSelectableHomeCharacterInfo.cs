/*
 * Extends the selectable character entry with IsOppositeSelected, marking a character already
 * placed on the other home side; CreateEmpty builds the no-character entry from a null VO, never
 * opposite-selected.
 */
using Product.DM;

namespace Product.View.Model
{
    public class MenuUserProfileSelectableHomeCharacterInfo : MenuUserProfileSelectableCharacterPopupInfo
    {
        public MenuUserProfileSelectableHomeCharacterInfo(CharacterVO vo, bool isSelected, bool isOppositeSelected)
            : base(vo, isSelected)
        {
            IsOppositeSelected = isOppositeSelected;
        }

        public bool IsOppositeSelected { get; private set; }

        public static MenuUserProfileSelectableHomeCharacterInfo CreateEmpty(bool isSelected)
        {
            return new MenuUserProfileSelectableHomeCharacterInfo(null, isSelected, false);
        }
    }
}
