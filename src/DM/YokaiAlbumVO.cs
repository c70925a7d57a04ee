/*
 * Builds one character's yokai card album. Create queries the character's yokai card masters and
 * keeps only those whose ids are keys in the cached YokaiCardAlbums. It wraps each as a
 * YokaiCardVO with fixed arguments and sorts by rarity descending, then card master id ascending.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Product.DM.Private;

namespace Product.DM
{
    public class YokaiAlbumVO : IAlbumForStoryVO
    {
        private YokaiAlbumVO (int characterMId, List<YokaiCardVO> yokais)
        {
            this.CharacterMId = characterMId;
            this.Yokais = yokais;
        }

        public int CharacterMId { get; private set; }
        public List<YokaiCardVO> Yokais { get; private set; }

        /// <summary>
        /// Yokai albums give a constant zero through the shared album interface, while the student
        /// album sums points from its max-intimacy cards.
        /// </summary>
        public int IntimacyPoint { get { return 0; } }

        public static YokaiAlbumVO Create (int characterMId)
        {
            var query = string.Format ("WHERE character_m_id = {0}", characterMId);
            var cards = YokaiCardMaster.GetList (query);

            var albums = DataStore.Instance.CharacterData.YokaiCardAlbums;

            var yokais = cards
                .Select (card => {
                    return albums.ContainsKey (card.Id)
                        ? new YokaiCardVO(card, 0, 0, 1, 0)
                        : null;
                }).Where (s => s != null)
                .ToList ();

            yokais.Sort ((a, b) => {
                if (a.Rare != b.Rare) {
                    return (int)b.Rare - (int)a.Rare;
                }

                return a.CardMId - b.CardMId;
            });

            return new YokaiAlbumVO (characterMId, yokais);
        }
    }
}
