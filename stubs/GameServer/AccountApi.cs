// Stand-in for the game's server: the account area. account/master_version, account/startup
// (a new account with the starter cards, deck and home characters of m_parameter),
// account/login (that account's whole state), account/end_tutorial, account/create_device_link_code
// (a code of digits for the account) and account/link_device (that account's id and secret, to the
// device that gives its id and code).
using System;
using System.Linq;
using System.Security.Cryptography;
using Product.DM;
using Product.DM.Private;

namespace GameServer
{
    public static class AccountApi
    {
        public static void Register(Api api)
        {
            api.Add<MasterVersionRequest>(MasterVersion);
            api.Add<StartupRequest>(Startup);
            api.Add<LoginRequest>(Login);
            api.Add<EndTutorialRequest>(EndTutorial);
            api.Add<CreateDeviceLinkCodeRequest>(CreateDeviceLinkCode);
            api.Add<LinkDeviceRequest>(LinkDevice);
        }

        static ApiResponseData MasterVersion(MasterVersionRequest req, Session s)
        {
            return new MasterVersionResponse(s.Master.Version, s.World.AppVersion);
        }

        static ApiResponseData Startup(StartupRequest req, Session s)
        {
            var w = s.World;
            var m = s.Master;
            var a = new Account
            {
                UserId = w.NewUserId(),
                Secret = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant(),
                CreatedAt = s.Now,
                Name = m.Param("FIRST_USER_NAME") ?? "",
                StoryFirstName = m.Param("FIRST_STORY_FIRST_NAME") ?? "",
                StoryLastName = m.Param("FIRST_STORY_LAST_NAME") ?? "",
                HomeCharacterMId1 = m.Param("FIRST_HOME_CHARACTER_M_ID1") == null ? (int?)null : m.IntParam("FIRST_HOME_CHARACTER_M_ID1"),
                HomeCharacterMId2 = m.Param("FIRST_HOME_CHARACTER_M_ID2") == null ? (int?)null : m.IntParam("FIRST_HOME_CHARACTER_M_ID2"),
                BackgroundType = BackgroundType.Normal,
                BackgroundMId = m.IntParam("FIRST_BACKGROUND_M_ID", 1),
                Level = 1,
                LevelExp = 0,
                Stamina = m.MaxStamina(1),
                StaminaUpdatedAt = s.Now,
            };

            // The starter cards, and the main deck made of them; the other decks start empty.
            var students = m.IntParams("FIRST_GAIN_STUDENT_CARD_M_ID").Select(id => Inventory.AddStudent(w, a, id, null).Id).ToList();
            var yokais = m.IntParams("FIRST_GAIN_YOKAI_CARD_M_ID").Select(id => Inventory.AddYokai(w, a, id, null).Id).ToList();
            var main = m.IntParam("STUDENT_NUM_IN_DECK", 3);
            var yokaiSlots = m.IntParam("YOKAI_NUM_IN_DECK", 5);
            long? At(System.Collections.Generic.List<long> ids, int i) => i < ids.Count ? ids[i] : (long?)null;
            long? Student(int i) => i < main ? At(students, i) : null;
            long? Sub(int i) => At(students, main + i);
            long? Yokai(int i) => i < yokaiSlots ? At(yokais, i) : null;
            for (var i = 0; i < m.IntParam("DECK_AMOUNT", 1); i++)
            {
                var name = DeckApi.DefaultName(m, i);
                a.Decks.Add(i == 0
                    ? new Deck(0, true, name, Student(0), Student(1), Student(2), Sub(0), Sub(1), Yokai(0), Yokai(1), Yokai(2), Yokai(3), Yokai(4))
                    : new Deck(i, false, name, null, null, null, null, null, null, null, null, null, null));
            }

            var firstStudent = a.Students.FirstOrDefault();
            a.ProfileCharacterType = CharacterType.Student;
            a.ProfileCardMId = firstStudent?.StudentCardMId ?? 0;
            a.FavoriteCharacterMId = a.HomeCharacterMId1 ?? (firstStudent == null ? 0 : m.StudentCard(firstStudent.StudentCardMId).Int("character_m_id"));

            if (w.NewAccountsEndTutorial)
            {
                // As if the tutorial had been played: its stories read, its quest cleared, a name of its own given.
                a.Name += " " + a.UserId;
                var chapter = m.IntParam("TUTORIAL_STORY_CHAPTER_M_ID");
                for (var i = 1; m.Param("TUTORIAL_STORY" + i + "_M_INDEX") != null; i++)
                {
                    ReadMainStory(w, a, chapter, m.IntParam("TUTORIAL_STORY" + i + "_M_INDEX"));
                }
                var quest = m.IntParam("TUTORIAL_QUEST_M_ID");
                a.Quests[quest] = new Quest(quest, QuestProgress.Clear, new int[0], new int[0]);
                FinishTutorial(w, a);
            }
            a.EasyTutorials.UnionWith(w.NewAccountsEndedEasyTutorials);
            w.Add(a);
            return new StartupResponse(a.UserId, a.Secret);
        }

