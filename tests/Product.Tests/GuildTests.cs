using System;
using System.IO;
using System.Linq;
using GameServer;
using Xunit;

namespace Product.Tests
{
    /// <summary>Guild: create, search and join, chat, members and greetings, leader tools, leave.</summary>
    public class GuildTests
    {
        /// <summary>A new account at <paramref name="level"/> reaches Home (logging in again after its first run, after
        /// <paramref name="whileAway"/>); returns its user id.</summary>
        static int NewAccountAtHome(Server server, int level = 10, Action<int> whileAway = null)
        {
            var data = Harness.Start();
            Harness.FirstRunToHome();
            var id = server.World.LastAccount.UserId;
            server.World.Edit(id, a => a.Level = level);
            Harness.Quit();
            whileAway?.Invoke(id);
            Harness.Start(data);
            Harness.TapTitle();
            Harness.WaitForObject("HeaderParts(Clone)");
            Harness.RunUntil(() => !Harness.Exists("SceneLoadingParts(Clone)"), 600);
            return id;
        }

        /// <summary>A new account at Home creates the guild "Night Owls"; returns its leader and its record.</summary>
        static (int leader, GuildRecord guild) NewGuild(Server server, string introduction = "", bool approval = false)
        {
            var leader = NewAccountAtHome(server);
            CreateGuild("Night Owls", introduction, approval);
            return (leader, server.World.GuildRecords.Values.Single());
        }

        /// <summary>A player named Mo (logged out), then a leader at Home with a new "Night Owls" (see <see cref="NewGuild"/>).</summary>
        static (int mo, int leader, GuildRecord guild) MoThenNewGuild(Server server, bool approval = false)
        {
            var mo = NewAccountAtHome(server);
            server.World.Edit(mo, a => a.Name = "Mo");
            Harness.Quit();
            var (leader, guild) = NewGuild(server, approval: approval);
            return (mo, leader, guild);
        }

        /// <summary><paramref name="userId"/> (logged in) joins the guild directly, through the server's request path.</summary>
        static void JoinDirectly(Server server, int userId, long guildId)
        {
            Post(server, userId, "guild/direct_join", "{\"guild_id\":" + guildId + "}");
        }

        const string Ok = "PopupContentBaseParts(Clone)/buttonRootGroup/buttonRoot/buttonsGroup/buttons[1]";
        const string GuildName = "GuildTopScreen(Clone)/headerObjGroup/GuildNameGroup/GuildName";
        const string FooterGuild = "guildObjGroup/buttonGroup/button";

        /// <summary>From Home, through the footer, to the guild screen of a player in no guild.</summary>
        static void OpenNotJoined()
        {
            Harness.Tap(FooterGuild);
            Harness.WaitForObject("GuildNotJoinTopScreen(Clone)");
            Harness.RunUntil(() => !Harness.Exists("SceneLoadingParts(Clone)"), 600);
        }

        /// <summary>Creates a guild through the create tab; leaves the player on the guild's top screen.</summary>
        static void CreateGuild(string name, string introduction = "", bool approval = false)
        {
            OpenNotJoined();
            Harness.Type("GuildName", name);
            Harness.Type("Introduction", introduction);
            if (approval) { Press("AutoApproval"); }
            Press("CreateButton");

            Confirm("Create the guild with these settings?", "Guild " + name + " created.");
            Harness.WaitForObject("GuildTopScreen(Clone)");
            Harness.RunUntil(() => Harness.Describe(GuildName) == "\"" + name + "\"", 600);
        }

        /// <summary>Taps OK (once) on the popup showing <paramref name="text"/> once it takes taps (its opening ended);
        /// <paramref name="under"/> popups stay open beneath it.</summary>
        static void TapOk(string text, int under = 0)
        {
            Harness.WaitFor(text);
            // The popup before it closes first.
            Harness.RunUntil(() => Harness.Tree().Split("PopupBaseParts(Clone) [").Length == under + 2, 600);
            Harness.Frames(15);
            // A confirmation's OK (once); an alert (no buttons) closes with its close button, tapped again while an
            // earlier tap's lock holds. The popup on top is the last one showing the control.
            string Last(string path)
            {
                var n = 0;
                while (Harness.Exists("PopupBaseParts(Clone)#" + (n + 1) + "/" + path)) { n++; }
                return n == 0 ? null : "PopupBaseParts(Clone)#" + n + "/" + path;
            }
            const string Content = "rootGroup/root/PopupContentBaseParts(Clone)/";
            var confirm = Last(Content + "buttonRootGroup/buttonRoot") != null && (under == 0 || Last("closeButtonGroup/closeButton") == null
                || Harness.Tree().LastIndexOf("buttonRoot\n") > Harness.Tree().LastIndexOf("closeButton ["));
            for (var i = 0; i < (confirm ? 1 : 5) && Harness.Shows(text); i++)
            {
                var target = confirm ? Last(Content + "buttonRootGroup/buttonRoot/buttonsGroup/buttons[1]") : Last("closeButtonGroup/closeButton");
                if (target == null) { break; }
                Press(target);
                Harness.RunUntil(() => !Harness.Shows(text), confirm ? 600 : 60);
            }
            if (Harness.Shows(text)) { Assert.Fail("the popup '" + text + "' stayed:\n" + Harness.Tree()); }
        }

