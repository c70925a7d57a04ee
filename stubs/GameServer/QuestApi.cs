// Stand-in for the game's server: quest select. quest/read (the new quests the player has seen
// become Playing, so their "new" marks go) and quest/read_event_tutorial (an event's tutorial seen),
// with the rules of m_quest the battle handlers share: open (date range and m_quest_open_time
// windows), unlocked (required level and quest) and bonus time (m_quest_bonus).
using System;
using System.Globalization;
using System.Linq;
using Product.DM;
using Product.DM.Private;

namespace GameServer
{
    public static class QuestApi
    {
        public static void Register(Api api)
        {
            api.Add<QuestReadRequest>(Read);
            api.Add<QuestReadEventTutorialRequest>(ReadEventTutorial);
        }

        static ApiResponseData Read(QuestReadRequest req, Session s)
        {
            var a = s.Account;
            var m = s.Master;
            var updated = new System.Collections.Generic.List<Quest>();
            foreach (var q in (req.Quests ?? new Quest[0]).Where(q => q != null))
            {
                var quest = BattleApi.Quest(m, q.QuestMId);
                // Only an open quest the player can play, and has not played yet, is read.
                if (quest == null || !IsOpen(m, quest, s.Now) || Progress(m, a, quest) != QuestProgress.New)
                {
                    continue;
                }
                var record = new Quest(q.QuestMId, QuestProgress.Playing, new int[0], new int[0]);
                a.Quests[q.QuestMId] = record;
                updated.Add(record);
            }
            return new QuestReadResponse(updated.ToArray());
        }

        static ApiResponseData ReadEventTutorial(QuestReadEventTutorialRequest req, Session s)
        {
            var a = s.Account;
            var exists = req.EventKind == EventKind.ItemCollect
                && s.Master.Table("m_quest_event_item_collect").Any(r => r.Int("event_id") == req.EventId);
            if (!exists)
            {
                throw new ApiException(ApplicationError.QuestNotOpen);
            }
            if (!a.QuestEventTutorialInfos.Any(t => t.EventKind == req.EventKind && t.EventId == req.EventId))
            {
                a.QuestEventTutorialInfos.Add(new QuestEventTutorialInfo(req.EventKind, req.EventId));
            }
            return new QuestReadEventTutorialResponse();
        }

        /// <summary>The player's progress of a quest: the record's, else New when its level and quest requirements pass, else Lock.</summary>
        public static QuestProgress Progress(MasterData m, Account a, Row quest)
        {
            if (a.Quests.TryGetValue(quest.Int("id"), out var record)) { return record.Progress; }
            var level = quest.IntOrNull("require_level");
            var required = quest.IntOrNull("require_quest_m_id");
            var passLevel = level == null || a.Level >= level.Value;
            var passQuest = required == null || (a.Quests.TryGetValue(required.Value, out var r) && r.Progress == QuestProgress.Clear);
            return passLevel && passQuest ? QuestProgress.New : QuestProgress.Lock;
        }

        /// <summary>Open: inside its date range and, when it has open-time rows, inside one of their windows now.</summary>
        public static bool IsOpen(MasterData m, Row quest, long now)
        {
            if (!MasterData.IsOpen(quest, now, "open_date_start_at", "open_date_end_at")) { return false; }
            var times = m.Table("m_quest_open_time").Where(r => r.Int("quest_m_id") == quest.Int("id")).ToList();
            return times.Count == 0 || times.Any(r => MasterData.IsOpen(r, now, "start_date_at", "end_date_at") && InDailyWindow(now, r.Str("start_at"), r.Str("end_at")));
        }

        /// <summary>Whether one of the quest's m_quest_bonus rows is running now.</summary>
        public static bool IsBonusTime(MasterData m, int questMId, long now)
        {
            return m.Table("m_quest_bonus").Where(r => r.Int("quest_m_id") == questMId)
                .Any(r => MasterData.IsOpen(r, now, "start_date_at", "end_date_at") && InDailyWindow(now, r.Str("start_at"), r.Str("end_at")));
        }

        /// <summary>Whether the time of day (app time zone) of <paramref name="now"/> is in [start, end) ("HH:mm" or "HH:mm:ss"; a window may pass midnight).</summary>
        static bool InDailyWindow(long now, string start, string end)
        {
            if (!TryTime(start, out var s) || !TryTime(end, out var e)) { return true; }
            var t = TimeSpan.FromSeconds(((now + AppConst.AppTzOffset * 3600L) % 86400 + 86400) % 86400);
            return s <= e ? s <= t && t < e : s <= t || t < e;
        }

        static bool TryTime(string text, out TimeSpan time)
        {
            return TimeSpan.TryParseExact(text ?? "", new[] { @"hh\:mm\:ss", @"hh\:mm", @"h\:mm" }, CultureInfo.InvariantCulture, out time);
        }
    }
}