        static ApiResponseData Login(LoginRequest req, Session s)
        {
            var w = s.World;
            var a = w.FindAccount(req.UserId);
            if (a == null || string.IsNullOrEmpty(req.Secret) || a.Secret != req.Secret)
            {
                // AccountDM.Login registers no handler: the client shows its fatal-error popup.
                throw new ApiException(ApplicationError.InvalidUser);
            }
            a.AccessToken = Guid.NewGuid().ToString("N");
            a.LastLoginAt = s.Now;
            var day = World.BonusDay(s.Now);
            if (day != a.LastLoginDay)
            {
                a.LastLoginDay = day;
                a.LoginDays++;
                foreach (var mission in s.Master.Table("m_mission").Where(r => r.Int("mission_type") == (int)MissionType.UserLoginCount))
                {
                    var stat = a.MissionStatistic(mission.Int("id"), s.Now);
                    stat.CurrentCount = a.LoginDays;
                    stat.LastUpdatedAt = s.Now;
                }
            }
            UnlockQuests(s.Master, a, s.Now);

            return new LoginResponse(
                a.AccessToken,
                a.IsEndTutorial,
                a.Status(),
                a.Profile(),
                a.Items.Values.ToArray(),
                a.Quests.Values.OrderBy(q => q.QuestMId).ToArray(),
                a.QuestEventTutorialInfos.ToArray(),
                a.Students.ToArray(),
                a.StudentAlbums.Values.ToArray(),
                a.Yokais.ToArray(),
                a.YokaiAlbums.Values.ToArray(),
                a.Decks.ToArray(),
                a.EasyTutorials.Select(t => new EasyTutorialProgress(t)).ToArray(),
                a.MainStories.ToArray(),
                a.CharacterStories.ToArray(),
                a.LetterStories.ToArray(),
                a.EventStories.ToArray(),
                a.CareInfos.Values.ToArray(),
                a.PatInfo,
                a.Characters.Values.ToArray(),
                a.PurchaseInfo,
                a.ShopItemSummaries.Values.ToArray(),
                a.ShopMoneySummaries.Values.ToArray(),
                a.BlockUserIds.ToArray(),
                a.GuildId.HasValue && w.Guilds.TryGetValue(a.GuildId.Value, out var guild) ? guild : null,
                a.MissionStatistics.Values.ToArray(),
                a.TagLastReadAt);
        }

        static ApiResponseData EndTutorial(EndTutorialRequest req, Session s)
        {
            var a = s.Account;
            var m = s.Master;
            foreach (var name in new[] { req.UserName, req.StoryFirstName, req.StoryLastName })
            {
                if (string.IsNullOrWhiteSpace(name) || HasNgWord(m, name))
                {
                    throw new ApiException(ApplicationError.InvalidInputData);
                }
            }
            a.Name = req.UserName;
            a.StoryFirstName = req.StoryFirstName;
            a.StoryLastName = req.StoryLastName;
            FinishTutorial(s.World, a);
            return new EndTutorialResponse(a.EasyTutorials.Select(t => new EasyTutorialProgress(t)).ToArray());
        }