        /// <summary>OK on the confirmation <paramref name="question"/>, then on the popup <paramref name="done"/> that follows it.</summary>
        static void Confirm(string question, string done, int under = 0)
        {
            TapOk(question, under);
            TapOk(done, under);
        }

        /// <summary>On the guild screen of a player in no guild: the search tab, search by ID; the result's first button
        /// (join or apply) is then "GuildInfoParts(Clone)/button1ObjGroup/ButtonGroup/Button".</summary>
        static void SearchById(long guildId)
        {
            Press("headerObjGroup/TabGroup/Tab/buttonsGroup/buttons[1]");
            Press("IdSearchButton");
            Harness.WaitForObject("GuildIdSearchParts(Clone)");
            Harness.Type("idInput", guildId.ToString());
            Press("searchButton");
            Harness.WaitForObject("GuildInfoParts(Clone)");
        }

        const string Button1 = "GuildInfoParts(Clone)/button1ObjGroup/ButtonGroup/Button";

        /// <summary>Taps, then lets the tap's lock and any opening animation end.</summary>
        static void Press(string path)
        {
            Harness.Tap(path);
            Harness.Frames(15);
        }

        /// <summary>A request of <paramref name="userId"/>'s (logged in) through the server's own request path, as the client posts it.</summary>
        static string Post(Server server, int userId, string path, string p)
        {
            var form = new System.Collections.Generic.Dictionary<string, string> { ["p"] = p, ["t"] = server.World.FindAccount(userId).AccessToken };
            return server.Api.Handle(path, form, userId.ToString());
        }


        [Fact]
        public void PlayerCreatesAGuildAndLeadsIt()
        {
            using (var server = Harness.StartServer(true))
            {
                var (id, guild) = NewGuild(server, "We play at night.");

                Assert.Equal("\"Night Owls\"", Harness.Describe(GuildName));
                Assert.Equal(("Night Owls", "We play at night.", id), (guild.Name, guild.Introduction, guild.LeaderId));
                Assert.Equal(guild.Id, server.World.FindAccount(id).GuildId);
            }
        }

        [Fact]
        public void SecondPlayerFindsTheGuildByIdAppliesAndCancels()
        {
            using (var server = Harness.StartServer(true))
            {
                var (_, guild) = NewGuild(server, "We play at night.", approval: true);
                Harness.Quit();

                var second = NewAccountAtHome(server);
                OpenNotJoined();
                SearchById(guild.Id);
                Assert.True(Harness.Shows("We play at night."));
                Assert.Equal("\"Apply\"", Harness.Describe("GuildInfoParts(Clone)/button1ObjGroup/ButtonTextGroup/ButtonText"));
                Press(Button1);
                Confirm("Apply to Night Owls?", "You applied to Night Owls.");
                Assert.Equal(new[] { second }, guild.Applicants.Keys);
                Assert.Equal(guild.Id, server.World.FindAccount(second).AppliedGuildId);

                // The application shows on the search tab, with its cancel button.
                Harness.WaitFor("Cancel application");
                Press(Button1);
                Confirm("Cancel your application to Night Owls?", "Your application to Night Owls was cancelled.");
                Assert.Empty(guild.Applicants);
                Assert.Null(server.World.FindAccount(second).AppliedGuildId);
            }
        }

        const string Backable = "BackableContentParts(Clone)/backButtonGroup/backButton";
        const string ConditionSearch = "GuildConditionSearchParts(Clone)/searchButtonGroup/searchButton";

        /// <summary>Opens the value picker of <paramref name="button"/>, taps the value showing <paramref name="value"/> and OK.</summary>
        static void Pick(string button, string value)
        {
            Press(button);
            Harness.WaitForObject("ValueInfoParts(Clone)");
            var n = 1;
            while (n < 20 && Harness.Describe("ValueInfoParts(Clone)#" + n + "/buttonTextGroup/buttonText") != "\"" + value + "\"") { n++; }
            Press("ValueInfoParts(Clone)#" + n + "/buttonGroup/button");
            Press(Ok);
            Harness.RunUntil(() => !Harness.Exists("SelectInfoParts(Clone)"), 300);
        }

