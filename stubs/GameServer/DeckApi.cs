// Stand-in for the game's server: the decks. deck/update (a deck's members, only the player's own
// cards, no card twice), deck/update_name (no empty name, no NG word of m_ng_word),
// deck/update_main_deck (one main deck), deck/copy (a deck's members into another) and
// deck/delete (a deck emptied, its name back to DEFAULT_UNIT_NAME: the client drops its record).
using System.Linq;
using Product.DM;
using Product.DM.Private;

namespace GameServer
{
    public static class DeckApi
    {
        public static void Register(Api api)
        {
            api.Add<DeckUpdateRequest>(Update);
            api.Add<DeckUpdateNameRequest>(UpdateName);
            api.Add<DeckUpdateMainDeckRequest>(UpdateMainDeck);
            api.Add<DeckCopyRequest>(Copy);
            api.Add<DeckDeleteRequest>(Delete);
        }

        static Deck Find(Account a, int index)
        {
            return a.Decks.FirstOrDefault(d => d.Index == index) ?? throw new ApiException(ApplicationError.InvalidInputData);
        }

        static Deck WithMembers(Deck into, Deck from)
        {
            return new Deck(into.Index, into.IsMainDeck, into.Name, from.StudentCard1, from.StudentCard2, from.StudentCard3, from.SubStudentCard1,
                from.SubStudentCard2, from.YokaiCard1, from.YokaiCard2, from.YokaiCard3, from.YokaiCard4, from.YokaiCard5);
        }

        static void Replace(Account a, Deck deck)
        {
            a.Decks[a.Decks.FindIndex(d => d.Index == deck.Index)] = deck;
        }

        static ApiResponseData Update(DeckUpdateRequest req, Session s)
        {
            var a = s.Account;
            var d = req.Deck;
            var old = Find(a, d.Index);
            var students = new[] { d.StudentCard1, d.StudentCard2, d.StudentCard3, d.SubStudentCard1, d.SubStudentCard2 }.Where(i => i != null).ToList();
            var yokais = new[] { d.YokaiCard1, d.YokaiCard2, d.YokaiCard3, d.YokaiCard4, d.YokaiCard5 }.Where(i => i != null).ToList();
            if (students.Distinct().Count() != students.Count || yokais.Distinct().Count() != yokais.Count
                || students.Any(i => !a.Students.Any(c => c.Id == i)) || yokais.Any(i => !a.Yokais.Any(c => c.Id == i)))
            {
                throw new ApiException(ApplicationError.InvalidInputData);
            }
            Replace(a, WithMembers(old, d));
            return new DeckUpdateResponse(new MissionStatistic[0]);
        }

        static ApiResponseData UpdateName(DeckUpdateNameRequest req, Session s)
        {
            var a = s.Account;
            var deck = Find(a, req.Index);
            if (string.IsNullOrWhiteSpace(req.Name) || AccountApi.HasNgWord(s.Master, req.Name))
            {
                throw new ApiException(ApplicationError.InvalidInputData);
            }
            deck.Name = req.Name;
            return new DeckUpdateNameResponse();
        }

        static ApiResponseData UpdateMainDeck(DeckUpdateMainDeckRequest req, Session s)
        {
            var a = s.Account;
            Find(a, req.Index);
            foreach (var d in a.Decks) { d.IsMainDeck = d.Index == req.Index; }
            return new DeckUpdateMainDeckResponse();
        }

        static ApiResponseData Copy(DeckCopyRequest req, Session s)
        {
            var a = s.Account;
            var from = Find(a, req.FromIndex);
            var to = Find(a, req.ToIndex);
            Replace(a, WithMembers(to, from));
            return new DeckCopyResponse();
        }

        static ApiResponseData Delete(DeckDeleteRequest req, Session s)
        {
            var a = s.Account;
            var deck = Find(a, req.Index);
            Replace(a, new Deck(deck.Index, deck.IsMainDeck, DefaultName(s.Master, deck.Index), null, null, null, null, null, null, null, null, null, null));
            return new DeckDeleteResponse();
        }

        /// <summary>The name a deck has until it is named (DEFAULT_UNIT_NAME with its number), as the client's DeckVO gives it.</summary>
        public static string DefaultName(MasterData m, int index) => string.Format(m.Text("DEFAULT_UNIT_NAME"), index + 1);
    }
}
