/*
 * Builds one character's student card album. Create queries every student card master for the
 * character and keeps only cards whose ids are keys in the cached StudentCardAlbums. It wraps each
 * as a StudentCardVO with fixed constructor arguments and sorts them. The private constructor then
 * sums CardDM's rarity-based intimacy points over the cards that report max intimacy, so
 * IntimacyPoint is fixed when the album is created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Product.DM.Private;

namespace Product.DM
{
    public class StudentAlbumVO : IAlbumForStoryVO
    {
        private StudentAlbumVO (int characterMId, List<StudentCardVO> students)
        {
            this.CharacterMId = characterMId;
            this.Students = students;
            this.IntimacyPoint = students
                .Where (student => student.IsMaxIntimacy)
                .Select (student => CardDM.CalcGainedIntimacyPointByRarity(student.Rare))
                .Sum ();
        }

        public int CharacterMId { get; private set; }
        public List<StudentCardVO> Students { get; private set; }

        public int IntimacyPoint { get; private set; }

        public static StudentAlbumVO Create (int characterMId)
        {
            var query = string.Format ("WHERE character_m_id = {0}", characterMId);
            var cards = StudentCardMaster.GetList (query);

            var albums = DataStore.Instance.CharacterData.StudentCardAlbums;

            var students = cards
                .Select (card => {
                    return albums.ContainsKey (card.Id)
                        ? new StudentCardVO(card, 0, 0, 1, 1, 1, 0)
                        : null;
                }).Where (s => s != null)
                .ToList ();

            // Orders by rarity descending, then card master id ascending: for a with rare 2 and b
            // with rare 3, 3 - 2 = 1 puts b first; equal rarity compares ids.
            students.Sort ((a, b) => {
                if (a.Rare != b.Rare) {
                    return (int)b.Rare - (int)a.Rare;
                }

                return a.CardMId - b.CardMId;
            });

            return new StudentAlbumVO (characterMId, students);
        }
    }
}
