/*
 * Shows the extra cell that the unit list puts at grid index 0 for a remove action. ResetView
 * stores the click action and sets the enabled, grey and selected-frame state, and OnClick
 * forwards taps to that action. The list's card-selection callback can also reach UnSelected, and
 * Clear ungreys the button before the cell is pooled.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Product.View.Model;
using Product.UI.Component;

namespace Product.View.Parts
{
    /// <summary>
    /// ユニット一覧リムーブセルパーツ
    /// </summary>
    public class UnitListRemoveCellParts : MonoBehaviour
    {
        [SerializeField]
        private BasicButton button;
        [SerializeField]
        private GameObject selectedFrame;

        private RectTransform cachedRectTransform = null;
        private Action onClick = null;

        // The editor wired the button to OnClick.
        void Awake() { button.ClickHandler.AddListener(OnClick); }

        public RectTransform CachedRectTransform
        {
            get
            {
                return cachedRectTransform ?? (cachedRectTransform = transform as RectTransform);
            }
        }

        public void ResetView(Action onClick, bool isActive, bool isSelected)
        {
            this.onClick = onClick;
            
            button.IsEnabled = isActive;
            button.IsGray = !isActive;
            
            selectedFrame.SetActive(isSelected);
        }

        public void UnSelected(UnitListInfo selectedUnit)
        {
            // The unit argument is ignored; only a cell whose selected frame is showing is
            // re-enabled and unmarked.
            if (selectedFrame.activeSelf)
            {
                button.IsEnabled = true;
                button.IsGray = false;
            
                selectedFrame.SetActive(false);
            }
        }
        
        public void OnClick()
        {
            onClick.SafeInvoke();            
        }
        
        public void Clear()
        {
            button.IsGray = false;
        }
    }
}
