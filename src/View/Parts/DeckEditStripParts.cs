/*
 * Shows one card as a tappable strip in deck editing. Setup stores the card and a callback, sets
 * the badges, switch frame and tint from the card's flags and the selected state, and then fills
 * the inner strip. A tap passes the stored card, which may be null, to the callback, and a long
 * tap opens a status and skill popup.
 */
using UnityEngine;
using System;
using Product.UI.Component;
using Product.View.Model;
using UnityEngine.UI;

namespace Product.View.Parts
{
    public class DeckEditStripParts : MonoBehaviour
    {
        [SerializeField]
        CardStripParts stripParts;
        [SerializeField]
        Image stripImage;
        [SerializeField]
        GameObject costOverObj;
        [SerializeField]
        GameObject sameCardObj;
        [SerializeField]
        GameObject switchFrame;
        [SerializeField]
        BasicButton button;

        private DeckCardInfo cardInfo;
        private Action<DeckCardInfo> onSelectedCard;

        // The editor wired the strip's button: a tap to OnClick, a long tap to OnLongTap.
        void Awake() { button.ClickHandler.AddListener(OnClick); button.LongTapHandler.AddListener(OnLongTap); }
        
        /// <summary>
        /// コマンドボタンのコールバック
        /// </summary>
        public void OnClick()
        {
            // This is called even for a blank slot, where the stored card is null.
            onSelectedCard.SafeInvoke(cardInfo);
        }

        public void OnLongTap()
        {
            // Blank slots and cards without status data open no popup.
            if (cardInfo == null || cardInfo.statusInfo == null)
            {
                return;
            }
            PopupBaseParts.Create
                (ScreenRoot.Popup
                    , CommonPopupAttr.ShowCloseButton
                    ,new CardStatusContent(cardInfo.statusInfo)
                    ,new CardSkillListContent(cardInfo.statusInfo.Skills));
        }

        public void Setup(DeckCardInfo cardInfo, DeckEditModel.SelectedState selectedState, Action<DeckCardInfo> onSelectedCard, bool isStudent = true)
        {
            this.cardInfo = cardInfo;
            this.onSelectedCard = onSelectedCard;

            // Badges only appear while a list card is selected; if a card is both the same card
            // and over cost, only the same-card badge is shown.
            if (selectedState == DeckEditModel.SelectedState.SelectedListCard)
            {
                sameCardObj.SetActive(cardInfo != null && cardInfo.IsSameCard);
                costOverObj.SetActive(cardInfo != null && !cardInfo.IsSameCard && cardInfo.IsCostOver);
            }
            else
            {
                costOverObj.SetActive(false);
                sameCardObj.SetActive(false);
                switchFrame.SetActive(false);
            }
            // In both selected states, the switch frame marks valid cards that are not themselves
            // the selected card.
            if (selectedState == DeckEditModel.SelectedState.SelectedListCard ||
                selectedState == DeckEditModel.SelectedState.SelectedDeckCard)
            {
                switchFrame.SetActive(cardInfo != null && cardInfo.IsValid && !cardInfo.IsSelected);
            }

            // Null and invalid cards are tinted gray.
            stripImage.color = cardInfo != null && cardInfo.IsValid ? Color.white : ViewConst.GrayOutColor;

            if (cardInfo == null)
            {
                stripParts.Setup(string.Empty, 0, 0,false, true);
                return;
            }
            
            stripParts.Setup(cardInfo.StripCardPath, cardInfo.Level, cardInfo.Rarity, cardInfo.IsEvolution, isStudent);
        }
    }
}
