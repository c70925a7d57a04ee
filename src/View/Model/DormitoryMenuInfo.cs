/*
 * Holds one dormitory menu entry: an asset path, a DicKey, a font size, an enabled flag and the
 * Action to run on click. Every value is fixed when the object is built.
 */
using System;

using Product.UI.Component;

namespace Product.View.Model
{
    public class DormitoryMenuInfo
    {
        public DormitoryMenuInfo(string assetPath, string dickey, FontSizeType fontSize, bool isEnabled, Action onClick)
        {
            AssetPath = assetPath;
            DicKey = dickey;
            FontSize = fontSize;
            IsEnabled = isEnabled;
            OnClick = onClick;
        }

        #region --- property ---

        public string AssetPath { get; private set; }

        public string DicKey { get; private set; }

        public FontSizeType FontSize { get; private set; }

        public bool IsEnabled { get; private set; }

        public Action OnClick { get; private set; }

        #endregion
    }
}
