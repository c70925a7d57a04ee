/*
 * Shows one help entry title in a list cell, and a tap opens that entry in a notification popup
 * with a close button and no frame.
 */
using Product.UI.Component;
using Product.View.Model;
using UnityEngine;

namespace Product.View.Parts
{
    public class HelpListCellParts : MonoBehaviour
    {
        [SerializeField] private BasicText titleText;
        [SerializeField] private BasicButton cellButton;

        // The editor wired the cell button to OnClick.
        void Awake() { cellButton.ClickHandler.AddListener(OnClick); }

        private HelpInfo info;
        public void ResetView(HelpInfo info)
        {
            this.info = info;
            // ResetView must run before OnClick, because the popup receives the stored info.
            titleText.text = info.Title;
        }

        public void OnClick()
        {
            PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.ShowCloseButton | CommonPopupAttr.HideFrame, new NotificationContent(info));
        }
        
        private RectTransform cachedRectTransform;
        /// <summary>
        /// Casts the transform on first access and reuses the result after that.
        /// </summary>
        public RectTransform CachedRectTransform => this.cachedRectTransform ?? (this.cachedRectTransform = this.transform as RectTransform);
    }
}
