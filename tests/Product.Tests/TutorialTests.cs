/*
 * Plays a new account through the tutorial on the running client and checks, on the in-process
 * server, which steps were recorded. StartServer's newAccountsEndTutorial flag decides whether new
 * accounts begin inside the tutorial or already past it. The story, battle and name-entry helpers
 * are then called in the order the game presents those steps. Easy tutorials are checked for
 * showing on the first visit only, for being ended once through easy_tutorial/end_easy_tutorial,
 * and for staying unended when replayed from Support. The last test bypasses the client and calls
 * account/end_tutorial through server.Api to check the server's own name rules and its once-only
 * reward.
 */
using System.Collections.Generic;
using System.Linq;
using GameServer;
using Product.DM;
using Xunit;

namespace Product.Tests
{
    /// <summary>The new player's tutorial (Story 1, Story 2, the tutorial quest, Story 3, name entry) and the easy tutorials.</summary>
    public class TutorialTests
    {
        /// <summary>The close button of an alert (the end-of-story popup, a refusal): alerts have no buttons of their own.</summary>
        const string AlertClose = "PopupBaseParts(Clone)/closeButtonGroup/closeButton";

        /// <summary>Taps through the story until its end popup, then closes it.</summary>
        static void PlayStory()
        {
            Harness.WaitForObject("StoryScreen(Clone)");
            Harness.Frames(60);
            // At most 40 taps, one every 60 frames; the loop stops as soon as the end popup's
            // close button exists.
            for (var i = 0; i < 40 && !Harness.Exists(AlertClose); i++)
            {
                Harness.Tap("StoryScreen(Clone)");
                Harness.Frames(60);
            }
            // A story that never ends fails here, not in a later step that would give a less clear
            // message.
            Assert.True(Harness.Exists(AlertClose), "the story never ended");
            Harness.Tap(AlertClose);
            Harness.Frames(60);
        }

        /// <summary>A new account's first start through Story 1 and Story 2, on to the tutorial quest; returns the data folder.</summary>
        static string NewAccountThroughTheFirstTwoStories()
        {
            var data = Harness.Start();
            // FirstRunToTutorial leaves the client at Story 1, and the two stories must be played
            // in order before the tutorial quest begins.
            Harness.FirstRunToTutorial();
            PlayStory();
            PlayStory();
            return data;
        }

        /// <summary>Plays the tutorial quest's battle to its result and taps through the result panels.</summary>
        static void WinTutorialQuest()
        {
            Harness.WinBattle();
            // Up to 20 rounds while the quest screen remains. Each round closes an easy tutorial
            // if one is open and taps whichever result panel shows; the loop ends once the quest
            // screen has gone.
            for (var i = 0; i < 20 && Harness.Exists("QuestScreen(Clone)"); i++)
            {
                if (Harness.Exists("EasyTutorialParts(Clone)")) { Harness.CloseEasyTutorial(); }
                if (Harness.Exists("QuestResultExpParts(Clone)/tapToNextButtonGroup/tapToNextButton")) { Harness.Tap("QuestResultExpParts(Clone)/tapToNextButtonGroup/tapToNextButton"); }
                Harness.Frames(60);
                if (Harness.Exists("QuestResultGainItemParts(Clone)/tapToNextButtonGroup/tapToNextButton")) { Harness.Tap("QuestResultGainItemParts(Clone)/tapToNextButtonGroup/tapToNextButton"); }
                Harness.Frames(60);
            }
        }

        const string UserNameInput = "UserNameParts(Clone)/inputGroup/input";
        const string FirstNameInput = "StoryNameParts(Clone)/firstNameInputGroup/firstNameInput";
        const string LastNameInput = "StoryNameParts(Clone)/lastNameInputGroup/lastNameInput";
        const string SaveButton = "StoryNameParts(Clone)/buttonGroup/button";

        /// <summary>Types the three names into the name entry popup and saves.</summary>
        static void EnterNames(string user, string first, string last)
        {
            Harness.Type(UserNameInput, user);
            Harness.Type(FirstNameInput, first);
            Harness.Type(LastNameInput, last);
            // Save is tapped without checking the outcome, so the caller decides whether the popup
            // stayed or was replaced.
            Harness.Tap(SaveButton);
            Harness.Frames(60);
        }

