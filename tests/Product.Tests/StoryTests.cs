/*
 * These tests drive the game client through Harness against an in-process server from StartServer,
 * then check both what the screen shows and the server's World: accounts, present box, read-story
 * records and request log. Each test opens the server in a using block before walking the client,
 * so the server is disposed when the test ends. The navigation helpers build on one another:
 * NewAccountAtHome comes first, then the story list or Student A's episodes. PlayToEnd taps
 * through a story until the end popup's close button appears. Read skips the UI and calls the
 * server's API with the body a client would send, so each unlock rule can be checked on its own.
 */
using System.Collections.Generic;
using System.Linq;
using GameServer;
using Product.DM;
using Xunit;

namespace Product.Tests
{
    /// <summary>The story area: the story list, playing an episode, and reading it on the server.</summary>
    public class StoryTests
    {
        /// <summary>
        /// The OK of a two-button popup, at buttons[1]; Skip taps it to confirm the skip prompt.
        /// </summary>
        const string PopupOk = "PopupBaseParts(Clone)/rootGroup/root/PopupContentBaseParts(Clone)/buttonRootGroup/buttonRoot/buttonsGroup/buttons[1]";
        /// <summary>The close button of the end-of-story alert (it has no buttons of its own).</summary>
        const string StoryClear = "PopupBaseParts(Clone)/closeButtonGroup/closeButton";
        /// <summary>
        /// The popup's title text, read to tell "Story Clear" from "Letter Read".
        /// </summary>
        const string PopupTitle = "PopupBaseParts(Clone)/rootGroup/root/PopupContentBaseParts(Clone)/titleRootGroup/titleRoot/titleTextGroup/titleText";
        /// <summary>
        /// The popup's body text, where the reward shows, such as "Gems x10".
        /// </summary>
        const string PopupText = "PopupBaseParts(Clone)/rootGroup/root/PopupContentBaseParts(Clone)/contentParentGroup/contentParent/SimplePopupParts(Clone)/textGroup/text";
        /// <summary>
        /// The first episode cell in the episode list; tests add "#2" to this path for the next
        /// cell of the same name.
        /// </summary>
        const string EpisodeCell = "episodeObjGroup/ListGroup/List/Viewport/Content/EpisodeInfoParts(Clone)";

        /// <summary>A new account from the first start to Home, given a moment to settle.</summary>
        static void NewAccountAtHome()
        {
            // Ends at Home with whatever account the first start creates; callers that check the
            // server expect exactly one account.
            Harness.StartToHome();
            // Sixty frames let Home finish appearing before the first tap.
            Harness.Frames(60);
        }

        /// <summary>A new account at Home → footer Story: the story list, on its main chapters.</summary>
        static void NewAccountAtStoryList()
        {
            NewAccountAtHome();
            // The footer Story button.
            Harness.Tap("storyObjGroup/buttonGroup/button");
            // The "Prologue" text is the sign that the main chapters are listed and can be tapped.
            Harness.WaitFor("Prologue");
        }

        /// <summary>A new account at Home → footer Story → the Chara tab → Student A's chapter: its story episodes.</summary>
        static void NewAccountAtStudentA()
        {
            NewAccountAtHome();
            Harness.Tap("storyObjGroup/buttonGroup/button");
            // This waits for the screen object, not a text, and then 30 frames, so the tab row
            // exists before buttons[1] is tapped.
            Harness.WaitForObject("StoryListScreen(Clone)");
            Harness.Frames(30);
            Harness.Tap("categoryTabGroup/categoryTab/buttonsGroup/buttons[1]");
            // Waits for the character tab's chapter to show before tapping it.
            Harness.WaitFor("Student A");
            Harness.Tap("CharacterChapterInfoParts(Clone)");
            // Returns only once an episode cell exists, so callers can describe or tap EpisodeCell
            // at once.
            Harness.WaitForObject(EpisodeCell);
        }

        /// <summary>Waits until the story list is back and its loading cover gone.</summary>
        static void BackOnList() => Harness.WaitForLoaded(EpisodeCell);

        /// <summary>
        /// Describe gives a text in quotes, e.g. "\"Story 1\"", so callers compare against quoted
        /// strings; PlayToEnd treats null and "\"\"" as no line.
        /// </summary>
        static string Line() => Harness.Describe("serifParts/serifTextGroup/serifText");

