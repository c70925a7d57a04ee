// Stand-in for the game's server: strengthening cards. unit/strengthen_student|yokai (feed cards),
// unit/strengthen_*_by_item (experience items), unit/strengthen_*_skill (skill items),
// unit/limit_break_* (cards of the same kind) and unit/evolve_* (required items). Each answer is
// computed by the same rules as the client's dry run, from m_parameter, m_rare, the card and level
// masters, m_item and m_evolution_required_item.
using System.Collections.Generic;
using System.Linq;
using Product.DM;
using Product.DM.Private;

namespace GameServer
{
    /// <summary>
    /// Handles the card-strengthening requests, each registered twice with a flag that picks
    /// student or yokai cards. Every handler wraps the player's card and its master row in a Card,
    /// which reads and writes the student or the yokai fields through one interface. It then checks
    /// the request against the master's rules and parameters, works out the coin price, and only
    /// then changes the card's experience, skill levels, limit breaks or master id. Feed cards and
    /// spent items are taken from the account in the same call.
    /// </summary>
    public static class UnitStrengthenApi
    {
        public static void Register(Api api)
        {
            api.Add<StrengthenStudentRequest>((req, s) => Strengthen(s, false, req.BaseCardId, req.FeedIds));
            api.Add<StrengthenYokaiRequest>((req, s) => Strengthen(s, true, req.BaseCardId, req.FeedIds));
            api.Add<StrengthenStudentByItemRequest>((req, s) => StrengthenByItem(s, false, req.BaseCardId, req.ItemMId, req.ItemAmount));
            api.Add<StrengthenYokaiByItemRequest>((req, s) => StrengthenByItem(s, true, req.BaseCardId, req.ItemMId, req.ItemAmount));
            api.Add<StrengthenStudentSkillRequest>((req, s) => StrengthenSkill(s, false, req.BaseCardId, req.QuestSkillMId, req.ItemMId, req.ItemAmount));
            api.Add<StrengthenYokaiSkillRequest>((req, s) => StrengthenSkill(s, true, req.BaseCardId, req.QuestSkillMId, req.ItemMId, req.ItemAmount));
            api.Add<LimitBreakStudentRequest>((req, s) => LimitBreak(s, false, req.BaseCardId, req.FeedIds));
            api.Add<LimitBreakYokaiRequest>((req, s) => LimitBreak(s, true, req.BaseCardId, req.FeedIds));
            api.Add<EvolveStudentRequest>((req, s) => Evolve(s, false, req.BaseCardId));
            api.Add<EvolveYokaiRequest>((req, s) => Evolve(s, true, req.BaseCardId));
        }

        /// <summary>A student or a yokai card of the player, with its master row.</summary>
        sealed class Card
        {
            public StudentCard Student;
            public YokaiCard Yokai;
            public Row Master;

            public bool IsYokai => Yokai != null;
            public long Id => Student?.Id ?? Yokai.Id;
            public int Rare => Master.Int("rare");
            public int Cost => Master.Int("cost");
            public int Exp { get => Student?.Exp ?? Yokai.Exp; set { if (Student != null) { Student.Exp = value; } else { Yokai.Exp = value; } } }
            public int LimitBreakCount { get => Student?.LimitBreakCount ?? Yokai.LimitBreakCount; set { if (Student != null) { Student.LimitBreakCount = value; } else { Yokai.LimitBreakCount = value; } } }
            public int MId => Student?.StudentCardMId ?? Yokai.YokaiCardMId;

            /// <summary>The card's quest skills: (master id, level) of each slot that has one.</summary>
            public List<(int skill, int lv, int slot)> Skills()
            {
                if (IsYokai)
                {
                    var id = Master.IntOrNull("quest_skill1_m_id");
                    return id == null ? new List<(int, int, int)>() : new List<(int, int, int)> { (id.Value, Yokai.QuestSkillLv, 1) };
                }
                var list = new List<(int, int, int)>();
                var lvs = new[] { Student.QuestSkill1Lv, Student.QuestSkill2Lv, Student.QuestSkill3Lv };
                for (int i = 0; i < 3; i++)
                {
                    var id = Master.IntOrNull("quest_skill" + (i + 1) + "_m_id");
                    if (id != null) { list.Add((id.Value, lvs[i], i + 1)); }
                }
                return list;
            }