        [Fact]
        public void SecondPlayerFindsTheGuildByRecommendationAndByConditions()
        {
            using (var server = Harness.StartServer(true))
            {
                var (leader, guild) = NewGuild(server, "We play at night.");
                guild.Mood1 = Product.DM.GuildMoodType.Chatty;
                server.World.Edit(leader, a => a.FavoriteCharacterMId = 2);
                Harness.Quit();

                var second = NewAccountAtHome(server);
                OpenNotJoined();
                Press("headerObjGroup/TabGroup/Tab/buttonsGroup/buttons[1]");

                // Recommended: the guild with room. Its info opens its page, whose back returns to the result; the
                // search's back closes it.
                Press("RecommendSearchButton");
                Press("GuildRecommendSearchParts(Clone)/searchButtonGroup/searchButton");
                Harness.WaitFor("We play at night.");
                Press("GuildInfoParts(Clone)/button2ObjGroup/ButtonGroup/Button");
                Harness.WaitForObject("GuildTopScreen(Clone)/backButtonObjGroup/ButtonGroup/Button");
                Press("GuildTopScreen(Clone)/backButtonObjGroup/ButtonGroup/Button");
                Harness.WaitForObject("GuildNotJoinTopScreen(Clone)");
                Assert.True(Harness.Shows("We play at night."));
                Press(Backable);
                Assert.False(Harness.Exists("GuildRecommendSearchParts(Clone)"));

                // By conditions, the guild now full: mood, sort and favourite picked, the favourite's presence and full
                // guilds asked for, the guild found.
                Post(server, second, "backdoor/direct_join_full_member", "{\"guild_id\":" + guild.Id + "}");
                Press("ConditionalSearchButton");
                Pick("moodType1Button", "Chatty");
                Pick("sortButton", "Members, many first");
                Pick("favoriteCharacterButton", "Student B");
                Assert.Equal(new[] { "\"Chatty\"", "\"Members, many first\"", "\"Student B\"" },
                    new[] { "moodType1", "sort", "favoriteCharacter" }.Select(t => Harness.Describe("GuildConditionSearchParts(Clone)/" + t + "Group/" + t)));
                Press("isExist");
                Press("isIncludeFullMember");
                Press(ConditionSearch);
                Harness.WaitForObject("GuildInfoWithFrameParts(Clone)");
                Assert.True(Harness.Shows("Night Owls"));
                Press(Backable);

                // Each toggle turned the other way leaves the guild out: full guilds, the favourite's presence, auto approval.
                foreach (var toggle in new[] { "isIncludeFullMember", "isExist", "autoApproval" })
                {
                    Press(toggle);
                    Press(ConditionSearch);
                    TapOk("No guild found.");
                    Press(toggle);
                }
                Assert.Equal(4, server.World.RequestLog.Count(p => p == "guild/search_by_info"));
            }
        }

        const string ChatTab = "GuildTopScreen(Clone)/headerObjGroup/TabRootGroup/TabRoot/TabGroup/Tab/buttonsGroup/buttons[1]";
        const string Settings = "GuildTopScreen(Clone)/headerObjGroup/TabRootGroup/TabRoot/TabGroup/Tab/buttonsGroup/buttons[2]";

        /// <summary>On the guild's top screen: the chat tab, then a message typed and sent.</summary>
        static void SendChat(string text)
        {
            Press(ChatTab);
            Harness.WaitForObject("ChatParts/inputGroup/input");
            Harness.Type("ChatParts/inputGroup/input", text);
            Press("ChatParts/sendButtonGroup/sendButton");
            // Sent: the input is emptied, and the message comes back in the list.
            Harness.RunUntil(() => Harness.Texts().Count(t => t == "\"" + text + "\"") == 1 && !Harness.Texts().Contains("input=\"" + text + "\""), 600);
            Harness.Frames(30);
        }

        [Fact]
        public void MembersChatAndSeeEachOthersMessagesInOrder()
        {
            using (var server = Harness.StartServer(true))
            {
                var (leader, guild) = NewGuild(server);
                SendChat("Welcome, everyone");
                Harness.Quit();

                var member = NewAccountAtHome(server);
                JoinDirectly(server, member, guild.Id);
                OpenJoined();
                Assert.Equal(new[] { leader, member }, guild.Members.Keys.OrderBy(k => k));
                SendChat("Hello from the new one");

                var texts = Harness.Texts().ToList();
                Assert.True(texts.IndexOf("\"Welcome, everyone\"") >= 0 && texts.IndexOf("\"Welcome, everyone\"") < texts.IndexOf("\"Hello from the new one\""), string.Join("|", texts));
                Assert.Equal(new[] { (leader, "Welcome, everyone"), (member, "Hello from the new one") },
                    server.World.GuildChats[guild.Id].Select(c => (c.SendUser.Id, c.Message)));
            }
        }

