/*
 * Adds a bindable selection flag to a background entry so views can subscribe to its changes
 * through AddSelectedHandler.
 */
using Product.DM;

namespace Product.View.Model
{
    public class MenuUserProfileBackgroundSelectableInfo: MenuUserProfileBackgroundInfo
    {
        private readonly BindableObject<bool> isSelected;

        public MenuUserProfileBackgroundSelectableInfo(BackgroundVO vo, bool isSelected)
            : base(vo)
        {
            this.isSelected = new BindableObject<bool>(isSelected);
        }

        public bool IsSelected
        {
            get { return isSelected.Value; }
            set
            {
                // Equal values return early, so the bindable is written only on a real change.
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

        public void RemoveSelectedHandler()
        {
            // Clears every handler on the flag, not only one added by a given caller.
            isSelected.RemoveAllHandler();
        }
    }
}