        /// <summary>Taps the screen (or, at a choice, the branch showing <paramref name="choice"/>) until the
        /// end-of-story popup is up; returns the lines shown on the way.</summary>
        static List<string> PlayToEnd(string choice = null)
        {
            // Lines are kept in the order first seen.
            var lines = new List<string>();
            // At most 30 taps; the loop also stops as soon as the end popup's close button exists.
            for (var i = 0; i < 30 && !Harness.Exists(StoryClear); i++)
            {
                var line = Line();
                // A line that stays up over several taps is recorded once, and an empty or missing
                // text box adds nothing.
                if (line != null && line != "\"\"" && !lines.Contains(line)) { lines.Add(line); }
                // Looks for the choice among branch texts 0 to 2, in quotes as Describe gives
                // them; -1 means none matched.
                var branch = Enumerable.Range(0, 3).FirstOrDefault(b => Harness.Describe("branchTexts[" + b + "]") == "\"" + choice + "\"", -1);
                // A branch is tapped only when a choice was asked for and shown; otherwise a tap
                // on the story screen advances it.
                if (choice != null && branch >= 0) { Harness.Tap("branchs[" + branch + "]"); }
                else { Harness.Tap("StoryScreen(Clone)"); }
                // Sixty frames after each tap let the next line or the choices appear before the
                // next check.
                Harness.Frames(60);
            }
            // After 30 taps without the popup the test fails here instead of returning a partial
            // list.
            Assert.True(Harness.Exists(StoryClear), "the story never ended");
            return lines;
        }

        /// <summary>Calls the server as the client would, for <paramref name="a"/>; returns its application_error.</summary>
        static int Read(Server server, Account a, string path, string story)
        {
            // The body is p, holding {"story":{"n":true,...}} with the caller's fields spliced in,
            // plus t, the access token; the user id goes along as a string. With story
            // "\"story_chapter_m_id\":2,\"story_index\":1" the p value is
            // {"story":{"n":true,"story_chapter_m_id":2,"story_index":1}}.
            var json = server.Api.Handle("story/" + path, new Dictionary<string, string> { { "p", "{\"story\":{\"n\":true," + story + "}}" }, { "t", a.AccessToken } }, a.UserId.ToString());
            // The error code is pulled from the reply text with a regex, not by parsing the JSON.
            var m = System.Text.RegularExpressions.Regex.Match(json, "\"application_error\":(\\d+)");
            // With no application_error in the reply this returns 0, which the tests treat as
            // accepted.
            return m.Success ? int.Parse(m.Groups[1].Value) : 0;
        }

