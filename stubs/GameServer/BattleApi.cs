// Stand-in for the game's server: quest battles. The battle itself runs in the client (BattleQuestDM);
// the server starts it (battle_quest/start: the quest open and unlocked, the deck complete, the stamina
// or the ticket taken, the enemy pattern and the additional-drop lottery drawn), records it
// (battle_quest/save: a continue is paid in gems; a won battle gives the enemies' experience and
// coins, level-ups, drops, the first-clear reward, the item collect event's rewards and intimacy,
// and marks the quest cleared) and
// ends it (battle_quest/give_up). All from m_quest, m_enemy_set, m_enemy, m_enemy_set_reward,
// m_user_level and the battle's record.
using System;
using System.Collections.Generic;
using System.Linq;
using Product.DM;
using Product.DM.Private;

namespace GameServer
{
    public static class BattleApi
    {
        public static void Register(Api api)
        {
            api.Add<BattleStartRequest>(Start);
            api.Add<BattleSaveRequest>(Save);
            api.Add<BattleGiveUpRequest>(GiveUp);
        }

        // ---- battle_quest/start ----

        static ApiResponseData Start(BattleStartRequest req, Session s)
        {
            var a = s.Account;
            var m = s.Master;
            var quest = Quest(m, req.QuestMId);
            if (quest == null || !QuestApi.IsOpen(m, quest, s.Now))
            {
                throw new ApiException(ApplicationError.QuestNotOpen);
            }
            if (QuestApi.Progress(m, a, quest) == QuestProgress.Lock)
            {
                throw new ApiException(ApplicationError.QuestIsLocking);
            }
            var deck = a.Decks.FirstOrDefault(d => d.Index == req.DeckIndex);
            if (deck == null || !IsComplete(deck))
            {
                throw new ApiException(ApplicationError.BattleVerifyError);
            }

            var amount = quest.Int("consume_resource_amount");
            UserItem updatedItem = null;
            var ticket = quest.IntOrNull("consume_item_m_id");
            if (ticket != null)
            {
                var changes = new Changes();
                if (!Inventory.Take(s.World, a, ticket.Value, amount, changes))
                {
                    throw new ApiException(ApplicationError.NotEnoughResource);
                }
                updatedItem = changes.Items.TryGetValue(ticket.Value, out var held) ? held : new UserItem(ticket.Value, 0, s.Now);
            }
            else
            {
                if (amount > m.MaxStamina(a.Level))
                {
                    throw new ApiException(ApplicationError.NotEnoughMaxStamina);
                }
                TakeStamina(a, m, amount, s.Now);
            }

            var rnd = s.World.BattleRandom;
            var setId = quest.Int("enemy_set_m_id");
            var pattern = Draw(rnd, m.Table("m_enemy_set").Where(r => r.Int("id") == setId).ToList(), r => r.Int("rate")).Int("pattern");
            // The additional-drop lottery: one draw a try, each won at the best rate of the set's additional drops.
            var additionalRate = Rewards(m, setId, pattern).Where(r => r.Int("is_additional") == 1).Select(r => r.Int("drop_rate")).DefaultIfEmpty(0).Max();
            var luck = Enumerable.Range(0, m.IntParam("BATTLE_MAX_ADDITIONAL_LOTTERY_COUNT", 3)).Select(_ => rnd.Next(100) < additionalRate).ToArray();

            a.Battle = new BattleSaveData(s.World.NextBattleId++, req.QuestMId, QuestApi.IsBonusTime(m, req.QuestMId, s.Now), req.DeckIndex, pattern, luck,
                0, 0, 0, 0, 0, new BattleStudentStatusData[0], new BattleStudentStatusData[0], new BattleEnemyStatusData[0], new EjectedYokaiCardData[0], new BattleSaveTurnData[0]);
            a.LastPlayQuestAt = s.Now;
            return new BattleStartResponse(a.Battle, updatedItem);
        }

        static bool IsComplete(Deck d)
        {
            return d.StudentCard1 != null && d.StudentCard2 != null && d.StudentCard3 != null
                && d.YokaiCard1 != null && d.YokaiCard2 != null && d.YokaiCard3 != null && d.YokaiCard4 != null && d.YokaiCard5 != null;
        }