            public void SetSkillLv(int slot, int lv)
            {
                if (IsYokai) { Yokai.QuestSkillLv = lv; return; }
                if (slot == 1) { Student.QuestSkill1Lv = lv; } else if (slot == 2) { Student.QuestSkill2Lv = lv; } else { Student.QuestSkill3Lv = lv; }
            }
        }

        // ---------------------------------------------------------------- rules

        static string Kind(bool yokai) => yokai ? "YOKAI" : "STUDENT";

        static string LvTable(bool yokai) => yokai ? "m_yokai_card_lv" : "m_student_card_lv";

        static Card Find(Session s, bool yokai, long id)
        {
            var a = s.Account;
            if (yokai)
            {
                var y = a.Yokais.FirstOrDefault(c => c.Id == id);
                return y == null ? null : new Card { Yokai = y, Master = s.Master.YokaiCard(y.YokaiCardMId) };
            }
            var st = a.Students.FirstOrDefault(c => c.Id == id);
            return st == null ? null : new Card { Student = st, Master = s.Master.StudentCard(st.StudentCardMId) };
        }

        /// <summary>The base card and the feed cards: all the player's, of one kind, none twice, no feed the base or in a deck.</summary>
        static (Card, List<Card>) BaseAndFeeds(Session s, bool yokai, long baseId, long[] feedIds, int maxFeeds)
        {
            var card = Find(s, yokai, baseId);
            var feeds = (feedIds ?? new long[0]).Select(id => Find(s, yokai, id)).ToList();
            if (card == null || feeds.Count == 0 || feeds.Count > maxFeeds || feeds.Any(f => f == null) || feedIds.Contains(baseId)
                || feedIds.Distinct().Count() != feedIds.Length || feedIds.Any(id => UnitApi.InDeck(s.Account, id)))
            {
                throw new ApiException(ApplicationError.InvalidInputData);
            }
            return (card, feeds);
        }

        static int Lv(MasterData m, Card c) => UnitApi.Level(m, LvTable(c.IsYokai), c.Rare, c.Exp, c.LimitBreakCount);

        /// <summary>The rarity's max level plus LV_PER_LIMIT_BREAK for each limit break.</summary>
        static int MaxLv(MasterData m, Card c) => RareMaxLv(m, c.Rare) + c.LimitBreakCount * m.IntParam("LV_PER_LIMIT_BREAK");

        static int RareMaxLv(MasterData m, int rare) => m.Table("m_rare").First(r => r.Int("rare") == rare).Int("max_lv");

        /// <summary>The total experience a level starts at.</summary>
        static int LvExp(MasterData m, bool yokai, int lv) => m.Table(LvTable(yokai)).First(r => r.Int("lv") == lv).Int("exp");

        /// <summary>Coins for each feed card or item: STRENGTHEN_*_COIN_RARE{rare} + cost * COIN_COST_RATE + lv * COIN_LV_RATE.</summary>
        static int StrengthenCoin(MasterData m, Card c)
        {
            var k = Kind(c.IsYokai);
            return m.IntParam("STRENGTHEN_" + k + "_COIN_RARE" + c.Rare) + c.Cost * m.IntParam("STRENGTHEN_" + k + "_COIN_COST_RATE") + Lv(m, c) * m.IntParam("STRENGTHEN_" + k + "_COIN_LV_RATE");
        }

        /// <summary>The experience a feed card gives: STRENGTHEN_*_EXP_RARE{rare} * (100 + cost + lv) / 100.</summary>
        static int FeedExp(MasterData m, Card c) => m.IntParam("STRENGTHEN_" + Kind(c.IsYokai) + "_EXP_RARE" + c.Rare) * (100 + c.Cost + Lv(m, c)) / 100;

        static void Pay(Session s, int coin)
        {
            if (s.Account.Coin < coin) { throw new ApiException(ApplicationError.NotEnoughResource); }
            s.Account.Coin -= coin;
        }

        /// <summary>Adds experience up to the card's max level; refused when the card is at its max level already.</summary>
        static void GainExp(MasterData m, Card c, int exp)
        {
            var maxLv = MaxLv(m, c);
            if (Lv(m, c) >= maxLv) { throw new ApiException(ApplicationError.InvalidInputData); }
            c.Exp = System.Math.Min(c.Exp + exp, LvExp(m, c.IsYokai, maxLv));
        }

        static void Remove(Account a, Card c)
        {
            if (c.IsYokai) { a.Yokais.Remove(c.Yokai); } else { a.Students.Remove(c.Student); }
        }