        [Fact]
        public void ServerReadsEpisodesInOrderOnlyWhenOpenAndRewardsOnce()
        {
            // newAccountsEndTutorial is true here, unlike the tutorial test, which passes false
            // and plays the tutorial first.
            using (var server = Harness.StartServer(newAccountsEndTutorial: true))
            {
                NewAccountAtHome();
                // NewAccountAtHome has made the only account; its records are read live from here
                // on.
                var a = server.World.Accounts.Single();
                const int refused = (int)ApplicationError.InvalidInputData;

                // Main: 2-2 waits for 2-1, then for level 5; an episode the master lacks is refused.
                Assert.Equal(refused, Read(server, a, "read_main_story", "\"story_chapter_m_id\":2,\"story_index\":2"));
                // Chapter 9 is refused whatever the account's progress.
                Assert.Equal(refused, Read(server, a, "read_main_story", "\"story_chapter_m_id\":9,\"story_index\":1"));
                // The order matters: 2-2 was refused before 2-1 was read and is refused again
                // after it, because of the level rule. Only the edit to level 5 opens it.
                Assert.Equal(0, Read(server, a, "read_main_story", "\"story_chapter_m_id\":2,\"story_index\":1"));
                Assert.Equal(refused, Read(server, a, "read_main_story", "\"story_chapter_m_id\":2,\"story_index\":2"));
                server.World.Edit(a.UserId, x => x.Level = 5);
                Assert.Equal(0, Read(server, a, "read_main_story", "\"story_chapter_m_id\":2,\"story_index\":2"));

                // Character: story 2 needs intimacy 1000 even after story 1.
                Assert.Equal(0, Read(server, a, "read_character_story", "\"character_m_id\":1,\"story_index\":1"));
                // Story 1 was just accepted, yet story 2 is still refused on the new account.
                Assert.Equal(refused, Read(server, a, "read_character_story", "\"character_m_id\":1,\"story_index\":2"));

                // Letter 2 opens only while the player holds its item.
                Assert.Equal(refused, Read(server, a, "read_letter_story", "\"character_m_id\":1,\"story_index\":2"));
                // Inventory.Give adds one of item 9 through World.Edit, with a fresh Changes that
                // is not read again.
                server.World.Edit(a.UserId, x => Inventory.Give(server.World, x, 9, 1, new Changes()));
                Assert.Equal(0, Read(server, a, "read_letter_story", "\"character_m_id\":1,\"story_index\":2"));

                // Event: episode 2 opens at 10 of the event's item (14).
                Assert.Equal(0, Read(server, a, "read_event_story", "\"event_kind\":1,\"event_id\":1,\"story_index\":1"));
                // Event kind 1, event 1: the first episode reads freely, the second is refused
                // until the item grant below.
                Assert.Equal(refused, Read(server, a, "read_event_story", "\"event_kind\":1,\"event_id\":1,\"story_index\":2"));
                // Ten of item 14 is the amount given here to open episode 2.
                server.World.Edit(a.UserId, x => Inventory.Give(server.World, x, 14, 10, new Changes()));
                Assert.Equal(0, Read(server, a, "read_event_story", "\"event_kind\":1,\"event_id\":1,\"story_index\":2"));

                // Guild battle: episode 2 opens at 100 guild battle points (item 13); an event not started yet is refused.
                Assert.Equal(0, Read(server, a, "read_event_story", "\"event_kind\":100,\"event_id\":2,\"story_index\":1"));
                // Kind 100 is the guild battle; it follows the same pattern with item 13.
                Assert.Equal(refused, Read(server, a, "read_event_story", "\"event_kind\":100,\"event_id\":2,\"story_index\":2"));
                server.World.Edit(a.UserId, x => Inventory.Give(server.World, x, 13, 100, new Changes()));
                Assert.Equal(0, Read(server, a, "read_event_story", "\"event_kind\":100,\"event_id\":2,\"story_index\":2"));
                // Event 3 of the same kind is refused even at story index 1.
                Assert.Equal(refused, Read(server, a, "read_event_story", "\"event_kind\":100,\"event_id\":3,\"story_index\":1"));

                // Reading again is allowed but rewards nothing more.
                var presents = a.PresentBox.Count();
                // Repeat reads still return 0, which makes them distinct from a refusal.
                Assert.Equal(0, Read(server, a, "read_main_story", "\"story_chapter_m_id\":2,\"story_index\":1"));
                Assert.Equal(0, Read(server, a, "read_letter_story", "\"character_m_id\":1,\"story_index\":2"));
                // Neither repeat added a present.
                Assert.Equal(presents, a.PresentBox.Count());
                // Exactly one main-story present, 2000 of item 2, so reading 2-1 twice did not
                // reward twice.
                Assert.Single(a.PresentBox, p => p.Reason == (int)ItemHistoryReason.MainStory && p.ItemMId == 2 && p.Amount == 2000);
                // The read record for 2-1 is not duplicated by the second read.
                Assert.Single(a.MainStories, s => s.StoryChapterMId == 2 && s.StoryIndex == 1);
            }
        }