        /// <summary>Stamina after spending <paramref name="amount"/>; the time of the next point carries on while below the maximum.</summary>
        static void TakeStamina(Account a, MasterData m, int amount, long now)
        {
            var current = a.CurrentStamina(m, now);
            if (current < amount)
            {
                throw new ApiException(ApplicationError.NotEnoughResource);
            }
            var repair = m.IntParam("STAMINA_REPAIR_TIME", 180);
            var max = m.MaxStamina(a.Level);
            a.StaminaUpdatedAt = current >= max || repair <= 0 ? now : now - (now - a.StaminaUpdatedAt) % repair;
            a.Stamina = current - amount;
        }

        // ---- battle_quest/save ----

        static ApiResponseData Save(BattleSaveRequest req, Session s)
        {
            var a = s.Account;
            var m = s.Master;
            var data = req.BattleSaveData;
            var battle = Verify(a, data);
            var quest = Quest(m, battle.QuestMId);

            // Continues the record holds beyond those already paid are paid now.
            var paid = Resurrections(battle);
            var continues = Resurrections(data) - paid;
            if (continues > 0)
            {
                var cost = m.IntParam("BATTLE_RESURRECTION_COST", 5) * continues;
                if (a.Money < cost)
                {
                    throw new ApiException(ApplicationError.NotEnoughResource);
                }
                Inventory.Take(s.World, a, MoneyItem(m), cost, null, MoneyHistoryReason.Quest, quest.Int("id"));
            }

            if (!IsWon(m, quest, battle.EnemySetPattern, data))
            {
                // A continue (or any other save of a battle under way): kept for the next save.
                a.Battle = Keep(battle, data);
                return new BattleSaveResponse(a.Status(), null);
            }

            a.Battle = null;
            return new BattleSaveResponse(a.Status(), Clear(s, a, quest, battle, data));
        }

        /// <summary>The battle the player is in, matching the record's id and quest; else BattleVerifyError.</summary>
        static BattleSaveData Verify(Account a, BattleSaveData data)
        {
            var battle = a.Battle;
            if (battle == null || data == null || data.Id != battle.Id || data.QuestMId != battle.QuestMId || data.DeckIndex != battle.DeckIndex)
            {
                throw new ApiException(ApplicationError.BattleVerifyError);
            }
            return battle;
        }

        /// <summary>The record as the server keeps it: the client's progress with the server's own draws.</summary>
        static BattleSaveData Keep(BattleSaveData battle, BattleSaveData data)
        {
            return new BattleSaveData(battle.Id, battle.QuestMId, battle.IsBonusTime, battle.DeckIndex, battle.EnemySetPattern, battle.AdditionalLuckData,
                data.WaveIndex, data.Turn, data.NormalLuckCount, data.AdditionalLuckCount, data.CrossPoint,
                data.Formation, data.StudentStatus, data.EnemyStatus, data.EjectOrder, data.History);
        }

        static int Resurrections(BattleSaveData data)
        {
            return (data.History ?? new BattleSaveTurnData[0]).Where(t => t != null)
                .SelectMany(t => t.CommandSets ?? new BattleSaveCommandSet[0])
                .Count(c => c != null && c.Command != null && c.Command.CommandType == BattleCommandType.Resurrection);
        }

        /// <summary>Won: the record ends with BattleEnd, on the last wave of the drawn pattern, every enemy of it down.</summary>
        static bool IsWon(MasterData m, Row quest, int pattern, BattleSaveData data)
        {
            var waves = Waves(m, quest.Int("enemy_set_m_id"), pattern);
            var last = (data.History ?? new BattleSaveTurnData[0]).LastOrDefault(t => t != null && t.CommandSets != null && t.CommandSets.Length > 0);
            var ended = last != null && last.CommandSets.Last().CommandResults.Any(r => r != null && r.ResultType == BattleCommandResultType.BattleEnd);
            var enemies = (data.EnemyStatus ?? new BattleEnemyStatusData[0]).Where(e => e != null).ToList();
            return ended && data.WaveIndex == waves.Count - 1 && enemies.Count == waves[waves.Count - 1].Count && enemies.All(e => e.Hp <= 0);
        }