        [Fact]
        public void MessagesFetchedTogetherShowOnceInOrderThroughLaterPolls()
        {
            using (var server = Harness.StartServer(true))
            {
                var (leader, _, _) = GuildOfTwo(server);
                var sent = new[] { "First", "Second", "Third" };
                foreach (var text in sent) { Post(server, leader, "chat/send", "{\"room_type\":1,\"message\":\"" + text + "\"}"); }

                // The member's chat gets the three in one answer, then polls again (GUILD_CHAT_POLLING_INTERVAL).
                OpenJoined();
                Press(ChatTab);
                Harness.WaitFor("Third");
                int Fetches() => server.World.RequestLog.Count(p => p == "chat/fetch");
                var fetches = Fetches();
                Assert.True(Harness.RunUntil(() => Fetches() > fetches, 20000));
                Harness.Frames(60);
                Assert.Equal(sent.Select(t => "\"" + t + "\""), Harness.Texts().Where(t => sent.Any(s => t == "\"" + s + "\"")));
            }
        }

        [Fact]
        public void GuildScreenShowsItsHelpAChatPostersPageAndTheStampList()
        {
            using (var server = Harness.StartServer(true))
            {
                var (leader, member, guild) = GuildOfTwo(server);
                Post(server, leader, "chat/send", "{\"room_type\":1,\"message\":\"Hi from Lu\"}");
                OpenJoined();

                Press("GuildTopScreen(Clone)/infoButtonGroup/infoButton");
                Harness.WaitFor("Chat and greet your guild members.");
                Press("PopupBaseParts(Clone)/closeButtonGroup/closeButton");
                Assert.True(Harness.RunUntil(() => !Harness.Exists("PopupBaseParts(Clone)"), 300));

                // The chat: the poster's icon opens the poster's page; the stamp button opens the stamp list.
                Press(ChatTab);
                Harness.WaitFor("Hi from Lu");
                Press("ChatOtherListParts(Clone)/iconButtonGroup/iconButton");
                Harness.WaitForObject("GuildUserInfoScreen(Clone)");
                Harness.RunUntil(() => Harness.Describe("GuildUserInfoScreen(Clone)/userInfoObjGroup/UserNameGroup/UserName") == "\"Lu\"", 300);
                Press("GuildUserInfoScreen(Clone)/backButtonGroup/backButton");
                Harness.WaitForObject("GuildTopScreen(Clone)");
                Press("ChatParts/stampButtonGroup/stampButton");
                Harness.WaitForObject("StampSimpleListParts(Clone)");
            }
        }

        const string ChatBadge = "FooterParts(Clone)/guildNewBadgeGroup/guildNewBadge";

        [Fact]
        public void FooterBadgeShowsAnUnreadChatUntilTheChatIsSeen()
        {
            using (var server = Harness.StartServer(true))
            {
                var (leader, guild) = NewGuild(server);
                SendChat("Welcome, everyone");
                Harness.Quit();

                // The member, joined while away, logs in: the footer's chat poller finds the leader's message.
                NewAccountAtHome(server, whileAway: id => JoinDirectly(server, id, guild.Id));
                Harness.WaitForObject(ChatBadge, 600);

                // Seen in the chat; leaving the chat tab marks it read, and the badge goes.
                OpenJoined();
                Assert.True(Harness.Exists(ChatBadge));
                Press(ChatTab);
                Harness.WaitFor("Welcome, everyone");
                Press(Settings);
                Assert.True(Harness.RunUntil(() => !Harness.Exists(ChatBadge), 60), Harness.Tree());
            }
        }

        [Fact]
        public void NgWordInTheGuildNameIsRefusedBeforeAnyRequest()
        {
            using (var server = Harness.StartServer(true))
            {
                NewAccountAtHome(server);
                OpenNotJoined();
                Harness.Type("GuildName", "my ngword club");
                Press("CreateButton");
                TapOk("Create the guild with these settings?");
                Harness.WaitFor("Words that cannot be used in: guild name");
                Assert.DoesNotContain("guild/create", server.World.RequestLog);
                Assert.Empty(server.World.GuildRecords);
            }
        }