        /// <summary>
        /// Walks the three story tabs in order and checks badges, images and filters on each.
        /// </summary>
        [Fact]
        public void StoryListShowsMainCharacterAndEventChaptersWithTheirEpisodes()
        {
            using (var server = Harness.StartServer(newAccountsEndTutorial: true))
            {
                // Starts on the main chapters; the first chapter cell is tapped next.
                NewAccountAtStoryList();
                // Main: chapter 1 (the tutorial, read), its episodes read, so without NEW.
                Harness.Tap("MainChapterInfoParts(Clone)");
                Harness.WaitForObject(EpisodeCell);
                Assert.Equal("\"Tutorial 1\"", Harness.Describe(EpisodeCell + "/storyTitleGroup/storyTitle"));
                // No NEW badge on the first main episode.
                Assert.False(Harness.Exists(EpisodeCell + "/newBadgeRootGroup/newBadgeRoot/newBadge(Clone)"));
                // The episode list's back closes it.
                Harness.Tap("episodeObjGroup/BackButtonGroup/BackButton");
                // RunUntil returns false after 60 frames if the cell stays, failing the assert.
                Assert.True(Harness.RunUntil(() => !Harness.Exists(EpisodeCell), 60));

                // Event: the item collect event's chapter, its first episode open and new.
                Harness.Frames(30);
                Harness.Tap("categoryTabGroup/categoryTab/buttonsGroup/buttons[2]");
                Harness.WaitForObject("EventChapterInfoParts(Clone)");
                // An image describes as "sprite=" plus its sprite name, not as a quoted text.
                Assert.Equal("sprite=event_00001", Harness.Describe("EventChapterInfoParts(Clone)/chapterImageGroup/chapterImage"));
                Harness.Tap("EventChapterInfoParts(Clone)");
                Harness.WaitFor("The Festival Begins");
                Assert.True(Harness.Exists(EpisodeCell + "/newBadgeRootGroup/newBadgeRoot/newBadge(Clone)"));
                // The event's first episode carries NEW and no lock badge.
                Assert.False(Harness.Exists(EpisodeCell + "/lockBadgeGroup/lockBadge"));

                // Character: Student A's chapter is new (an unread open story).
                Harness.Frames(30);
                Harness.Tap("categoryTabGroup/categoryTab/buttonsGroup/buttons[1]");
                Harness.WaitFor("Student A");
                // The chapter has NEW because one of its stories is open and unread.
                Assert.True(Harness.Exists("CharacterChapterInfoParts(Clone)/newBadgeRootGroup/newBadgeRoot/newBadge(Clone)"));

                // The filter tabs: all shows the student and the yokai; high school only the student; junior high none.
                Assert.True(Harness.Exists("CharacterChapterInfoParts(Clone)#2"));
                Harness.Frames(30);
                // Filter buttons[2] leaves one chapter, still Student A's.
                Harness.Tap(FilterTab + "[2]");
                Harness.Frames(30);
                Assert.True(Harness.Exists("CharacterChapterInfoParts(Clone)"));
                Assert.False(Harness.Exists("CharacterChapterInfoParts(Clone)#2"));
                Assert.True(Harness.Shows("Student A"));
                // Filter buttons[1] lists no character chapter at all.
                Harness.Tap(FilterTab + "[1]");
                Harness.Frames(30);
                Assert.False(Harness.Exists("CharacterChapterInfoParts(Clone)"));
            }
        }

        /// <summary>
        /// The row of filter buttons on the character chapter list; tests add an index such as
        /// "[2]".
        /// </summary>
        const string FilterTab = "charaChapterObjGroup/TabGroup/Tab/buttonsGroup/buttons";
        /// <summary>
        /// The story screen's menu root; MenuTap builds each button path under it.
        /// </summary>
        const string StoryMenu = "StoryScreen(Clone)/menuPartsGroup/menuParts";

        /// <summary>Taps the story menu's <paramref name="button"/>.</summary>
        static void MenuTap(string button)
        {
            // The tap is padded by 30 frames on each side so the next check sees the menu's
            // settled state.
            Harness.Frames(30);
            // Button paths follow the pattern name + "Group/" + name, so "skipButton" becomes
            // ".../skipButtonGroup/skipButton".
            Harness.Tap(StoryMenu + "/" + button + "Group/" + button);
            Harness.Frames(30);
        }

        /// <summary>Taps the story menu's skip and confirms it.</summary>
        static void Skip()
        {
            MenuTap("skipButton");
            // The confirm prompt must be up before PopupOk is tapped, or the tap would miss it.
            Harness.WaitFor("Skip to the next choice or to the end?");
            Harness.Tap(PopupOk);
            // Sixty frames give the skip time to run through the lines.
            Harness.Frames(60);
        }


