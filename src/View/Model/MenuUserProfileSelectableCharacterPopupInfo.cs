using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// A character entry of the selection popup: it remembers whether it was the saved choice when
    /// the popup was built, apart from the live selection.
    /// </summary>
    public class MenuUserProfileSelectableCharacterPopupInfo : MenuUserProfileSelectableCharacterInfo
    {
        public MenuUserProfileSelectableCharacterPopupInfo(CharacterVO vo, bool isSelected)
            : base(vo, isSelected)
        {
            IsCurrentSetting = isSelected;
        }

        /// <summary>
        /// 現在の設定か (ポップアップを開いた時点の選択)
        /// </summary>
        public bool IsCurrentSetting { get; private set; }
    }
}
