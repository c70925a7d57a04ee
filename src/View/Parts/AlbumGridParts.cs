/*
 * Lays out one row of album cards from a two-dimensional array: the first index picks the row and
 * the second matches each cell's position. A null entry hides its cell, so a partly filled row
 * shows only its cards.
 */
using System;
using Product.View.Model;
using UnityEngine;

namespace Product.View.Parts
{
    /// <summary>
    /// アルバムグリッドパーツ
    /// </summary>
    public class AlbumGridParts : MonoBehaviour
    {
        [SerializeField] private AlbumCardParts[] cardParts;
        

        private CanvasGroup cachedCanvasGroup;
        /// <summary>
        /// Fetches the CanvasGroup on first use and reuses it afterwards.
        /// </summary>
        public CanvasGroup CachedCanvasGroup => cachedCanvasGroup ?? (cachedCanvasGroup = GetComponent<CanvasGroup>());

        public void ResetView(int cardListIndex, AlbumListCardInfo[,] cardList, Action<AlbumListCardInfo> onClickCard,
            Action<AlbumListCardInfo> onLongTapCard)
        {
            for (int i = 0; i < cardParts.Length; i++)
            {
                var card = cardParts[i];

                bool activeCard = cardList[cardListIndex, i] != null;
                card.gameObject.SetActive(activeCard);
                if (!activeCard)
                {
                    continue;
                }
                card.ResetView(cardList[cardListIndex, i], onClickCard, onLongTapCard);
            }
        }

        public void Clear()
        {
            for (int i = 0; i < cardParts.Length; i++)
            {
                // Each cell unbinds its info so no row keeps handlers after clearing.
                cardParts[i].Clear();
            }
        }
    }
}