        [Fact]
        public void ServerRefusesWhatTheGuildRulesForbid()
        {
            using (var server = Harness.StartServer(true))
            {
                var (leader, guild) = NewGuild(server);
                Harness.Quit();
                var other = NewAccountAtHome(server);

                string Error(int user, string path, string p) => UnityEngine.JsonUtility.FromJson<ErrorEnvelope>(Post(server, user, path, p)).application_error.ToString();
                int Code(string name) => (int)System.Enum.Parse(typeof(Product.DM.ApplicationError), name);

                // Refused: an empty name, an application to a guild that takes members directly, the leader leaving,
                // dissolving with members in, a member's leader tools, a chat with an NG word.
                Assert.Equal(Code("InvalidInputData").ToString(), Error(other, "guild/create", "{\"name\":\" \"}"));
                Assert.Equal(Code("ChangeGuildSetting").ToString(), Error(other, "guild/apply", "{\"guild_id\":" + guild.Id + "}"));
                Assert.Equal("0", Error(other, "guild/direct_join", "{\"guild_id\":" + guild.Id + "}"));
                Assert.Equal(Code("GuildBecameLeader").ToString(), Error(leader, "guild/leave", "{}"));
                Assert.Equal(Code("GuildExistMember").ToString(), Error(leader, "guild/dissolve", "{}"));
                Assert.Equal(Code("GuildPermissionDenied").ToString(), Error(other, "guild/kick", "{\"user_id\":" + leader + "}"));
                Assert.Equal(Code("InvalidInputData").ToString(), Error(other, "chat/send", "{\"room_type\":1,\"message\":\"badword!\"}"));
                Assert.Equal(new[] { leader, other }, guild.Members.Keys.OrderBy(k => k));

                // Allowed: the member leaves, then the leader alone dissolves.
                Assert.Equal("0", Error(other, "guild/leave", "{}"));
                Assert.Equal("0", Error(leader, "guild/dissolve", "{}"));
                Assert.Empty(server.World.GuildRecords);
                Assert.Null(server.World.FindAccount(leader).GuildId);
            }
        }

        /// <summary>A guild "Night Owls" led by a player named Lu, with Mo (the player now on Home) as its second member.</summary>
        static (int leader, int member, GuildRecord guild) GuildOfTwo(Server server)
        {
            var (leader, guild) = NewGuild(server);
            server.World.Edit(leader, a => a.Name = "Lu");
            Harness.Quit();
            var member = NewAccountAtHome(server);
            server.World.Edit(member, a => a.Name = "Mo");
            JoinDirectly(server, member, guild.Id);
            return (leader, member, guild);
        }

        /// <summary>From Home, through the footer, to the top screen of the player's guild.</summary>
        static void OpenJoined()
        {
            Harness.Tap(FooterGuild);
            Harness.WaitForObject("GuildTopScreen(Clone)");
            Harness.RunUntil(() => !Harness.Exists("SceneLoadingParts(Clone)"), 600);
            Harness.Frames(15);
        }

        /// <summary>From the guild screen to Home and back to a fresh guild screen (info tab, top). Also what a test
        /// does instead of going back to the info tab's top: that redraws the member carousel, and the carousel's
        /// cells can't be given back in the prefab stand-in (their CanvasGroup, which a real cell carries on its root,
        /// is a child object there, so the carousel takes it out of the cell, and ReturnCell finds no cell on it).</summary>
        static void HomeAndBack()
        {
            Harness.RunUntil(() => !Harness.Exists("SceneLoadingParts(Clone)"), 600);
            Harness.Frames(30);
            Harness.Tap("homeObjGroup/buttonGroup/button");
            Harness.WaitForObject("HomeScreen(Clone)");
            Harness.RunUntil(() => !Harness.Exists("SceneLoadingParts(Clone)"), 600);
            OpenJoined();
        }

        const string MemberRow = "InfoMemberParts/listGroup/list/Viewport/Content/GuildMemberListParts(Clone)";

        /// <summary>Writes <paramref name="text"/> in the open message popup (greeting, board) and sends it.</summary>
        static void WriteMessage(string text)
        {
            Harness.WaitForObject("EditMessageParts(Clone)");
            Harness.Frames(15);
            Harness.Type("EditMessageParts(Clone)/inputGroup/input", text);
            Press(Ok);
        }

