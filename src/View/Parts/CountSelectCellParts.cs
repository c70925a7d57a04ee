/*
 * Draws one row of the count list. ResetView binds a CountSelectInfo and a selection callback,
 * then draws the count text. A selected row gets white text and a toggled background, and an
 * unselected row gets gray text. The row also subscribes to the info's selection changes, so it
 * redraws when the selection moves. A tap passes the bound info to the callback, and Clear removes
 * the subscription when the cell is recycled.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using Product.View.Model;
using Product.UI.Component;

namespace Product.View.Parts
{
	/// <summary>
	/// 数量選択用
	/// </summary>
    public class CountSelectCellParts : MonoBehaviour, IPointerClickHandler
    {
        public void OnPointerClick(PointerEventData eventData) { OnClick(); }

        [SerializeField]
        private NoneToggleTransition backgroundToggle;

        [SerializeField]
        private BasicText countText;

        private CountSelectInfo info;
        private Action<CountSelectInfo> onSelectedCount;

        private RectTransform cachedRectTransform;
        public RectTransform CachedRectTransform
        {
            // Cast once on first access and cached.
            get { return cachedRectTransform ?? (cachedRectTransform = transform as RectTransform); }
        }

        public void ResetView(CountSelectInfo info, Action<CountSelectInfo> onSelectedCount)
        {
            this.info = info;
            this.onSelectedCount = onSelectedCount;

            countText.text = info.CountText;
            countText.ColorType = info.IsSelected ? FontColorType.White : FontColorType.Gray;
            backgroundToggle.OnValueChange(info.IsSelected);
            // This handler ties the cell to the info until Clear calls RemoveHander.
            // CountSelectParts calls Clear before returning the cell to the pool.
            info.AddChangeSelectedHandler((isSelected) =>
            {
                countText.ColorType = isSelected ? FontColorType.White : FontColorType.Gray;
                backgroundToggle.OnValueChange(isSelected);
            });
        }

        public void OnClick()
        {
            onSelectedCount.SafeInvoke(info);
        }

        public void Clear()
        {
            info.RemoveHander();
        }
    }
}
