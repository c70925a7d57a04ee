// Stand-in for the game's server: missions (m_mission). mission/read_cleared marks cleared
// missions seen (others are left as they are); mission/gain_rewards gives a cleared mission's
// rewards once. Progress is worked out as the client's MissionVO does: from the level, the stories
// read, the cards held, or the server's counters (MissionStatistic.current_count); daily counters
// restart at MISSION_RESET_HOUR.
using System.Collections.Generic;
using System.Linq;
using Product.DM;
using Product.DM.Private;

namespace GameServer
{
    public static class MissionApi
    {
        public static void Register(Api api)
        {
            api.Add<MissionReadClearedRequest>(ReadCleared);
            api.Add<MissionGainRewardsRequest>(GainRewards);
        }

        static ApiResponseData ReadCleared(MissionReadClearedRequest req, Session s)
        {
            var updated = new List<MissionStatistic>();
            foreach (var id in (req.MissionMIds ?? new int[0]).Distinct())
            {
                var mission = s.Master.Mission(id);
                if (mission == null || !IsClear(s, s.Account, mission)) { continue; }
                var stat = Statistic(s, s.Account, mission);
                stat.IsReadCleared = true;
                stat.LastUpdatedAt = s.Now;
                updated.Add(stat);
            }
            return new MissionReadClearedResponse(updated.ToArray());
        }

        static ApiResponseData GainRewards(MissionGainRewardsRequest req, Session s)
        {
            var a = s.Account;
            var missions = (req.MissionMIds ?? new int[0]).Distinct().Select(id => s.Master.Mission(id)).ToList();
            if (missions.Any(m => m == null || !MasterData.IsOpen(m, s.Now) || !IsClear(s, a, m) || Statistic(s, a, m).IsGainedReward))
            {
                throw new ApiException(ApplicationError.MissionCanNotGain);
            }
            var rewards = missions.SelectMany(m => new[] { 1, 2, 3 }
                .Where(i => m.IntOrNull("reward_item" + i + "_m_id") != null)
                .Select(i => (item: m.Int("reward_item" + i + "_m_id"), amount: m.Int("reward_item" + i + "_amount"))))
                .GroupBy(r => r.item).Select(g => (item: g.Key, amount: g.Sum(r => r.amount))).ToList();
            if (rewards.Any(r => !Inventory.CanGive(a, s.Master, r.item, r.amount)))
            {
                throw new ApiException(ApplicationError.MissionCanNotGain);
            }
            var changes = new Changes();
            foreach (var r in rewards) { Inventory.Give(s.World, a, r.item, r.amount, changes); }
            var updated = new List<MissionStatistic>();
            foreach (var mission in missions)
            {
                var stat = Statistic(s, a, mission);
                stat.IsGainedReward = true;
                stat.LastUpdatedAt = s.Now;
                updated.Add(stat);
            }
            return new MissionGainRewardsResponse(updated.ToArray(), a.Status(), changes.ItemArray, changes.Students.ToArray(),
                changes.StudentAlbumArray, changes.Yokais.ToArray(), changes.YokaiAlbumArray);
        }

        /// <summary>The player's statistic of a mission; a daily one last touched before today's reset starts over.</summary>
        public static MissionStatistic Statistic(Session s, Account a, Row mission)
        {
            var stat = a.MissionStatistic(mission.Int("id"), s.Now);
            if ((MissionCategoryType)mission.Int("mission_category_type") == MissionCategoryType.Daily)
            {
                var hour = s.Master.IntParam("MISSION_RESET_HOUR", 4);
                var border = World.BonusDayStart(World.BonusDay(s.Now)) + (hour - AppConst.LoginBonusUpdateHour) * 3600L;
                if (border > s.Now) { border -= 86400; }
                if (stat.LastUpdatedAt < border)
                {
                    stat.CurrentCount = 0;
                    stat.IsGainedReward = false;
                    stat.IsReadCleared = false;
                    stat.LastUpdatedAt = s.Now;
                }
            }
            return stat;
        }

        /// <summary>Adds to the server-kept counter of every open mission of <paramref name="type"/> (e.g. a quest won).</summary>
        public static List<MissionStatistic> Count(Session s, Account a, MissionType type, int amount = 1)
        {
            var updated = new List<MissionStatistic>();
            foreach (var mission in s.Master.Table("m_mission").Where(m => m.Int("mission_type") == (int)type && MasterData.IsOpen(m, s.Now)))
            {
                var stat = Statistic(s, a, mission);
                stat.CurrentCount += amount;
                stat.LastUpdatedAt = s.Now;
                updated.Add(stat);
            }
            return updated;
        }

        public static bool IsClear(Session s, Account a, Row mission)
        {
            var type = (MissionType)mission.Int("mission_type");
            var need = type == MissionType.AllBeginner || type == MissionType.AllDaily
                ? s.Master.Table("m_mission").Count(m => m.Int("mission_category_type") == mission.Int("mission_category_type") && m.Int("mission_type") != (int)type)
                : mission.Int("require_count");
            return Progress(s, a, mission) >= need;
        }

        static int Progress(Session s, Account a, Row mission)
        {
            var v1 = mission.Int("mission_variable1");
            var v2 = mission.Int("mission_variable2");
            switch ((MissionType)mission.Int("mission_type"))
            {
                case MissionType.UserLv: return a.Level;
                case MissionType.StoryMainRead: return a.HasReadMainStory(v1, v2) ? 1 : 0;
                case MissionType.StoryCharacterRead: return a.CharacterStories.Any(c => c.CharacterMId == v1 && c.StoryIndex == v2) ? 1 : 0;
                case MissionType.StoryCharacterReadTotal: return a.CharacterStories.Select(c => c.CharacterMId).Distinct().Count();
                case MissionType.UserCollectCardTotal: return a.StudentAlbums.Count + a.YokaiAlbums.Count;
                case MissionType.UserCollectCard:
                    return a.StudentAlbums.Keys.Count(id => s.Master.StudentCard(id)?.Int("character_m_id") == v1)
                        + a.YokaiAlbums.Keys.Count(id => s.Master.YokaiCard(id)?.Int("character_m_id") == v1);
                case MissionType.QuestStageRankAllWin:
                    return new[] { v1, v2, mission.Int("mission_variable3") }.Count(q => a.Quests.TryGetValue(q, out var quest) && quest.Progress == QuestProgress.Clear);
                case MissionType.AllBeginner:
                case MissionType.AllDaily:
                    var type = mission.Int("mission_type");
                    return s.Master.Table("m_mission")
                        .Where(m => m.Int("mission_category_type") == mission.Int("mission_category_type") && m.Int("mission_type") != type)
                        .Count(m => IsClear(s, a, m));
                default: return Statistic(s, a, mission).CurrentCount;
            }
        }
    }
}