        static UserItem TakeItem(Session s, int itemMId, int amount)
        {
            var changes = new Changes();
            if (amount <= 0 || !Inventory.Take(s.World, s.Account, itemMId, amount, changes)) { throw new ApiException(ApplicationError.NotEnoughResource); }
            return changes.Items.TryGetValue(itemMId, out var held) ? held : new UserItem(itemMId, 0, s.Now);
        }

        // ---------------------------------------------------------------- handlers

        static ApiResponseData Strengthen(Session s, bool yokai, long baseId, long[] feedIds)
        {
            var m = s.Master;
            var (card, feeds) = BaseAndFeeds(s, yokai, baseId, feedIds, m.IntParam("MAX_STRENGTHEN_FEED_CARD_COUNT"));
            var coin = StrengthenCoin(m, card) * feeds.Count;
            var exp = feeds.Sum(f => FeedExp(m, f));
            GainExp(m, card, exp);
            Pay(s, coin);
            feeds.ForEach(f => Remove(s.Account, f));
            var none = new MissionStatistic[0];
            return yokai
                ? new StrengthenYokaiResponse(StrengthenResultSuccessType.Success, coin, card.Yokai, s.Account.Coin, none)
                : (ApiResponseData)new StrengthenStudentResponse(StrengthenResultSuccessType.Success, coin, card.Student, s.Account.Coin, none);
        }

        static ApiResponseData StrengthenByItem(Session s, bool yokai, long baseId, int itemMId, int amount)
        {
            var m = s.Master;
            var card = Find(s, yokai, baseId);
            var item = m.Item(itemMId);
            if (card == null || item == null || (ItemType)item.Int("item_type") != (yokai ? ItemType.StrengthenYokai : ItemType.StrengthenStudent)
                || amount <= 0 || amount > m.IntParam("MAX_STRENGTHEN_FEED_ITEM_COUNT"))
            {
                throw new ApiException(ApplicationError.InvalidInputData);
            }
            var coin = StrengthenCoin(m, card) * amount;
            if (s.Account.Coin < coin) { throw new ApiException(ApplicationError.NotEnoughResource); }
            var left = TakeItem(s, itemMId, amount);
            GainExp(m, card, item.Int("effect_value") * amount);
            Pay(s, coin);
            var none = new MissionStatistic[0];
            return yokai
                ? new StrengthenYokaiByItemResponse(StrengthenResultSuccessType.Success, coin, card.Yokai, s.Account.Coin, left, none)
                : (ApiResponseData)new StrengthenStudentByItemResponse(StrengthenResultSuccessType.Success, coin, card.Student, s.Account.Coin, left, none);
        }

        /// <summary>A skill item raises one quest skill (quest_skill_m_id) or, an "all" item (quest_skill_m_id 0), every one,
        /// by one level an item, up to MAX_SKILL_LV. Coins: (SKILL_COIN_RARE{rare} + cost * SKILL_COIN_COST_RATE) an item.</summary>
        static ApiResponseData StrengthenSkill(Session s, bool yokai, long baseId, int questSkillMId, int itemMId, int amount)
        {
            var m = s.Master;
            var card = Find(s, yokai, baseId);
            var item = m.Item(itemMId);
            var type = item == null ? 0 : (ItemType)item.Int("item_type");
            var one = yokai ? ItemType.StrengthenYokaiQuestSkill : ItemType.StrengthenStudentQuestSkill;
            var all = yokai ? ItemType.StrengthenYokaiQuestAllSkill : ItemType.StrengthenStudentQuestAllSkill;
            if (card == null || (type != one && type != all) || amount <= 0 || amount > m.IntParam("MAX_STRENGTHEN_FEED_ITEM_COUNT"))
            {
                throw new ApiException(ApplicationError.InvalidInputData);
            }
            // Yokai have one quest skill: the client names it by 0 for either item.
            var skills = card.Skills().Where(k => type == all || yokai || k.skill == questSkillMId).ToList();
            var maxLv = m.IntParam("MAX_SKILL_LV");
            if (skills.Count == 0 || skills.All(k => k.lv >= maxLv)) { throw new ApiException(ApplicationError.InvalidInputData); }
            var k2 = Kind(yokai);
            var coin = (m.IntParam("STRENGTHEN_" + k2 + "_SKILL_COIN_RARE" + card.Rare) + card.Cost * m.IntParam("STRENGTHEN_" + k2 + "_SKILL_COIN_COST_RATE")) * amount;
            if (s.Account.Coin < coin) { throw new ApiException(ApplicationError.NotEnoughResource); }
            var left = TakeItem(s, itemMId, amount);
            foreach (var k in skills) { card.SetSkillLv(k.slot, System.Math.Min(k.lv + amount, maxLv)); }
            Pay(s, coin);
            var none = new MissionStatistic[0];
            return yokai
                ? new StrengthenYokaiSkillResponse(coin, card.Yokai, s.Account.Coin, left, none)
                : (ApiResponseData)new StrengthenStudentSkillResponse(coin, card.Student, s.Account.Coin, left, none);
        }