        /// <summary>The enemy ids of each wave of the pattern (wave 1 always; a wave with no enemy ends the list).</summary>
        public static List<List<int>> Waves(MasterData m, int setId, int pattern)
        {
            var set = m.Table("m_enemy_set").First(r => r.Int("id") == setId && r.Int("pattern") == pattern);
            var waves = new List<List<int>>();
            for (var w = 1; w <= 3; w++)
            {
                var ids = Enumerable.Range(1, 3).Select(e => set.IntOrNull("wave" + w + "_enemy" + e + "_m_id")).Where(id => id != null).Select(id => id.Value).ToList();
                if (ids.Count == 0 && w > 1) { break; }
                waves.Add(ids);
            }
            return waves;
        }

        static BattleClearResult Clear(Session s, Account a, Row quest, BattleSaveData battle, BattleSaveData data)
        {
            var w = s.World;
            var m = s.Master;
            var rnd = w.BattleRandom;
            var questId = quest.Int("id");
            var changes = new Changes();
            var sentToBox = false;

            // Experience, coins and AP of every enemy of the pattern; the guild bonus on top of the experience.
            var enemies = Waves(m, quest.Int("enemy_set_m_id"), battle.EnemySetPattern).SelectMany(x => x)
                .Select(id => m.Table("m_enemy").First(r => r.Int("id") == id)).ToList();
            var exp = enemies.Sum(e => e.Int("exp"));
            var coin = enemies.Sum(e => e.Int("coin"));
            var ap = enemies.Sum(e => e.Int("ap"));
            var guildBonus = exp * (GuildBonusPercent(w, a, s.Now) - 100) / 100;

            void Give(int itemMId, int amount)
            {
                if (!Inventory.Give(w, a, itemMId, amount, changes))
                {
                    w.AddPresent(a, itemMId, amount, ItemHistoryReason.Quest, questId);
                    sentToBox = true;
                }
            }

            a.Coin += coin;
            a.LevelExp += exp + guildBonus;
            for (var next = m.UserLevel(a.Level + 1); next != null && a.LevelExp >= next.Int("exp"); next = m.UserLevel(a.Level + 1))
            {
                // A level-up fills the stamina to the new maximum and gives the level's reward.
                a.Level++;
                var max = m.MaxStamina(a.Level);
                var current = a.CurrentStamina(m, s.Now);
                a.Stamina = Math.Max(current, max);
                a.StaminaUpdatedAt = s.Now;
                if (next.IntOrNull("item_m_id") != null && next.Int("item_amount") > 0)
                {
                    Give(next.Int("item_m_id"), next.Int("item_amount"));
                }
            }

            // Drops: each normal drop by its rate (plus the bonus-time rate and the luck won in battle);
            // additional drops for each additional lottery won in battle, in turn.
            var rewards = Rewards(m, quest.Int("enemy_set_m_id"), battle.EnemySetPattern);
            var luckUp = Math.Min(data.NormalLuckCount, m.IntParam("BATTLE_MAX_LUCK_UP_COUNT", 3)) * m.IntParam("BATTLE_LUCK_UP_RATE_PER", 10);
            var gained = new List<BattleClearItem>();
            foreach (var r in rewards.Where(r => r.Int("is_additional") == 0))
            {
                var rate = r.Int("drop_rate") + (battle.IsBonusTime ? r.Int("drop_bonus_rate") : 0) + luckUp;
                if (rnd.Next(100) < rate)
                {
                    gained.Add(new BattleClearItem(r.Int("drop_item_m_id"), r.Int("drop_amount"), false, 0));
                }
            }
            var additional = rewards.Where(r => r.Int("is_additional") == 1).ToList();
            var won = battle.AdditionalLuckData.Take(data.AdditionalLuckCount).Count(l => l);
            won = Math.Min(won, m.IntParam("BATTLE_MAX_ADDITIONAL_DROP_AMOUNT", 3));
            for (var i = 0; i < won && additional.Count > 0; i++)
            {
                var r = additional[i % additional.Count];
                gained.Add(new BattleClearItem(r.Int("drop_item_m_id"), r.Int("drop_amount"), true, 0));
            }
            // Event quests: the deck's slayer cards raise the event item's drops by their rate.
            var slayer = SlayerBonusPercent(m, a, quest, battle.DeckIndex);
            var eventItem = quest.IntOrNull("event_id") == null ? null : m.Table("m_quest_event_item_collect").FirstOrDefault(r => r.Int("event_id") == quest.Int("event_id"));
            for (var i = 0; i < gained.Count; i++)
            {
                var g = gained[i];
                if (eventItem != null && g.ItemMId == eventItem.Int("item_m_id") && slayer > 100)
                {
                    var bonus = g.Amount * (slayer - 100) / 100;
                    gained[i] = new BattleClearItem(g.ItemMId, g.Amount + bonus, g.IsAdditional, bonus);
                }
            }
            var eventBefore = eventItem == null ? 0 : Inventory.Held(a, m, eventItem.Int("item_m_id"));
            foreach (var g in gained)
            {
                Give(g.ItemMId, g.Amount);
            }
            if (eventItem != null)
            {
                foreach (var (itemMId, amount) in EventRewards(m, eventItem, eventBefore, Inventory.Held(a, m, eventItem.Int("item_m_id"))))
                {
                    Give(itemMId, amount);
                }
            }

            // The quest cleared, with the drops gained in it; its first clear gives its reward.
            a.Quests.TryGetValue(questId, out var record);
            var isFirstClear = record == null || record.Progress != QuestProgress.Clear;
            if (isFirstClear && quest.IntOrNull("first_clear_reward_item_m_id") != null && quest.Int("first_clear_reward_item_amount") > 0)
            {
                Give(quest.Int("first_clear_reward_item_m_id"), quest.Int("first_clear_reward_item_amount"));
            }
            var drops = (record?.GainedDropItemMIds ?? new int[0]).Union(gained.Where(g => !g.IsAdditional).Select(g => g.ItemMId)).ToArray();
            var additionalDrops = (record?.GainedAdditionalDropItemMIds ?? new int[0]).Union(gained.Where(g => g.IsAdditional).Select(g => g.ItemMId)).ToArray();
            record = new Quest(questId, QuestProgress.Clear, drops, additionalDrops);
            a.Quests[questId] = record;

            // Intimacy: the quest's for each student of the deck, plus what the battle added, up to the maximum.
            var deck = a.Decks.First(d => d.Index == battle.DeckIndex);
            var maxIntimacy = m.IntParam("MAX_INTIMACY", 100);
            foreach (var id in new[] { deck.StudentCard1, deck.StudentCard2, deck.StudentCard3, deck.SubStudentCard1, deck.SubStudentCard2 }.Where(id => id != null))
            {
                var card = a.Students.FirstOrDefault(c => c.Id == id.Value);
                if (card == null || !a.StudentAlbums.TryGetValue(card.StudentCardMId, out var album)) { continue; }
                var added = (data.StudentStatus ?? new BattleStudentStatusData[0]).Where(st => st != null && st.Id == card.Id).Sum(st => st.AdditionalIntimacy);
                album.Intimacy = Math.Min(maxIntimacy, album.Intimacy + quest.Int("intimacy") + added);
                changes.StudentAlbums.TryAdd(card.StudentCardMId, album);
            }

            return new BattleClearResult(new[] { record }, a.Status(), changes.ItemArray, changes.Students.ToArray(), changes.StudentAlbumArray,
                changes.Yokais.ToArray(), changes.YokaiAlbumArray, MissionApi.Count(s, a, MissionType.QuestWinCount).ToArray(), guildBonus, exp, coin, ap, gained.ToArray(), sentToBox, isFirstClear);
        }