        [Fact]
        public void StoryMenuHidesLogsAndSkipsToTheChoiceThenToTheEnd()
        {
            using (var server = Harness.StartServer(newAccountsEndTutorial: true))
            {
                NewAccountAtStoryList();
                // The result is not asserted; this only waits for any loading cover to go.
                Harness.RunUntil(() => !Harness.Exists("SceneLoadingParts(Clone)"), 600);
                Harness.Frames(30);
                // The second main chapter, whose first episode has a choice.
                Harness.Tap("MainChapterInfoParts(Clone)#2");
                Harness.WaitFor("A Voice in the Hall");
                Harness.Frames(30);
                Harness.Tap(EpisodeCell);
                Harness.WaitFor("Did you hear that? Someone is in the old building.");
                // The menu button only appears some time after the story starts, so this waits up
                // to 600 frames.
                Harness.RunUntil(() => Harness.Exists(StoryMenu + "/menuButtonGroup/menuButton"), 600);
                Harness.Frames(30);
                // Opens the menu so that the hide, skip and log buttons can be tapped.
                MenuTap("menuButton");

                // Hide: the line's box goes; a tap on the screen brings it back without moving on.
                MenuTap("hideButton");
                // While hidden, the line's text object is gone entirely.
                Assert.False(Harness.Exists("serifParts/serifTextGroup/serifText"));
                Harness.Tap("StoryScreen(Clone)");
                Harness.Frames(30);
                // The tap restores the same line, not the next one.
                Assert.Equal("\"Did you hear that? Someone is in the old building.\"", Line());

                // Skip runs on to the sequence with the choice and stops there.
                Skip();
                // The first skip stops at the choice, with the story not yet ended.
                Assert.Equal("\"Go upstairs\"", Harness.Describe("branchTexts[0]"));
                Assert.False(Harness.Exists(StoryClear));
                Harness.Tap("branchs[0]");
                // Taking branch 0 leads to this line, which the log check below relies on.
                Harness.WaitFor("The stairs creak... but the voice is above us.");

                // The log lists the lines read, the skipped one too, and not the other branch's.
                MenuTap("logButton");
                Harness.WaitForObject("LogInfoParts(Clone)");
                Harness.Frames(30);
                // Texts gives every text now on screen, in Describe's quoted form.
                var log = Harness.Texts();
                Assert.Contains("\"Wait for me! I am coming too!\"", log);
                Assert.Contains("\"Which way should we go?\"", log);
                // The other branch's line never appears in the log.
                Assert.DoesNotContain("\"It is so dark down here! Something flashed!\"", log);
                Harness.Tap("closeButtonGroup/closeButton");
                // The log panel must close before the menu is used again.
                Harness.RunUntil(() => !Harness.Exists("LogInfoParts(Clone)"), 120);

                // Skip again: to the end, read on the server.
                Skip();
                // Up to 10 taps from wherever the second skip stopped, until the end popup's title
                // is up.
                for (var i = 0; i < 10 && !Harness.Exists(PopupTitle); i++) { Harness.Tap("StoryScreen(Clone)"); Harness.Frames(60); }
                Assert.Equal("\"Story Clear\"", Harness.Describe(PopupTitle));
                // The end of the story has been reported: the server records chapter 2, episode 1
                // as read.
                Assert.True(server.World.Accounts.Single().HasReadMainStory(2, 1));
                // The alert has no buttons (the skip's OK is not there to run the skip again): it closes, back to the list.
                Assert.False(Harness.Exists(PopupOk));
                Harness.Tap(StoryClear);
                BackOnList();
                // Fails if the client logged any exception during the run.
                Assert.DoesNotContain(Harness.Log(), l => l.StartsWith("[Exception]"));
            }
        }