        [Fact]
        public void NewAccountPlaysTheWholeTutorialAndReachesHome()
        {
            // With newAccountsEndTutorial false, the new account begins inside the tutorial.
            using (var server = Harness.StartServer(newAccountsEndTutorial: false))
            {
                NewAccountThroughTheFirstTwoStories();
                // The tutorial quest's menu holds its give-up greyed: a tap on it asks nothing.
                Harness.TapGiveUpInBattleMenu();
                Harness.Frames(30);
                Assert.False(Harness.Shows("Give up this quest?"));
                // The battle menu is closed and waited out of the tree before the battle is
                // played.
                Harness.Tap("PopupBaseParts(Clone)/closeButtonGroup/closeButton");
                Harness.RunUntil(() => !Harness.Exists("QuestMenuStudentParts(Clone)"), 300);
                WinTutorialQuest();
                PlayStory();
                Harness.WaitForObject(SaveButton);
                var account = server.World.Accounts.Single();
                // At this point the server has the stories read and quest 1 cleared, but the
                // tutorial stays open until the names are saved.
                Assert.True(account.HasReadMainStory(1, 3));
                Assert.Equal(QuestProgress.Clear, account.Quests[1].Progress);
                Assert.False(account.IsEndTutorial);

                // An NG word is refused on the device: its message, nothing sent, the form stays.
                EnterNames("Player", "ngword", "Doe");
                Assert.DoesNotContain("account/end_tutorial", server.World.RequestLog);
                // The name form is still there, and the refusal alert is closed before the valid
                // names are typed.
                Assert.True(Harness.Exists(SaveButton));
                Harness.Tap(AlertClose);
                Harness.Frames(30);

                EnterNames("Player", "Jane", "Doe");
                Harness.WaitForObject("HeaderParts(Clone)");
                Harness.WaitForObject("EasyTutorialParts(Clone)");
                // The same server object now shows the tutorial ended, with all three names stored
                // as typed.
                Assert.True(account.IsEndTutorial);
                Assert.Equal(new[] { "Player", "Jane", "Doe" }, new[] { account.Name, account.StoryFirstName, account.StoryLastName });
            }
        }

        [Fact]
        public void AStoppedTutorialResumesAtTheStepReached()
        {
            using (var server = Harness.StartServer(newAccountsEndTutorial: false))
            {
                var data = NewAccountThroughTheFirstTwoStories();
                Harness.WaitForObject("QuestHudParts(Clone)");
                Harness.Quit();
                // The log is cleared so that the asserts below see only the second start's
                // requests.
                server.World.RequestLog.Clear();

                // Both stories read: the next start goes from Title straight to the tutorial quest.
                Harness.Start(data);
                Harness.TapTitle();
                Harness.WaitForObject("QuestHudParts(Clone)");
                Assert.False(Harness.Exists("StoryScreen(Clone)"));
                // The quest is started again from the server's saved progress, and no story is
                // re-read.
                Assert.Contains("battle_quest/start", server.World.RequestLog);
                Assert.DoesNotContain("story/read_main_story", server.World.RequestLog);
            }
        }

        [Fact]
        public void HomeEasyTutorialIsShownOnceAndEndedOnTheServer()
        {
            using (var server = Harness.StartServer(newAccountsEndTutorial: true))
            {
                // StartToHome returns the data folder that the restart below reuses.
                var data = Harness.StartToHome();
                var account = server.World.Accounts.Single();
                // The Home easy tutorial is on screen but not yet recorded; closing it is what
                // sends the end request.
                Assert.DoesNotContain(EasyTutorialType.Home, account.EasyTutorials);
                Harness.CloseEasyTutorial();
                Assert.Contains("easy_tutorial/end_easy_tutorial", server.World.RequestLog);
                Assert.Contains(EasyTutorialType.Home, account.EasyTutorials);

                Harness.Quit();
                Harness.Start(data);
                Harness.TapTitle();
                Harness.WaitForObject("HeaderParts(Clone)");
                // 300 frames give an easy tutorial time to appear if the client were going to show
                // it again.
                Harness.Frames(300);
                Assert.False(Harness.Exists("EasyTutorialParts(Clone)"));
            }
        }

        /// <summary>Job 2: a screen's easy tutorial on its first visit only, ended on the server.</summary>
        [Theory]
        [InlineData("gacha", EasyTutorialType.Gacha, "Gacha", "GachaScreen(Clone)")]
        [InlineData("dormitory", EasyTutorialType.DormitoryTop, "Dormitory", "DormitoryTopScreen(Clone)")]
        public void ScreenEasyTutorialIsShownOnTheFirstVisitOnly(string footerButton, EasyTutorialType type, string title, string screen)
        {
            using (var server = Harness.StartServer(newAccountsEndTutorial: true))
            {
                // Removing the type from the list new accounts start with leaves this screen's
                // tutorial unseen for the new account.
                server.World.NewAccountsEndedEasyTutorials.Remove(type);
                Harness.StartToHome();
                Harness.CloseEasyTutorial();
                var account = server.World.Accounts.Single();

                // The footer button's path is built from the name, for example
                // gachaObjGroup/buttonGroup/button.
                Harness.Tap(footerButton + "ObjGroup/buttonGroup/button");
                Harness.WaitForObject("EasyTutorialParts(Clone)");
                Assert.Equal("\"" + title + "\"", Harness.Describe("EasyTutorialParts(Clone)/titleGroup/title"));
                Assert.DoesNotContain(type, account.EasyTutorials);
                Harness.CloseEasyTutorial();
                Assert.Contains(type, account.EasyTutorials);

                // Home and back: the screen opens without it.
                Harness.Tap("homeObjGroup/buttonGroup/button");
                Harness.WaitForLoaded("HomeScreen(Clone)");
                Harness.Tap(footerButton + "ObjGroup/buttonGroup/button");
                Harness.WaitForObject(screen);
                Harness.Frames(300);
                Assert.False(Harness.Exists("EasyTutorialParts(Clone)"));
            }
        }

