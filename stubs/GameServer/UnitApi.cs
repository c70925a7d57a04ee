// Stand-in for the game's server: the unit screens. unit/student_sell and unit/yokai_sell (the cards
// go, their price in coins comes in: the same price rule as the client's dry run, from m_parameter,
// m_student_card / m_yokai_card and each card's level from its experience).
using System.Collections.Generic;
using System.Linq;
using Product.DM;
using Product.DM.Private;

namespace GameServer
{
    public static class UnitApi
    {
        public static void Register(Api api)
        {
            api.Add<StudentSellRequest>(SellStudents);
            api.Add<YokaiSellRequest>(SellYokais);
        }

        // ---------------------------------------------------------------- rules

        /// <summary>A card's level: the highest level of its level table its experience reaches, up to the
        /// rarity's max_lv plus LV_PER_LIMIT_BREAK for each limit break.</summary>
        public static int Level(MasterData m, string lvTable, int rare, int exp, int limitBreakCount)
        {
            var max = (m.Table("m_rare").FirstOrDefault(r => r.Int("rare") == rare)?.Int("max_lv") ?? 1) + limitBreakCount * m.IntParam("LV_PER_LIMIT_BREAK");
            var reached = m.Table(lvTable).Where(r => r.Int("exp") <= exp).Select(r => r.Int("lv")).DefaultIfEmpty(1).Max();
            return System.Math.Min(reached, max);
        }

        /// <summary>The coins a card sells for: (base of its rarity + cost * SELL_BASE_COST) * (SELL_BASE_LEVEL + lv) * SELL_RATIO_LEVEL / 100.</summary>
        static int SellPrice(MasterData m, int baseGain, Row card, int lv)
        {
            return (int)System.Math.Floor((baseGain + card.Int("cost") * m.IntParam("SELL_BASE_COST")) * ((m.IntParam("SELL_BASE_LEVEL") + lv) * (m.IntParam("SELL_RATIO_LEVEL") / 100f)));
        }

        public static bool InDeck(Account a, long cardId)
        {
            return a.Decks.Any(d => new[] { d.StudentCard1, d.StudentCard2, d.StudentCard3, d.SubStudentCard1, d.SubStudentCard2,
                d.YokaiCard1, d.YokaiCard2, d.YokaiCard3, d.YokaiCard4, d.YokaiCard5 }.Contains(cardId));
        }

        /// <summary>Checks a sale: every id the player's, none twice, none in a deck, at most MAX_SELL_CARD_COUNT.</summary>
        static void CheckSale<T>(Session s, long[] ids, List<T> owned, System.Func<T, long> id)
        {
            if (ids == null || ids.Length == 0 || ids.Length > s.Master.IntParam("MAX_SELL_CARD_COUNT") || ids.Distinct().Count() != ids.Length
                || ids.Any(i => !owned.Any(c => id(c) == i) || InDeck(s.Account, i)))
            {
                throw new ApiException(ApplicationError.InvalidInputData);
            }
        }

        // ---------------------------------------------------------------- sell

        static ApiResponseData SellStudents(StudentSellRequest req, Session s)
        {
            var a = s.Account;
            var m = s.Master;
            CheckSale(s, req.StudentIds, a.Students, c => c.Id);
            var amount = 0;
            var status = SellCardStatusType.Ok;
            foreach (var card in a.Students.Where(c => req.StudentIds.Contains(c.Id)).ToList())
            {
                var master = m.StudentCard(card.StudentCardMId);
                var rare = master.Int("rare");
                var baseGain = m.IntParam(rare == 4 ? "STUDENT_SELL_BASE_RARITY4" : rare == 5 ? "STUDENT_SELL_BASE_RARITY5" : "STUDENT_SELL_BASE_RARITY3");
                amount += SellPrice(m, baseGain, master, Level(m, "m_student_card_lv", rare, card.Exp, card.LimitBreakCount));
                if (rare >= m.IntParam("STUDENT_HIGH_RARE_FOR_SELL")) { status |= SellCardStatusType.IncludeHighRare; }
                a.Students.Remove(card);
            }
            a.Coin += amount;
            return new StudentSellResponse(req.StudentIds, amount, status);
        }

        static ApiResponseData SellYokais(YokaiSellRequest req, Session s)
        {
            var a = s.Account;
            var m = s.Master;
            CheckSale(s, req.YokaiIds, a.Yokais, c => c.Id);
            var amount = 0;
            var status = SellCardStatusType.Ok;
            foreach (var card in a.Yokais.Where(c => req.YokaiIds.Contains(c.Id)).ToList())
            {
                var master = m.YokaiCard(card.YokaiCardMId);
                var rare = master.Int("rare");
                var baseGain = m.IntParam(rare >= 1 && rare <= 4 ? "YOKAI_SELL_BASE_RARITY" + rare : "YOKAI_SELL_BASE_RARITY5");
                amount += SellPrice(m, baseGain, master, Level(m, "m_yokai_card_lv", rare, card.Exp, card.LimitBreakCount));
                if (rare >= m.IntParam("YOKAI_HIGH_RARE_FOR_SELL")) { status |= SellCardStatusType.IncludeHighRare; }
                a.Yokais.Remove(card);
            }
            a.Coin += amount;
            return new YokaiSellResponse(req.YokaiIds, amount, status);
        }
    }
}
