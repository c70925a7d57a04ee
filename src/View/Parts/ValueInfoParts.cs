/*
 * Shows one ValueInfo as a selectable button whose text color and sprite follow the value's
 * IsSelected state. ResetView binds the part to a value, subscribes to selection changes only for
 * selectable values and applies the current state at once. A click passes the bound value to the
 * caller's action.
 */
using System;
using Product.DM;
using Product.UI.Component;
using Product.View.Model;
using UnityEngine;
using UnityEngine.UI;

namespace Product.View.Parts
{
    public class ValueInfoParts : MonoBehaviour
    {
        [SerializeField]
        private BasicButton button;
        [SerializeField]
        private Image buttonImage;
        [SerializeField]
        private BasicText buttonText;

        private ValueInfo info;
        private RectTransform cachedRectTransform;
        private Action<ValueInfo> onClickAction;

        public RectTransform CachedRectTransform
        {
            get
            {
                return cachedRectTransform ?? (cachedRectTransform = transform as RectTransform);
            }
        }

        public ValueInfo Info
        {
            get { return info; }
        }

        // The editor wired the button to OnClick.
        private void Awake()
        {
            button.ClickHandler.AddListener(OnClick);
        }

        public void ResetView(ValueInfo info, Action<ValueInfo> onClickAction)
        {
            this.info = info;
            // Clearing the value's handlers before subscribing keeps repeated ResetView calls on
            // the same value from adding OnValueChange more than once.
            this.info.IsSelected.RemoveAllHandler();
            if (info.IsSelectable)
            {
                this.info.IsSelected.AddHandler(OnValueChange);
            }
            this.onClickAction = onClickAction;
            // Non-selectable values still get their look set once here, just without later
            // updates.
            OnValueChange(info.IsSelected.Value);
        }

        public void OnClick()
        {
            onClickAction.SafeInvoke(info);
        }

        private void OnValueChange(bool isSelected)
        {
            // Gray is turned off while the sprite and text color change and OverwriteGraphicInfo
            // runs, and is then set from IsSelectable, so a non-selectable value always ends gray.
            button.IsGray = false;

            if (isSelected)
            {
                buttonText.ColorType = FontColorType.White;
                buttonText.DicKey = info.Name;
                buttonImage.sprite =
                    ResourceManager.GetSync<Sprite>(ViewConst.GetAssetBundlePath("ui_common", "number_btn_sel"), ResourceCacheKey.Common);
            }
            else
            {
                buttonText.ColorType = FontColorType.Black;
                buttonText.DicKey = info.Name;
                buttonImage.sprite =
                    ResourceManager.GetSync<Sprite>(ViewConst.GetAssetBundlePath("ui_common", "number_btn_n"), ResourceCacheKey.Common);
            }

            button.CachedGraphicColorGroup.OverwriteGraphicInfo();
            button.IsGray = !info.IsSelectable;
        }
    }
}
