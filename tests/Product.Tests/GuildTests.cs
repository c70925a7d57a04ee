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
        /// <summary>A new account at <paramref name="level"/> reaches Home; returns its user id.</summary>
        static int NewAccountAtHome(Server server, int level = 10)
        {
            var data = Harness.Start();
            Harness.FirstRunToHome();
            var id = server.World.LastAccount.UserId;
            server.World.Edit(id, a => a.Level = level);
            Harness.Quit();
            Harness.Start(data);
            Harness.TapTitle();
            Harness.WaitForObject("HeaderParts(Clone)");
            Harness.RunUntil(() => !Harness.Exists("SceneLoadingParts(Clone)"), 600);
            return id;
        }

        const string Ok = "PopupContentBaseParts(Clone)/buttonsGroup/buttons[1]";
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

            TapOk("Create the guild with these settings?");
            TapOk("Guild " + name + " created.");
            Harness.WaitForObject("GuildTopScreen(Clone)");
            Harness.RunUntil(() => Harness.Describe(GuildName) == "\"" + name + "\"", 600);
        }

        /// <summary>Taps OK (once) on the popup showing <paramref name="text"/> once it takes taps (its opening ended).</summary>
        static void TapOk(string text)
        {
            Harness.WaitFor(text);
            // The popup before it closes first (taps reach the first popup on the path).
            Harness.RunUntil(() => Harness.Tree().Split("PopupBaseParts(Clone) [").Length == 2, 600);
            Harness.Frames(15);
            // A confirmation's OK (once); an alert (no buttons) closes with its close button, tapped again while an
            // earlier tap's lock holds.
            var confirm = Harness.Describe("PopupContentBaseParts(Clone)/buttonTextsGroup/buttonTexts[1]") == "\"OK\"";
            for (var i = 0; i < (confirm ? 1 : 5) && Harness.Shows(text); i++)
            {
                Press(confirm ? Ok : "PopupBaseParts(Clone)/closeButtonGroup/closeButton");
                Harness.RunUntil(() => !Harness.Shows(text), confirm ? 600 : 60);
            }
            if (Harness.Shows(text)) { Assert.Fail("the popup '" + text + "' stayed:\n" + Harness.Tree()); }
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
            GameServerHost.Log = null;
            using (var server = GameServerHost.Start())
            {
                server.World.NewAccountsEndTutorial = true;
                var id = NewAccountAtHome(server);
                CreateGuild("Night Owls", "We play at night.");

                Assert.Equal("\"Night Owls\"", Harness.Describe(GuildName));
                var guild = server.World.GuildRecords.Values.Single();
                Assert.Equal(("Night Owls", "We play at night.", id), (guild.Name, guild.Introduction, guild.LeaderId));
                Assert.Equal(guild.Id, server.World.FindAccount(id).GuildId);
            }
        }

        [Fact]
        public void SecondPlayerFindsTheGuildByIdAppliesAndCancels()
        {
            GameServerHost.Log = null;
            using (var server = GameServerHost.Start())
            {
                server.World.NewAccountsEndTutorial = true;
                NewAccountAtHome(server);
                CreateGuild("Night Owls", "We play at night.", approval: true);
                var guild = server.World.GuildRecords.Values.Single();
                Harness.Quit();

                var second = NewAccountAtHome(server);
                OpenNotJoined();
                SearchById(guild.Id);
                Assert.True(Harness.Shows("We play at night."));
                Assert.Equal("\"Apply\"", Harness.Describe("GuildInfoParts(Clone)/button1ObjGroup/ButtonTextGroup/ButtonText"));
                Press(Button1);
                TapOk("Apply to Night Owls?");
                TapOk("You applied to Night Owls.");
                Assert.Equal(new[] { second }, guild.Applicants.Keys);
                Assert.Equal(guild.Id, server.World.FindAccount(second).AppliedGuildId);

                // The application shows on the search tab, with its cancel button.
                Harness.WaitFor("Cancel application");
                Press(Button1);
                TapOk("Cancel your application to Night Owls?");
                TapOk("Your application to Night Owls was cancelled.");
                Assert.Empty(guild.Applicants);
                Assert.Null(server.World.FindAccount(second).AppliedGuildId);
            }
        }

        /// <summary>On the guild's top screen: the chat tab, then a message typed and sent.</summary>
        static void SendChat(string text)
        {
            Press("GuildTopScreen(Clone)/headerObjGroup/TabGroup/Tab/buttonsGroup/buttons[1]");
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
            GameServerHost.Log = null;
            using (var server = GameServerHost.Start())
            {
                server.World.NewAccountsEndTutorial = true;
                var leader = NewAccountAtHome(server);
                CreateGuild("Night Owls");
                SendChat("Welcome, everyone");
                var guild = server.World.GuildRecords.Values.Single();
                Harness.Quit();

                var member = NewAccountAtHome(server);
                Post(server, member, "guild/direct_join", "{\"guild_id\":" + guild.Id + "}");
                Harness.Tap(FooterGuild);
                Harness.WaitForObject("GuildTopScreen(Clone)");
                Harness.RunUntil(() => !Harness.Exists("SceneLoadingParts(Clone)"), 600);
                Assert.Equal(new[] { leader, member }, guild.Members.Keys.OrderBy(k => k));
                SendChat("Hello from the new one");

                var texts = Harness.Texts().ToList();
                Assert.True(texts.IndexOf("\"Welcome, everyone\"") >= 0 && texts.IndexOf("\"Welcome, everyone\"") < texts.IndexOf("\"Hello from the new one\""), string.Join("|", texts));
                Assert.Equal(new[] { (leader, "Welcome, everyone"), (member, "Hello from the new one") },
                    server.World.GuildChats[guild.Id].Select(c => (c.SendUser.Id, c.Message)));
            }
        }

        [Fact]
        public void NgWordInTheGuildNameIsRefusedBeforeAnyRequest()
        {
            GameServerHost.Log = null;
            using (var server = GameServerHost.Start())
            {
                server.World.NewAccountsEndTutorial = true;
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
            GameServerHost.Log = null;
            using (var server = GameServerHost.Start())
            {
                server.World.NewAccountsEndTutorial = true;
                var leader = NewAccountAtHome(server);
                CreateGuild("Night Owls");
                var guild = server.World.GuildRecords.Values.Single();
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

        [System.Serializable]
        sealed class ErrorEnvelope { public int application_error; }
    }
}