        static ApiResponseData CreateDeviceLinkCode(CreateDeviceLinkCodeRequest req, Session s)
        {
            // A new code replaces the last one; the device link input takes digits only.
            s.Account.DeviceLinkCode = RandomNumberGenerator.GetInt32(100000000).ToString("D8");
            var updated = MissionApi.Count(s, s.Account, MissionType.UserGenerateDeviceLinkCode);
            return new CreateDeviceLinkCodeResponse(s.Account.DeviceLinkCode, updated.ToArray());
        }

        static ApiResponseData LinkDevice(LinkDeviceRequest req, Session s)
        {
            var a = s.World.FindAccount(req.ToUserId);
            if (a == null || string.IsNullOrEmpty(a.DeviceLinkCode) || a.DeviceLinkCode != req.DeviceLinkCode)
            {
                // AccountDM.LinkDevice shows its wrong user ID or code error for this one.
                throw new ApiException(ApplicationError.InvalidInputData);
            }
            // A code takes the account over once.
            a.DeviceLinkCode = null;
            return new LinkDeviceResponse(a.UserId, a.Secret);
        }

        // ------------------------------------------------------------------ shared rules

        /// <summary>The end of the tutorial: the flag, and the tutorial clear rewards open now (m_tutorial_clear_reward) into the present box.</summary>
        public static void FinishTutorial(World w, Account a)
        {
            if (a.IsEndTutorial) { return; }
            a.IsEndTutorial = true;
            foreach (var reward in w.Master.Table("m_tutorial_clear_reward").Where(r => MasterData.IsOpen(r, w.Now)))
            {
                foreach (var item in w.Master.Table("m_tutorial_clear_reward_item").Where(r => r.Int("tutorial_clear_reward_m_id") == reward.Int("id")))
                {
                    w.AddPresent(a, item.Int("item_m_id"), item.Int("amount"), ItemHistoryReason.TutorialClear, reward.Int("id"));
                }
            }
        }

        /// <summary>Marks a main story episode read; the first time, its reward goes to the present box.</summary>
        public static void ReadMainStory(World w, Account a, int chapter, int index)
        {
            if (a.HasReadMainStory(chapter, index)) { return; }
            a.MainStories.Add(new UserMainStory(chapter, index));
            var episode = w.Master.Table("m_story_main_episode").FirstOrDefault(r => r.Int("story_chapter_m_id") == chapter && r.Int("story_index") == index);
            var item = episode?.IntOrNull("reward_item_m_id");
            if (item != null && episode.Int("reward_item_amount") > 0)
            {
                w.AddPresent(a, item.Value, episode.Int("reward_item_amount"), ItemHistoryReason.MainStory, chapter, index);
            }
        }

        /// <summary>Opens (progress New) every quest whose level, previous quest and open dates allow it now.</summary>
        public static void UnlockQuests(MasterData m, Account a, long now)
        {
            foreach (var q in m.Table("m_quest"))
            {
                var id = q.Int("id");
                if (a.Quests.ContainsKey(id)) { continue; }
                var level = q.IntOrNull("require_level");
                var previous = q.IntOrNull("require_quest_m_id");
                var open = (level == null || level.Value <= a.Level)
                    && (previous == null || (a.Quests.TryGetValue(previous.Value, out var p) && p.Progress == QuestProgress.Clear))
                    && MasterData.IsOpen(q, now, "open_date_start_at", "open_date_end_at");
                if (open)
                {
                    a.Quests[id] = new Quest(id, QuestProgress.New, new int[0], new int[0]);
                }
            }
        }

        /// <summary>The server's NG word check (m_ng_word), as NgWordDM does it.</summary>
        public static bool HasNgWord(MasterData m, string text)
        {
            return m.Table("m_ng_word").Any(r => !string.IsNullOrEmpty(r.Str("word")) && text.IndexOf(r.Str("word"), StringComparison.OrdinalIgnoreCase) >= 0);
        }
    }
}