        [Fact]
        public void EventChaptersListOnlyStartedEventsAndAGuildBattleEpisodeIsReadThenTheNextLocked()
        {
            using (var server = Harness.StartServer(newAccountsEndTutorial: true))
            {
                // Checks which event chapters are listed, plays the guild battle episode, then
                // sees episode 2 locked.
                NewAccountAtStoryList();
                Harness.Frames(30);
                Harness.Tap("categoryTabGroup/categoryTab/buttonsGroup/buttons[2]");

                // The item collect event's and the guild battle's chapters, by sort; the one starting in 2100 not yet.
                Harness.WaitForObject("EventChapterInfoParts(Clone)#2");
                // The guild battle's chapter is the second cell, and no third chapter is listed.
                Assert.Equal("sprite=event_00002", Harness.Describe("EventChapterInfoParts(Clone)#2/chapterImageGroup/chapterImage"));
                Assert.False(Harness.Exists("EventChapterInfoParts(Clone)#3"));
                Harness.Tap("EventChapterInfoParts(Clone)#2");
                Harness.WaitFor("Rival Guilds");
                // Before the first read only one episode is listed.
                Assert.False(Harness.Exists(EpisodeCell + "#2"));

                Harness.Tap(EpisodeCell);
                Harness.WaitFor("The other guilds are strong this year.");
                // No choice is given, so PlayToEnd only taps the screen.
                var lines = PlayToEnd();
                Assert.Contains("\"Then we fight together!\"", lines);
                Assert.Contains("Gems x15", Harness.Describe(PopupText));
                var account = server.World.Accounts.Single();
                // The server stores the read as EventKind.GvgPoint, event 2, episode 1; Read calls
                // this kind 100.
                Assert.Contains(account.EventStories, e => e.EventKind == EventKind.GvgPoint && e.EventId == 2 && e.StoryIndex == 1);

                // Back on the chapter: episode 2 is listed now, locked until 100 guild battle points.
                Harness.Tap(StoryClear);
                BackOnList();
                Harness.WaitFor("The Victory Feast");
                // After returning, episode 2 appears as a second cell with a lock badge.
                Assert.True(Harness.Exists(EpisodeCell + "#2/lockBadgeGroup/lockBadge"));
                Harness.Tap(EpisodeCell + "#2");
                // Tapping the locked episode shows what it needs and does not open the story.
                Harness.WaitFor("Guild Battle Points x100");
                Assert.False(Harness.Exists("StoryScreen(Clone)"));
            }
        }

        [Fact]
        public void TutorialStoryOnePlaysAndIsReadWithItsReward()
        {
            // newAccountsEndTutorial is false, so this account goes through the first run into the
            // tutorial story.
            using (var server = Harness.StartServer(newAccountsEndTutorial: false))
            {
                Harness.Start();
                // From first start to the tutorial; the story then begins without any list.
                Harness.FirstRunToTutorial();

                // The line names the player by the story name the account was given.
                Harness.WaitFor("Welcome to the academy, Sam.");
                Assert.Equal("\"Student A\"", Harness.Describe("serifParts/nameTextGroup/nameText"));
                // The speaker's name and pose sprite are checked on the first line.
                Assert.Equal("sprite=pose_101", Harness.Describe("poseImage"));
                PlayToEnd();

                Assert.Equal("\"Story Clear\"", Harness.Describe(PopupTitle));
                Assert.Contains("Gems x10", Harness.Describe(PopupText));
                var account = server.World.Accounts.Single();
                // Chapter 1 episode 1 is read and episode 2 is not, so only the played episode is
                // recorded.
                Assert.True(account.HasReadMainStory(1, 1));
                Assert.False(account.HasReadMainStory(1, 2));
                // Exactly one present of 10 of item 1 for a main story, matching "Gems x10" on the
                // popup.
                Assert.Single(account.PresentBox, p => p.ItemMId == 1 && p.Amount == 10 && p.Reason == (int)ItemHistoryReason.MainStory);
            }
        }

        [Fact]
        public void CharacterEpisodeGoesThroughTheChosenBranchAndComesBackRead()
        {
            using (var server = Harness.StartServer(newAccountsEndTutorial: true))
            {
                NewAccountAtStudentA();
                // The cell shows "Story 1" as its name and "After School" as its title, with NEW.
                Assert.Equal("\"Story 1\"", Harness.Describe(EpisodeCell + "/storyNameGroup/storyName"));
                Assert.Equal("\"After School\"", Harness.Describe(EpisodeCell + "/storyTitleGroup/storyTitle"));
                Assert.True(Harness.Exists(EpisodeCell + "/newBadgeRootGroup/newBadgeRoot/newBadge(Clone)"));

                Harness.Tap(EpisodeCell);
                Harness.WaitFor("Do you have a moment after class?");
                // The episode plays its voice, seen in the client log.
                Assert.Contains(Harness.Log(), l => l.Contains("Play voice_002"));
                // Branch "Of course" is picked when the choice appears.
                var lines = PlayToEnd("Of course");

                Assert.Contains("\"Then walk me home. I want to show you something.\"", lines);
                // The other branch's line is absent from the played lines.
                Assert.DoesNotContain("\"Oh... then another day.\"", lines);
                Assert.Contains("Gems x5", Harness.Describe(PopupText));
                var account = server.World.Accounts.Single();
                Assert.Contains(account.CharacterStories, s => s.CharacterMId == 1 && s.StoryIndex == 1);
                // Exactly one character-story present, 5 of item 1.
                Assert.Single(account.PresentBox, p => p.Reason == (int)ItemHistoryReason.CharacterStory && p.ItemMId == 1 && p.Amount == 5);

                // Back on the list, on Student A's episodes: the first one is no longer new.
                Harness.Tap(StoryClear);
                BackOnList();
                Assert.Equal("\"Story 1\"", Harness.Describe(EpisodeCell + "/storyNameGroup/storyName"));
                // Back on Student A's episodes, the same cell has lost its NEW badge.
                Assert.False(Harness.Exists(EpisodeCell + "/newBadgeRootGroup/newBadgeRoot/newBadge(Clone)"));
            }
        }

