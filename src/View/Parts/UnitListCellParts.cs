/*
 * Draws one unit cell in a list and routes its taps. ResetView stores the unit, the selection mode
 * and the click callback, sets up the thumbnail and status icons, and greys the button for
 * same-card or over-cost units. It also subscribes to the unit's index changes so the selection
 * mark stays current. A tap passes the stored unit to the callback, and a long tap opens a popup
 * with its status and skill list. Clear removes the grey and the index subscription, so call it
 * before the cell is given another unit.
 */
using System;
using UnityEngine;
using Product.View.Model;
using Product.UI.Component;

namespace Product.View.Parts
{
	public class UnitListCellParts : MonoBehaviour
	{
        //----------------------------------------
		// フィールド
		//----------------------------------------
        [SerializeField]
        private CardThumbnailParts thumbnail;

        [SerializeField]
        private BasicButton thumbnailButton;

        [SerializeField]
        private GameObject isDeckIcon;

        [SerializeField]
        private GameObject isSwitchIcon;

        [SerializeField]
        private GameObject isSameCardIcon;

        [SerializeField]
        private GameObject isCostOverIcon;

        [SerializeField]
        private GameObject selectedSingleIcon;

        [SerializeField]
        private GameObject selectedMultiIcon;

        [SerializeField]
        private BasicText selectedMultiText;

        [SerializeField]
        private GameObject possibleEvolutionText;

        /// <summary>
        /// Filled on first use of CachedRectTransform.
        /// </summary>
        private RectTransform cachedRectTransform;

        private UnitListInfo info;

        private bool isSingleSelect;

        private Action<UnitListInfo> onClick;

        //----------------------------------------
        // プロパティ
        //----------------------------------------
        public RectTransform CachedRectTransform { get { return cachedRectTransform ?? (cachedRectTransform = transform as RectTransform); } }


        //----------------------------------------
		// パブリック
		//----------------------------------------
        public void ResetView(UnitListInfo info, bool isSingleSelect, bool isActiveInDeck, Action<UnitListInfo> onClick)
        {
            this.info = info;
            this.isSingleSelect = isSingleSelect;
            this.onClick = onClick;

            thumbnail.Setup(info.ThumbnailAssetPath, info.Lv, info.Rarity, info.IsEvolution, !info.IsYokai);
            // The deck icon needs both the caller's flag and the unit's own IsInDeck.
            isDeckIcon.SetActive(isActiveInDeck && info.IsInDeck);
            isSameCardIcon.SetActive(info.IsSameCard);
            // The same-card icon wins: the cost-over icon is hidden whenever the same-card icon is
            // shown.
            isCostOverIcon.SetActive(!info.IsSameCard && info.IsCostOver);
            isSwitchIcon.SetActive(info.IsSwitch);

            thumbnailButton.IsGray = info.IsSameCard || info.IsCostOver;
            // Drawn once from the current index, then redrawn by the handler each time the index
            // changes.
            UpdateSelectedText(info.Index.Value);
            info.SetIndexUpdateHandler(UpdateSelectedText);

            // Only a UnitEvolutionListInfo can show the evolvable label; other info types hide it.
            var evolutionInfo = info as UnitEvolutionListInfo;
            possibleEvolutionText.SetActive(evolutionInfo != null && evolutionInfo.IsValidEvolution);
        }

        /// <summary>
        /// Both listeners are added once here, while ResetView only swaps the stored info and
        /// callback, so a reused cell taps through to its newest data.
        /// </summary>
        void Awake()
        {
            // The editor wired the thumbnail button: a tap to OnClick, a long tap to OnLongTap.
            thumbnailButton.ClickHandler.AddListener(OnClick); thumbnailButton.LongTapHandler.AddListener(OnLongTap);
        }

        public void OnClick()
        {
            onClick.SafeInvoke(info);
        }
        
        public void Clear()
        {
            thumbnailButton.IsGray = false;
            info.RemoveIndexUpdateHander();
        }

        public void OnLongTap()
        {
            PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.ShowCloseButton, new IPopup[] { new CardStatusContent(info), new CardSkillListContent(info.Skills) });
        }

        //----------------------------------------
		// プライベート
		//----------------------------------------

        private void UpdateSelectedText(int index)
        {
            // An index of 0 or less means unselected. Single mode shows a plain mark, while multi
            // mode shows a badge with the index, so index 3 reads "3".
            var isSelected = index > 0;
            selectedSingleIcon.SetActive(isSelected && isSingleSelect);
            selectedMultiIcon.SetActive(isSelected && !isSingleSelect);

            // The number is written only while the multi badge is active.
            if (selectedMultiIcon.activeSelf)
            {
                selectedMultiText.text = index.ToString();
            }
        }
    }
}
