/*
 * Fills a deck summary from a DeckQuestInfo by setting each main-student strip, sub-student strip
 * and yokai thumbnail slot from the card at the same index. The slot counts come from the
 * serialized arrays, not from the deck. A slot is shown blank, with an empty path and zero level
 * and rarity, when its deck list is empty or its entry is null. Student strips and yokai
 * thumbnails differ only in the last flag passed to Setup for real cards: true for students and
 * false for yokai.
 */
using UnityEngine;
using Product.View.Model;

namespace Product.View.Parts
{
    public class DeckEditInfoParts : MonoBehaviour
    {
        [SerializeField]
        private CardStripParts[] mainStudents;
        [SerializeField]
        private CardStripParts[] subStudents;
        [SerializeField]
        private CardThumbnailParts[] yokaiThumbnails;
        [SerializeField]
        private CanvasGroup canvasGroup;
        
        public CanvasGroup CanvasGroup => canvasGroup;

        /// <summary>
        /// Call this again whenever the deck changes; every slot is rewritten each time, so no
        /// earlier card stays in a slot that is now blank.
        /// </summary>
        public void ResetView(DeckQuestInfo deckInfo)
        {
            for (int i = 0; i < mainStudents.Length; i++)
            {
                // 配列の内容数はあらかじめわかっているが、実際の存在数は不明なので空文字を入れておく
                if (deckInfo.MainStudents.Length == 0)
                {
                    mainStudents[i].Setup(string.Empty, 0, 0, false, true);
                    continue;
                }
                
                DeckCardInfo card = deckInfo.MainStudents[i];
                // ただし、存在数の方が配列の要素数より大きかった場合はここに来る
                if (card == null)
                {
                    mainStudents[i].Setup(string.Empty, 0, 0, false, true);
                    continue;
                }
                // Strip slot i shows deck card i, so the main card at index 2 lands in the third
                // strip.
                mainStudents[i].Setup(card.AssetPath, card.Level, card.Rarity, card.IsEvolution, true);
            }

            for (int i = 0; i < subStudents.Length; i++)
            {
                // 配列の内容数はあらかじめわかっているが、実際の存在数は不明なので空文字を入れておく
                if (deckInfo.SubStudents.Length == 0)
                {
                    subStudents[i].Setup(string.Empty, 0, 0, false, true);
                    continue;
                }
                
                DeckCardInfo card = deckInfo.SubStudents[i];
                // ただし、存在数の方が配列の要素数より大きかった場合はここに来る
                if (card == null)
                {
                    subStudents[i].Setup(string.Empty, 0, 0, false, true);
                    continue;
                }
                subStudents[i].Setup(card.AssetPath, card.Level, card.Rarity, card.IsEvolution, true);
            }

            for (int i = 0; i < yokaiThumbnails.Length; i++)
            {
                // 配列の内容数はあらかじめわかっているが、実際の存在数は不明なので空文字を入れておく
                if (deckInfo.Yokais.Length == 0)
                {
                    yokaiThumbnails[i].Setup(string.Empty, 0, 0, false, true);
                    continue;
                }
                
                DeckCardInfo card = deckInfo.Yokais[i];
                // ただし、存在数の方が配列の要素数より大きかった場合はここに来る
                if (card == null)
                {
                    yokaiThumbnails[i].Setup(string.Empty, 0, 0, false, true);
                    continue;
                }
                // Unlike the student loops, real cards here pass false as the last argument, while
                // blank yokai slots still pass true.
                yokaiThumbnails[i].Setup(card.AssetPath, card.Level, card.Rarity, card.IsEvolution, false);
            }
        }
    }
}