        [Fact]
        public void SupportReplaysAnEasyTutorialWithoutEndingItOnTheServer()
        {
            using (var server = Harness.StartServer(newAccountsEndTutorial: true))
            {
                Harness.StartToHome();
                Harness.CloseEasyTutorial();
                var account = server.World.Accounts.Single();
                // The log is cleared so that only requests made by the replay can appear in it.
                server.World.RequestLog.Clear();

                Harness.Tap("HeaderParts(Clone)/menuGroup/menu");
                Harness.WaitForObject("MenuParts(Clone)");
                Harness.Frames(30);
                Harness.Tap("MenuParts(Clone)/supportGroup/support");
                Harness.WaitForLoaded("SupportScreen(Clone)");
                Harness.Tap("SupportScreen(Clone)/easyTutorialGroup/easyTutorial");
                // Waiting for the second button means both the Home and Gacha rows exist.
                Harness.WaitForObject("SupportEasyTutorialButtonParts(Clone)#2");
                Assert.Equal("\"Home\"", Harness.Describe("SupportEasyTutorialButtonParts(Clone)/titleGroup/title"));
                Assert.Equal("\"Gacha\"", Harness.Describe("SupportEasyTutorialButtonParts(Clone)#2/titleGroup/title"));

                // The gacha's, never seen: shown from its first page, and not ended by the replay.
                Harness.Frames(30);
                Harness.Tap("SupportEasyTutorialButtonParts(Clone)#2/buttonGroup/button");
                Harness.WaitForObject("EasyTutorialParts(Clone)");
                Assert.Equal("\"Gacha\"", Harness.Describe("EasyTutorialParts(Clone)/titleGroup/title"));
                Assert.Equal("\"Spend gems or tickets to get new cards.\"", Harness.Describe("EasyTutorialParts(Clone)/descriptionTextGroup/descriptionText"));
                Harness.CloseEasyTutorial();
                Assert.False(Harness.Exists("EasyTutorialParts(Clone)"));
                // A replay from Support sends no end request and leaves the server's list
                // unchanged.
                Assert.DoesNotContain("easy_tutorial/end_easy_tutorial", server.World.RequestLog);
                Assert.DoesNotContain(EasyTutorialType.Gacha, account.EasyTutorials);
            }
        }

        /// <summary>Calls account/end_tutorial as the client would; returns its application_error (0 when taken).</summary>
        static int EndTutorial(Server server, Account a, string user, string first, string last)
        {
            // The names are placed into the JSON without escaping, so test names must not contain
            // quotes or backslashes.
            var p = "{\"n\":true,\"user_name\":\"" + user + "\",\"story_first_name\":\"" + first + "\",\"story_last_name\":\"" + last + "\"}";
            var json = server.Api.Handle("account/end_tutorial", new Dictionary<string, string> { { "p", p }, { "t", a.AccessToken } }, a.UserId.ToString());
            var m = System.Text.RegularExpressions.Regex.Match(json, "\"application_error\":(\\d+)");
            // Only a numeric application_error is read; a reply without one counts as 0, that is,
            // taken.
            return m.Success ? int.Parse(m.Groups[1].Value) : 0;
        }

        [Fact]
        public void ServerEndsTheTutorialOnlyWithValidNamesAndRewardsOnce()
        {
            using (var server = Harness.StartServer(newAccountsEndTutorial: false))
            {
                Harness.Start();
                Harness.FirstRunToTutorial();
                var account = server.World.Accounts.Single();

                // An empty user name and an NG word in the last name both return InvalidInputData
                // and leave the account unchanged.
                Assert.Equal((int)ApplicationError.InvalidInputData, EndTutorial(server, account, "", "Jane", "Doe"));
                Assert.Equal((int)ApplicationError.InvalidInputData, EndTutorial(server, account, "Player", "Jane", "xbadwordx"));
                Assert.False(account.IsEndTutorial);
                Assert.NotEqual("Jane", account.StoryFirstName);

                Assert.Equal(0, EndTutorial(server, account, "Player", "Jane", "Doe"));
                // The second valid call still returns 0, yet the asserts below show that the
                // reward is not given twice.
                Assert.Equal(0, EndTutorial(server, account, "Player", "Jane", "Doe"));
                Assert.True(account.IsEndTutorial);
                // Only the reward open now (not the ended campaign one), and only once.
                var rewards = account.PresentBox.Where(p => p.Reason == (int)ItemHistoryReason.TutorialClear).Select(p => (p.ItemMId, p.Amount)).OrderBy(x => x).ToArray();
                // Pairs of item and amount are sorted first, so the present box's order does not
                // matter.
                Assert.Equal(new[] { (1, 50), (5, 3) }, rewards);
            }
        }
    }
}