        [Fact]
        public void MemberGreetsTheLeaderAndAllThenBlocksTheLeader()
        {
            using (var server = Harness.StartServer(true))
            {
                var (leader, member, guild) = GuildOfTwo(server);
                server.World.Edit(leader, a => a.TagItemMId = 71);
                OpenJoined();

                // The member list (leader first): the leader's row offers greet and detail.
                Press("GuildTopScreen(Clone)/infoObjGroup/TabGroup/Tab/buttonsGroup/buttons[1]");
                Harness.WaitFor("Lu");
                Press(MemberRow + "/button1ObjGroup/ButtonGroup/Button");
                WriteMessage("Hello Lu");
                TapOk("Greeting sent.");
                Assert.Equal(new[] { (member, "Hello Lu") }, server.World.FindAccount(leader).Greets.Select(g => (g.SendUser.Id, g.Message)));

                // Greet all: every other member gets it.
                Press("InfoMemberParts/allGreetButtonGroup/allGreetButton");
                WriteMessage("Hi all");
                TapOk("Greeting sent.");
                Assert.Equal(new[] { "Hello Lu", "Hi all" }, server.World.FindAccount(leader).Greets.Select(g => g.Message));
                Assert.Empty(server.World.FindAccount(member).Greets);

                // The leader's page shows the greetings left there; the member blocks the leader.
                Press(MemberRow + "/button2ObjGroup/ButtonGroup/Button");
                Harness.WaitForObject("GuildUserInfoScreen(Clone)");
                Harness.WaitFor("Hi all");
                Assert.Equal("\"Lu\"", Harness.Describe("GuildUserInfoScreen(Clone)/userInfoObjGroup/UserNameGroup/UserName"));
                // The leader's tag tells what it is.
                Press("GuildUserInfoScreen(Clone)/userInfoObjGroup/UserTagGroup/UserTag/tagButtonGroup/tagButton");
                TapOk("A tag for players who joined early.");
                Press("GuildUserInfoScreen(Clone)/userInfoObjGroup/BlockButtonGroup/BlockButton");
                Confirm("Block this player?", "Player blocked.");
                Assert.Equal(new[] { leader }, server.World.FindAccount(member).BlockUserIds);
                Harness.WaitForObject("GuildUserInfoScreen(Clone)/userInfoObjGroup/ReleaseBlockButtonGroup/ReleaseBlockButton");
                Assert.False(Harness.Exists("GuildUserInfoScreen(Clone)/userInfoObjGroup/BlockButtonGroup/BlockButton"));

                // The member's own page (through a greeting's icon): the block list, where the leader is unblocked.
                Press("GreetMyListParts(Clone)/iconImageGroup/iconImage");
                Harness.WaitForObject("GuildUserInfoScreen(Clone)/userInfoObjGroup/BlockListButtonGroup/BlockListButton");
                Assert.Equal("\"Mo\"", Harness.Describe("GuildUserInfoScreen(Clone)/userInfoObjGroup/UserNameGroup/UserName"));
                Press("GuildUserInfoScreen(Clone)/userInfoObjGroup/BlockListButtonGroup/BlockListButton");
                Harness.WaitForObject("BlockUserListParts(Clone)");
                Assert.Equal("\"Lu\"", Harness.Describe("BlockUserListParts(Clone)/userNameGroup/userName"));
                Press("BlockUserListParts(Clone)/releaseButtonGroup/releaseButton");
                Confirm("Unblock this player?", "Player unblocked.", 1);
                Assert.Empty(server.World.FindAccount(member).BlockUserIds);
                Assert.Equal(2, server.World.RequestLog.Count(p => p == "greet/greet"));
            }
        }

        [Fact]
        public void UnblockingOnOnesOwnPageShowsOnesOwnGreetings()
        {
            using (var server = Harness.StartServer(true))
            {
                var (leader, guild) = NewGuild(server);
                Harness.Quit();
                // Mo, while away: joins, is greeted by the leader and blocks the leader.
                NewAccountAtHome(server, whileAway: id =>
                {
                    JoinDirectly(server, id, guild.Id);
                    Post(server, leader, "greet/greet", "{\"user_ids\":[" + id + "],\"message\":\"Hello Mo\"}");
                    server.World.Edit(id, a => { a.Name = "Mo"; a.BlockUserIds.Add(leader); });
                });
                OpenJoined();

                // Mo's own page (the detail of Mo's row, the second): the blocked leader's greeting is left out.
                Press("GuildTopScreen(Clone)/infoObjGroup/TabGroup/Tab/buttonsGroup/buttons[1]");
                Harness.WaitFor("Mo");
                Press(MemberRow + "#2/button1ObjGroup/ButtonGroup/Button");
                Harness.WaitForObject("GuildUserInfoScreen(Clone)/userInfoObjGroup/BlockListButtonGroup/BlockListButton");
                Assert.False(Harness.Shows("Hello Mo"));

                // Unblocked from the block list: Mo's page shows Mo's greetings, the leader's now among them.
                Press("GuildUserInfoScreen(Clone)/userInfoObjGroup/BlockListButtonGroup/BlockListButton");
                Harness.WaitForObject("BlockUserListParts(Clone)");
                Press("BlockUserListParts(Clone)/releaseButtonGroup/releaseButton");
                Confirm("Unblock this player?", "Player unblocked.", 1);
                Harness.WaitFor("Hello Mo");
                Assert.Equal("\"Mo\"", Harness.Describe("GuildUserInfoScreen(Clone)/userInfoObjGroup/UserNameGroup/UserName"));
            }
        }