        [Fact]
        public void ReplayingAReadEpisodeSendsNoReadAndGivesNoReward()
        {
            using (var server = Harness.StartServer(newAccountsEndTutorial: true))
            {
                NewAccountAtStudentA();
                Harness.Tap(EpisodeCell);
                Harness.WaitFor("Do you have a moment after class?");
                // The first play takes the other branch, "Maybe later", and is read and rewarded.
                PlayToEnd("Maybe later");
                Harness.Tap(StoryClear);
                BackOnList();
                // The present count after the first read is the baseline for the replay.
                var presents = server.World.Accounts.Single().PresentBox.Count();

                // Played again, the other way: the story ends straight back on the list.
                Harness.Tap(EpisodeCell);
                Harness.WaitFor("Do you have a moment after class?");
                // Waits for the loading cover before counting the replay's taps.
                Harness.RunUntil(() => !Harness.Exists("SceneLoadingParts(Clone)"), 600);
                var lines = new List<string>();
                // The replay is expected to end by going back to the list, so the loop stops on a
                // loading cover or the list screen, not on a popup.
                for (var i = 0; i < 30 && !Harness.Exists("SceneLoadingParts(Clone)") && !Harness.Exists("StoryListScreen(Clone)"); i++)
                {
                    lines.Add(Line());
                    // Each step checks that no end popup appears on a replay.
                    Assert.False(Harness.Exists(StoryClear));
                    // This time branch 0, "Of course", is taken whenever it is shown.
                    if (Harness.Describe("branchTexts[0]") == "\"Of course\"") { Harness.Tap("branchs[0]"); }
                    else { Harness.Tap("StoryScreen(Clone)"); }
                    Harness.Frames(60);
                }
                BackOnList();
                Assert.Contains("\"Then walk me home. I want to show you something.\"", lines);
                // Only one read_character_story request was logged across both plays, so the
                // replay sent no read.
                Assert.Single(server.World.RequestLog, p => p == "story/read_character_story");
                // The replay gave no present.
                Assert.Equal(presents, server.World.Accounts.Single().PresentBox.Count());
            }
        }

        [Fact]
        public void LetterIsShownAndReadWithItsReward()
        {
            using (var server = Harness.StartServer(newAccountsEndTutorial: true))
            {
                NewAccountAtStudentA();
                Harness.Frames(30);
                // buttons[1] of the character's episode tab row lists the letters.
                Harness.Tap("episodeObjGroup/CharaEpisodeTabGroup/CharaEpisodeTab/buttonsGroup/buttons[1]");
                Harness.WaitFor("A Letter of Thanks");

                Harness.Tap(EpisodeCell);
                Harness.WaitFor("A letter was left on your desk.");
                var letter = false;
                for (var i = 0; i < 30 && !Harness.Exists(StoryClear); i++)
                {
                    // Describe may give null, which the pattern skips; |= keeps true once both
                    // parts of the letter have shown on any tap.
                    letter |= Harness.Describe("letterContent") is string text && text.Contains("Dear Sam,") && text.Contains("thank you for helping me today.");
                    Harness.Tap("StoryScreen(Clone)");
                    Harness.Frames(60);
                }
                // The letter's text must have appeared at some point before the end popup.
                Assert.True(letter, "the letter was never shown");
                Assert.Equal("\"Letter Read\"", Harness.Describe(PopupTitle));
                Assert.Contains("Gems x5", Harness.Describe(PopupText));
                var account = server.World.Accounts.Single();
                Assert.Contains(account.LetterStories, s => s.CharacterMId == 1 && s.StoryIndex == 1);
                // Exactly one letter-story present was given.
                Assert.Single(account.PresentBox, p => p.Reason == (int)ItemHistoryReason.LetterStory);
            }
        }
    }
}
