/*
 * Holds a profile character entry's selection flag in a BindableObject, so views register handlers
 * through this class, and the IsSelected setter writes to it only when the value actually changes.
 */
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// A character entry whose selection state is bindable, so views can listen for changes.
    /// </summary>
    public class MenuUserProfileSelectableCharacterInfo : MenuUserProfileCharacterInfo
    {
        private readonly BindableObject<bool> isSelected;

        public MenuUserProfileSelectableCharacterInfo(CharacterVO vo, bool isSelected)
            : base(vo)
        {
            this.isSelected = new BindableObject<bool>(isSelected);
        }

        public bool IsSelected
        {
            get { return isSelected.Value; }
            set
            {
                // Writing the value it already holds returns early, so setting true twice reaches
                // the bindable once.
                if (isSelected.Value == value)
                {
                    return;
                }
                isSelected.Value = value;
            }
        }

        public void AddSelectedHandler(System.Action<bool> onSelected)
        {
            isSelected.AddHandler(onSelected, false);
        }

        /// <summary>
        /// Takes no handler, so it cannot drop one listener alone; callers re-add any they still
        /// need.
        /// </summary>
        public void RemoveSelectedHandler()
        {
            isSelected.RemoveAllHandler();
        }
    }
}