        /// <summary>Feeds of the base's own card break its limit: each adds its own breaks plus one, up to MAX_LIMIT_BREAK_COUNT.
        /// Coins: LIMIT_BREAK_*_COST_RARE{rare} a feed.</summary>
        static ApiResponseData LimitBreak(Session s, bool yokai, long baseId, long[] feedIds)
        {
            var m = s.Master;
            var max = m.IntParam("MAX_LIMIT_BREAK_COUNT");
            var (card, feeds) = BaseAndFeeds(s, yokai, baseId, feedIds, max);
            if (feeds.Any(f => f.MId != card.MId) || card.LimitBreakCount >= max)
            {
                throw new ApiException(ApplicationError.InvalidInputData);
            }
            var coin = m.IntParam("LIMIT_BREAK_" + Kind(yokai) + "_COST_RARE" + card.Rare) * feeds.Count;
            Pay(s, coin);
            card.LimitBreakCount = System.Math.Min(card.LimitBreakCount + feeds.Sum(f => f.LimitBreakCount + 1), max);
            feeds.ForEach(f => Remove(s.Account, f));
            var none = new MissionStatistic[0];
            return yokai
                ? new LimitBreakYokaiResponse(coin, card.Yokai, s.Account.Coin, none)
                : (ApiResponseData)new LimitBreakStudentResponse(coin, card.Student, s.Account.Coin, none);
        }

        /// <summary>A card at its rarity's max level becomes its *_after_evolution card, keeping the experience past
        /// that level; it takes the m_evolution_required_item items of its kind and rarity and EVOLUTION_*_COST_RARITY{rare} coins.</summary>
        static ApiResponseData Evolve(Session s, bool yokai, long baseId)
        {
            var m = s.Master;
            var a = s.Account;
            var card = Find(s, yokai, baseId);
            var after = card?.Master.IntOrNull(yokai ? "yokai_card_m_id_after_evolution" : "student_card_m_id_after_evolution");
            if (card == null || after == null) { throw new ApiException(ApplicationError.InvalidInputData); }
            var maxLv = RareMaxLv(m, card.Rare);
            if (Lv(m, card) < maxLv) { throw new ApiException(ApplicationError.InvalidInputData); }
            var required = m.Table("m_evolution_required_item")
                .Where(r => r.Int("character_type") == (int)(yokai ? CharacterType.Yokai : CharacterType.Student) && r.Int("rare") == card.Rare).ToList();
            var coin = m.IntParam("EVOLUTION_" + Kind(yokai) + "_COST_RARITY" + card.Rare);
            if (a.Coin < coin || required.Any(r => Inventory.Held(a, m, r.Int("item_m_id")) < r.Int("amount")))
            {
                throw new ApiException(ApplicationError.NotEnoughResource);
            }
            var items = required.Select(r => TakeItem(s, r.Int("item_m_id"), r.Int("amount"))).ToArray();
            Pay(s, coin);
            card.Exp = System.Math.Max(card.Exp - LvExp(m, yokai, maxLv), 0);
            var none = new MissionStatistic[0];
            if (yokai)
            {
                card.Yokai.YokaiCardMId = after.Value;
                if (!a.YokaiAlbums.TryGetValue(after.Value, out var album)) { album = new YokaiCardAlbum(after.Value); a.YokaiAlbums[after.Value] = album; }
                return new EvolveYokaiResponse(coin, card.Yokai, a.Coin, items, album, none);
            }
            card.Student.StudentCardMId = after.Value;
            if (!a.StudentAlbums.TryGetValue(after.Value, out var studentAlbum)) { studentAlbum = new StudentCardAlbum(after.Value, 0); a.StudentAlbums[after.Value] = studentAlbum; }
            return new EvolveStudentResponse(coin, card.Student, a.Coin, items, studentAlbum, none);
        }
    }
}