        /// <summary>100 plus GUILD_BONUS_AT_ONE for each other member of the player's guild who played a quest within GUILD_BONUS_TIME, up to GUILD_BONUS_MAX_RATE.</summary>
        public static int GuildBonusPercent(World w, Account a, long now)
        {
            var m = w.Master;
            if (a.GuildId == null || !w.GuildRecords.TryGetValue(a.GuildId.Value, out var guild)) { return 100; }
            var since = now - m.IntParam("GUILD_BONUS_TIME", 3600);
            var active = guild.Members.Keys.Where(id => id != a.UserId).Select(w.FindAccount).Count(o => o != null && since < o.LastPlayQuestAt);
            return 100 + Math.Min(m.IntParam("GUILD_BONUS_MAX_RATE", 30), active * m.IntParam("GUILD_BONUS_AT_ONE", 5));
        }

        /// <summary>The event's rewards for its item count going from <paramref name="before"/> to <paramref name="after"/>: each
        /// m_quest_event_item_collect_reward_item whose requirement it passed; past the last requirement of all the event's
        /// rewards (items, voices, backgrounds, stories, stamps), each loop_reward_require_item_amount more gives the next loop reward in turn.</summary>
        static List<(int itemMId, int amount)> EventRewards(MasterData m, Row eventRow, int before, int after)
        {
            var eventId = eventRow.Int("event_id");
            var items = m.Table("m_quest_event_item_collect_reward_item").Where(r => r.Int("event_id") == eventId).ToList();
            var rewards = items.Where(r => before < r.Int("require_event_item_amount") && r.Int("require_event_item_amount") <= after)
                .OrderBy(r => r.Int("require_event_item_amount")).Select(r => (r.Int("item_m_id"), r.Int("item_amount"))).ToList();
            var unlocks = new[] { "m_reward_voice_event", "m_background_event", "m_story_event_episode", "m_stamp_event" }
                .SelectMany(t => m.Table(t).Where(r => r.Int("event_kind") == (int)EventKind.ItemCollect && r.Int("event_id") == eventId))
                .Select(r => int.Parse(r.Str("require_variable1")));
            var last = items.Select(r => r.Int("require_event_item_amount")).Concat(unlocks).DefaultIfEmpty(0).Max();
            var loop = m.Table("m_quest_event_item_collect_reward_loop").Where(r => r.Int("event_id") == eventId).OrderBy(r => r.Int("index")).ToList();
            var step = eventRow.Int("loop_reward_require_item_amount");
            if (loop.Count > 0 && step > 0 && last < after)
            {
                for (var i = Math.Max(0, (before - last) / step); i < (after - last) / step; i++)
                {
                    rewards.Add((loop[i % loop.Count].Int("item_m_id"), loop[i % loop.Count].Int("item_amount")));
                }
            }
            return rewards;
        }

