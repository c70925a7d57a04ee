/*
 * Draws one card cell of the album grid and turns taps into selection. ResetView sets the card
 * image and the intimacy, selection and icon-card markers from an AlbumListCardInfo. It also binds
 * handlers so the info can later hide the cursor or toggle the icon-card marker, and it keeps the
 * two tap callbacks. Clear unbinds those handlers and drops the info before the cell is reused.
 */
using System;
using Product.View.Model;
using UnityEngine;

namespace Product.View.Parts
{
    /// <summary>
    /// アルバムカードパーツ
    /// </summary>
    public class AlbumCardParts : MonoBehaviour
    {
        [SerializeField] private Product.UI.Component.BasicButton button;

        // The editor wired the card's button: a tap to OnClick (choose the card), a long tap to OnLongTap (its details).
        void Awake() { button.ClickHandler.AddListener(OnClick); button.LongTapHandler.AddListener(OnLongTap); }

        [SerializeField] private CardSmallParts cardParts;
        [SerializeField] private GameObject maxIntimacyIcon;
        [SerializeField] private GameObject selectedCursor;
        [SerializeField] private GameObject iconCardCorsor;

        private AlbumListCardInfo info;
        private Action<AlbumListCardInfo> onClick;
        private Action<AlbumListCardInfo> onLongTap;

        public void ResetView(AlbumListCardInfo info, Action<AlbumListCardInfo> onClickCard,Action<AlbumListCardInfo> onLongTapCard)
        {
            // The last argument is true for student cards.
            cardParts.Setup(info.AssetPath, info.Rarity, info.IsEvolution, !info.IsYokai);
            maxIntimacyIcon.SetActive(info.IsMaxIntimacy);
            selectedCursor.SetActive(info.IsSelected);
            iconCardCorsor.SetActive(info.IsIconCard);
            
            // Binding lets the info change this cell's markers later without another ResetView.
            info.BindHandler(UnSelected, isIconCard => iconCardCorsor.SetActive(isIconCard));

            this.info = info;
            this.onClick = onClickCard;
            this.onLongTap = onLongTapCard;
        }

        public void OnClick()
        {
            // A tap on an already selected card does nothing; otherwise the info is marked
            // selected and the cursor shown before the callback runs.
            if (info.IsSelected)
            {
                return;
            }

            info.UpdateSelected(true);
            selectedCursor.SetActive(true);
            onClick?.Invoke(info);
        }

        public void OnLongTap()
        {
            onLongTap?.Invoke(info);
        }

        public void Clear()
        {
            if (info != null)
            {
                // Without unbinding, the old info could still change this cell's markers after it
                // shows another card.
                info.UnBindHandler();
            }
            info = null;
        }

        private void UnSelected()
        {
            selectedCursor.SetActive(false);
        }
    }
}