        /// <summary>On the guild's top screen: the settings tab, then its setting button number <paramref name="index"/> (from 0).</summary>
        static void OpenSetting(int index)
        {
            Press(Settings);
            Press("SettingsParts/buttonsGroup/listGroup/list[" + index + "]/ValueGroup/Value");
        }

        [Fact]
        public void LeaderApprovesAnApplicantFromTheSettings()
        {
            using (var server = Harness.StartServer(true))
            {
                var (applicant, leader, guild) = MoThenNewGuild(server, approval: true);
                Post(server, applicant, "guild/apply", "{\"guild_id\":" + guild.Id + "}");

                // Settings, then the applicants (the fourth of the setting buttons: check applying).
                OpenSetting(3);
                Harness.WaitForObject("GuildCheckApplicantsScreen(Clone)");
                Harness.WaitFor("Mo");
                Assert.Equal("\"1/10\"", Harness.Describe("GuildCheckApplicantsScreen(Clone)/applyingCountGroup/applyingCount"));
                Press("ApplicantInfoParts(Clone)/approveButtonGroup/approveButton");
                Confirm("Let this player join?", "Mo joined the guild.");
                Assert.Equal(new[] { leader, applicant }.OrderBy(k => k), guild.Members.Keys.OrderBy(k => k));
                Assert.Empty(guild.Applicants);
                Assert.Equal(guild.Id, server.World.FindAccount(applicant).GuildId);

                // Back to the guild's screen.
                Press("GuildCheckApplicantsScreen(Clone)/backButtonGroup/backButton");
                Assert.True(Harness.RunUntil(() => !Harness.Exists("GuildCheckApplicantsScreen(Clone)") && Harness.Exists("GuildTopScreen(Clone)"), 600));
            }
        }

        [Fact]
        public void LeaderAppointsAndKicksTheMemberThenDissolvesTheGuild()
        {
            using (var server = Harness.StartServer(true))
            {
                var (member, leader, guild) = MoThenNewGuild(server);
                JoinDirectly(server, member, guild.Id);
                guild.Members[member] = guild.Members[leader] + 60; // joined a minute later: listed second
                HomeAndBack(); // the guild screen reads the guild afresh, the member in

                // Settings: the sub-leader (the first of the setting buttons) picked from the other members; the list's
                // back returns to the settings.
                OpenSetting(0);
                Harness.WaitForObject("GuildMemberListScreen(Clone)");
                Press("GuildMemberListScreen(Clone)/backButtonGroup/backButton");
                Assert.True(Harness.RunUntil(() => !Harness.Exists("GuildMemberListScreen(Clone)") && Harness.Exists("SettingsParts"), 600));
                OpenSetting(0);
                Harness.WaitForObject("GuildMemberListScreen(Clone)");
                Harness.WaitFor("Mo");
                Press("GuildMemberListScreen(Clone)/listGroup/list/Viewport/Content/GuildMemberListParts(Clone)/button1ObjGroup/ButtonGroup/Button");
                Confirm("Appoint this member as sub-leader?", "The sub-leader was appointed.");
                Harness.RunUntil(() => !Harness.Exists("GuildMemberListScreen(Clone)"), 600);
                Assert.Equal(member, guild.SubLeaderId);

                // The member list: the member's row (the second) offers kick, greet and detail to the leader.
                HomeAndBack();
                Press("GuildTopScreen(Clone)/infoObjGroup/TabGroup/Tab/buttonsGroup/buttons[1]");
                Harness.WaitFor("Mo");
                Assert.Equal("\"Remove\"", Harness.Describe(MemberRow + "#2/button1ObjGroup/ButtonTextGroup/ButtonText"));
                Press(MemberRow + "#2/button1ObjGroup/ButtonGroup/Button");
                Confirm("Remove this member from the guild?", "Mo was removed.");
                Assert.Equal(new[] { leader }, guild.Members.Keys);
                Assert.Null(server.World.FindAccount(member).GuildId);

                // Alone, the leader dissolves the guild (the third of the setting buttons) and is back to no guild.
                // (Home and back first: leaving the member list redraws the member carousel, whose cells the prefab
                // stand-in can't give back; see HomeAndBack.)
                HomeAndBack();
                OpenSetting(2);
                Confirm("Dissolve the guild?", "Night Owls was dissolved.");
                Harness.WaitForObject("GuildNotJoinTopScreen(Clone)");
                Assert.Empty(server.World.GuildRecords);
                Assert.Null(server.World.FindAccount(leader).GuildId);
            }
        }