        /// <summary>The best slayer rate (percent) of the deck's cards for the quest's event; 100 when none.</summary>
        static int SlayerBonusPercent(MasterData m, Account a, Row quest, int deckIndex)
        {
            var eventId = quest.IntOrNull("event_id");
            if (eventId == null) { return 100; }
            var deck = a.Decks.First(d => d.Index == deckIndex);
            var students = new[] { deck.StudentCard1, deck.StudentCard2, deck.StudentCard3, deck.SubStudentCard1, deck.SubStudentCard2 }
                .Select(id => a.Students.FirstOrDefault(c => c.Id == id)?.StudentCardMId).Where(id => id != null).ToList();
            var yokais = new[] { deck.YokaiCard1, deck.YokaiCard2, deck.YokaiCard3, deck.YokaiCard4, deck.YokaiCard5 }
                .Select(id => a.Yokais.FirstOrDefault(c => c.Id == id)?.YokaiCardMId).Where(id => id != null).ToList();
            return m.Table("m_quest_event_item_collect_slayer").Where(r => r.Int("event_id") == eventId.Value)
                .Where(r => (CharacterType)r.Int("character_type") == CharacterType.Student ? students.Contains(r.Int("card_m_id")) : yokais.Contains(r.Int("card_m_id")))
                .Select(r => r.Int("rate")).DefaultIfEmpty(100).Max();
        }

        // ---- battle_quest/give_up ----

        static ApiResponseData GiveUp(BattleGiveUpRequest req, Session s)
        {
            var a = s.Account;
            Verify(a, req.BattleSaveData);
            a.Battle = null;
            return new BattleGiveUpResponse(a.Status());
        }

        // ---- master lookups ----

        public static Row Quest(MasterData m, int id) => m.Table("m_quest").FirstOrDefault(r => r.Int("id") == id);

        static List<Row> Rewards(MasterData m, int setId, int pattern)
        {
            return m.Table("m_enemy_set_reward").Where(r => r.Int("enemy_set_id") == setId && r.Int("enemy_set_pattern") == pattern).OrderBy(r => r.Int("index")).ToList();
        }

        static int MoneyItem(MasterData m) => m.Table("m_item").First(r => (ItemType)r.Int("item_type") == ItemType.Money).Int("id");

        static Row Draw(Random rnd, List<Row> rows, Func<Row, int> weight)
        {
            var total = rows.Sum(weight);
            var roll = rnd.Next(Math.Max(1, total));
            foreach (var r in rows)
            {
                roll -= weight(r);
                if (roll < 0) { return r; }
            }
            return rows.First();
        }
    }
}