        [Fact]
        public void MemberLeavesTheGuild()
        {
            using (var server = Harness.StartServer(true))
            {
                var (leader, member, guild) = GuildOfTwo(server);
                OpenJoined();

                // A member's settings offer leaving (the seventh of the setting buttons).
                OpenSetting(6);
                Confirm("Leave the guild?", "You left Night Owls.");
                Harness.WaitForObject("GuildNotJoinTopScreen(Clone)");
                Assert.Equal(new[] { leader }, guild.Members.Keys);
                Assert.Null(server.World.FindAccount(member).GuildId);
                Assert.Equal(1, server.World.RequestLog.Count(p => p == "guild/leave"));
            }
        }

        [Fact]
        public void ServerKeepsGreetingsAndChatByTheBlockAndPageRules()
        {
            using (var server = Harness.StartServer(true))
            {
                var (leader, member, guild) = GuildOfTwo(server);
                int Error(int user, string path, string p) => UnityEngine.JsonUtility.FromJson<ErrorEnvelope>(Post(server, user, path, p)).application_error;
                GreetsEnvelope Page(int viewer, int owner) => UnityEngine.JsonUtility.FromJson<GreetsEnvelope>(Post(server, viewer, "greet/get_greet", "{\"user_id\":" + owner + "}"));
                string[] Messages(GreetEntry[] greets) => greets?.Select(g => g.message).ToArray();

                // Greetings: an NG word or an empty one refused; greeting oneself leaves nothing.
                Assert.Equal((int)Product.DM.ApplicationError.InvalidInputData, Error(member, "greet/greet", "{\"user_ids\":[" + leader + "],\"message\":\"badword\"}"));
                Assert.Equal((int)Product.DM.ApplicationError.InvalidInputData, Error(member, "greet/greet", "{\"user_ids\":[" + leader + "],\"message\":\" \"}"));
                Assert.Equal(0, Error(member, "greet/greet", "{\"user_ids\":[" + leader + "," + member + "],\"message\":\"Hello Lu\"}"));
                Assert.Empty(server.World.FindAccount(member).Greets);

                // The owner's page splits the guild's greetings from the others; another player sees one list.
                var own = Page(leader, leader);
                Assert.Equal(new[] { "Hello Lu" }, Messages(own.guild_greets));
                Assert.Empty(own.other_greets);
                Assert.Equal(new[] { "Hello Lu" }, Messages(Page(member, leader).other_greets));

                // Blocked: the sender's greetings and chat are left out for the blocker only; the block can't be self.
                Post(server, member, "chat/send", "{\"room_type\":1,\"message\":\"Hi from Mo\"}");
                Assert.Equal((int)Product.DM.ApplicationError.InvalidInputData, Error(leader, "greet/add_block_list", "{\"user_id\":" + leader + "}"));
                Assert.Equal(0, Error(leader, "greet/add_block_list", "{\"user_id\":" + member + "}"));
                Assert.Empty(Page(leader, leader).guild_greets);
                Assert.DoesNotContain("Hi from Mo", Post(server, leader, "chat/fetch", "{\"room_type\":1,\"from_id\":0}"));
                Assert.Contains("Hi from Mo", Post(server, member, "chat/fetch", "{\"room_type\":1,\"from_id\":0}"));

                // Deleting: the page's owner may, even a blocked sender's greeting; a deleted one is gone.
                var id = server.World.FindAccount(leader).Greets.Single().Id;
                Assert.Equal(0, Error(leader, "greet/delete_greet", "{\"user_id\":" + leader + ",\"id\":" + id + "}"));
                Assert.Equal((int)Product.DM.ApplicationError.GreetAlreadyDeleted, Error(member, "greet/delete_greet", "{\"user_id\":" + leader + ",\"id\":" + id + "}"));
            }
        }

        [System.Serializable] sealed class GreetEntry { public string message; }
        [System.Serializable] sealed class GreetsEnvelope { public GreetEntry[] guild_greets; public GreetEntry[] other_greets; }

        [System.Serializable]
        sealed class ErrorEnvelope { public int application_error; }
    }
}