/*
 * End-to-end tests that drive the game client through Harness taps, waits and UI-tree reads
 * against an in-process server whose World each test inspects and edits. Each test opens a server
 * in a using block, gets a new account to Home through StartOnHome, and then asserts on two sides:
 * the text, sprites and objects the client shows, and the account, presents and request log the
 * server holds. Server state changed mid-test is only seen by the client after Restart, which
 * quits and starts it again on the same device data directory. The small helpers share one path
 * shape, "Parent(Clone)/nameGroup/name", and most waits are followed by a few frames so that
 * popups finish opening before the next tap.
 */
using System.Collections.Generic;
using System.Linq;
using GameServer;
using Xunit;

namespace Product.Tests
{
    /// <summary>Home, its header, footer and menu: what a player does around the home screen.</summary>
    public class HomeTests
    {
        /// <summary>Waits for the login bonus popup, lets its stamp land and taps it away.</summary>
        internal static void CloseLoginBonus()
        {
            // The stamp only lands once the popup exists, so the 150 frames are counted from its
            // appearance and not from the end of the first run.
            Harness.WaitForObject("LoginBonusParts(Clone)");
            Harness.Frames(150);
            Harness.Tap("LoginBonusParts(Clone)");
            // RunUntil returns whether the condition came true within its bound; here the result
            // is ignored, and the 30 frames after it let Home settle before the caller continues.
            Harness.RunUntil(() => !Harness.Exists("LoginBonusParts(Clone)"), 300);
            Harness.Frames(30);
        }

        /// <summary>A new account on Home with its opening popups closed.</summary>
        static Server StartOnHome(out string data, System.Action<World> before = null)
        {
            // The server has to exist before the client starts, because the first run talks to it
            // at once.
            var server = Harness.StartServer(true);
            // The optional hook edits the world after the server starts but before the client's
            // first run, so anything it adds is already there when the account is created.
            before?.Invoke(server.World);
            // Start returns the device data directory; callers keep it so that Restart can reuse
            // the same device, and with it the saved account and player prefs.
            data = Harness.Start();
            Harness.FirstRunToHome();
            Harness.CloseEasyTutorial();
            CloseLoginBonus();
            return server;
        }

        /// <summary>Starts the game again on the same device and taps through the title to Home.</summary>
        static void Restart(string data)
        {
            // Quit and Start again make the client fetch everything anew, which is how server-side
            // edits made by World.Edit, AddPresent or AddNotification reach the screen.
            Harness.Quit();
            Harness.Start(data);
            Harness.TapTitle();
            // Home counts as reached only once both the header and the character button exist, and
            // the 30 frames then let its popups and badges appear.
            Harness.WaitForObject("HeaderParts(Clone)");
            Harness.WaitForObject("characterButton");
            Harness.Frames(30);
        }

        /// <summary>
        /// Maps every line a home character can speak to the name shown with it, so a test catches
        /// both an unknown line and a line shown under the wrong speaker; keys must be unique,
        /// because a duplicate entry would throw when the class is first used.
        /// </summary>
        static readonly Dictionary<string, string> HomeLines = new Dictionary<string, string>
        {
            { "Let's do our best today.", "Student A" }, { "Shall we get going?", "Student A" }, { "Together again.", "Student A" },
            { "Hey, over here.", "Student B" }, { "Good to see you.", "Student B" }, { "Looks like it.", "Student B" },
        };

        /// <summary>
        /// Describe wraps a text node's content in double quotes, as the asserts against values
        /// like "\"x1000\"" show. Trim removes every quote at either end but keeps inner ones, and
        /// null stays null.
        /// </summary>
        static string Unquote(string s) { return s == null ? null : s.Trim('"'); }

        [Fact]
        public void HomeShowsBothCharactersWhoTalkWhenTappedAndTheBadges()
        {
            // The data directory is discarded with out _ because this test never restarts the
            // client.
            using (var server = StartOnHome(out _))
            {
                var account = server.World.Accounts.Single();
                // Tree is a newline-separated dump of the scene, so counting lines that name the
                // pose prefab counts instances; exactly 2 means both home characters are up.
                Assert.Equal(2, Harness.Tree().Split('\n').Count(l => l.Contains("CharacterPoseParts(Clone)")));
                // The login bonus put a present in the box: the reward badge is up; no mission is cleared yet.
                Assert.NotEmpty(account.PresentBox);
                Assert.True(Harness.Exists("rewardBadge"));
                Assert.False(Harness.Exists("missionBadge"));

                // Three taps check that every tap gives a fresh line and sound, not just the first
                // one.
                for (var i = 0; i < 3; i++)
                {
                    // The sound count is read before each tap, so the assert below needs exactly
                    // one new "[Sound] Play home_" entry per tap; for example, 4 entries before
                    // the tap must become 5.
                    var sounds = Harness.Log().Count(l => l.StartsWith("[Sound] Play home_"));
                    Harness.Tap("characterButton");
                    Harness.Frames(30);
                    var word = Unquote(Harness.Describe("characterWord"));
                    Assert.True(HomeLines.ContainsKey(word), "line: " + word);
                    // The name shown must be the one HomeLines pairs with the line shown.
                    Assert.Equal(HomeLines[word], Unquote(Harness.Describe("characterName")));
                    Assert.Equal(sounds + 1, Harness.Log().Count(l => l.StartsWith("[Sound] Play home_")));
                }
            }
        }

        [Fact]
        public void LoginBonusShowsTodaysRewardAndPutsItInThePresentBox()
        {
            // StartOnHome is not used because it closes the login bonus popup; its steps are
            // repeated here up to the point where the popup is inspected.
            using (var server = Harness.StartServer(true))
            {
                Harness.Start();
                Harness.FirstRunToHome();
                Harness.CloseEasyTutorial();
                Harness.WaitForObject("LoginBonusParts(Clone)");
                Harness.Frames(150);
                // Day 1 of the bonus: 1000 of item 2, stamped on the first day of the card.
                Assert.Equal("sprite=item_00002", Harness.Describe("receivedItem/thumbnailGroup/thumbnail"));
                Assert.Equal("\"x1000\"", Harness.Describe("receivedItem/amountTextGroup/amountText"));
                // Only the first slot of the card carries a stamp on day one, so the second slot
                // must not.
                Assert.True(Harness.Exists("items[0]/stampGroup/stamp"));
                Assert.False(Harness.Exists("items[1]/stampGroup/stamp"));

                // Single throws unless there is exactly one login-bonus present, so a bonus
                // granted twice also fails here.
                var present = server.World.Accounts.Single().PresentBox.Single(p => p.Reason == (int)Product.DM.ItemHistoryReason.LoginBonus);
                // The tuple compares item id, amount and reason in one assert: item 2, 1000 of it,
                // the LoginBonus reason.
                Assert.Equal((2, 1000, (int)Product.DM.ItemHistoryReason.LoginBonus), (present.ItemMId, present.Amount, present.Reason));
            }
        }

        [Fact]
        public void PresentBoxReceivesOneThenAllIntoStockAndKeepsTheHistory()
        {
            // The data directory is kept for the Restart that makes the client see the present
            // added below.
            using (var server = StartOnHome(out var data))
            {
                var account = server.World.Accounts.Single();
                // Baselines taken before anything is received; the final balances are compared
                // against them.
                var coins = account.Coin;
                var gems = account.FreeMoney;
                // Added on the server while the client already sits on Home: 10 of item 1, which
                // the box shows as "Gems" and which goes to FreeMoney when received.
                server.World.AddPresent(account.UserId, 1, 10, Product.DM.ItemHistoryReason.Compensation, "Sorry for the wait");
                Restart(data);
                // Counted after the restart, so the totals hold the login bonus as well as the
                // compensation, for example 1000 coins and 10 gems.
                var waiting = account.PresentBox.Count();
                var waitingCoins = account.PresentBox.Where(p => p.ItemMId == 2).Sum(p => p.Amount);
                var waitingGems = account.PresentBox.Where(p => p.ItemMId == 1).Sum(p => p.Amount);
                Harness.Tap("rewardButton");
                Harness.WaitForObject("PresentBoxParts(Clone)");
                Harness.WaitForObject("PresentItemParts(Clone)");
                Assert.Equal("\"Gems\"", Harness.Describe("PresentItemParts(Clone)/itemNameGroup/itemName"));
                Assert.Equal("\"x10\"", Harness.Describe("PresentItemParts(Clone)/amountTextGroup/amountText"));

                // Newest first: the gems sent just now are the first cell.
                Harness.Tap("PresentItemParts(Clone)/receiveButtonGroup/receiveButton");
                Harness.WaitForObject("PresentReceiveResultParts(Clone)");
                Assert.Equal(gems + 10, account.FreeMoney);
                Assert.Equal(waiting - 1, account.PresentBox.Count());
                // With the gems gone, the top cell is now the login bonus coins.
                CloseResult();
                Assert.Equal("\"Coins\"", Harness.Describe("PresentItemParts(Clone)/itemNameGroup/itemName"));

                Harness.Tap("allReceiveButton");
                // Both conditions are needed: the box is empty on the server, and the result popup
                // is up on the client. The tree dump is the failure message.
                Assert.True(Harness.RunUntil(() => !account.PresentBox.Any() && Harness.Exists("PresentReceiveResultParts(Clone)"), 600), Harness.Tree());
                Assert.Equal(coins + waitingCoins, account.Coin);
                // waitingGems was summed before the single receive, so it already holds those 10;
                // the gems end at the baseline plus everything that waited, however it was
                // received.
                Assert.Equal(gems + waitingGems, account.FreeMoney);
                CloseResult();

                // The history tab lists what was received; the Home badge goes once the box is empty.
                Harness.Tap("menuTab/buttonsGroup/buttons[1]");
                // The history tab loads through its own request, so the test waits both for the
                // present_box/history_list request in the log and for a cell to exist.
                Harness.RunUntil(() => server.World.RequestLog.Contains("present_box/history_list") && Harness.Exists("PresentItemParts(Clone)"), 600);
                // Either received item may come first in the history, so both names are accepted.
                Assert.Contains(Harness.Describe("PresentItemParts(Clone)/itemNameGroup/itemName"), new[] { "\"Gems\"", "\"Coins\"" });
                // History cells have no receive button.
                Assert.False(Harness.Exists("PresentItemParts(Clone)/receiveButtonGroup/receiveButton"));
                Harness.Frames(30);
                Harness.Tap("PresentBoxParts(Clone)/closeButtonGroup/closeButton");
                // The present box has to be gone before the badge check, which reads Home.
                Assert.True(Harness.RunUntil(() => !Harness.Exists("PresentBoxParts(Clone)"), 300));
                // The badge follows the present count the next request answers.
                Assert.True(Harness.RunUntil(() => !Harness.Exists("rewardBadge"), 600));
            }
        }

        [Fact]
        public void FooterMovesBetweenScenesAndHeaderOpensMenuAndShop()
        {
            using (var server = StartOnHome(out _))
            {
                // Pairs each footer button's name with the screen it opens. Home comes last, so
                // the loop ends on Home, where the guild check below expects to be.
                var steps = new[]
                {
                    ("dormitoryObj", "DormitoryTopScreen(Clone)"), ("unitObj", "UnitTopScreen(Clone)"), ("storyObj", "StoryListScreen(Clone)"),
                    ("gachaObj", "GachaScreen(Clone)"), ("homeObj", "HomeScreen(Clone)"),
                };
                foreach (var (button, screen) in steps)
                {
                    // The path is built from the button name, for example
                    // "FooterParts(Clone)/unitObjGroup/buttonGroup/button".
                    Harness.Tap("FooterParts(Clone)/" + button + "Group/buttonGroup/button");
                    Harness.WaitForObject(screen);
                    // 150 frames let the scene change finish before the footer's images are read.
                    Harness.Frames(150);
                    // The tapped button must show its active image and hide its normal one; the
                    // button name is the failure message.
                    Assert.True(Harness.Exists("FooterParts(Clone)/" + button + "Group/activeImageGroup/activeImage"), button);
                    Assert.False(Harness.Exists("FooterParts(Clone)/" + button + "Group/normalImageGroup/normalImage"), button);
                }

                // The guild opens at GUILD_OPEN_RANK (2): at level 1 its button only tells so.
                Harness.Tap("FooterParts(Clone)/guildObjGroup/buttonGroup/button");
                Harness.WaitFor("Guilds open at player level 2.");
                Harness.Frames(30);
                Harness.Tap("PopupBaseParts(Clone)/closeButtonGroup/closeButton");
                Harness.RunUntil(() => !Harness.Exists("PopupBaseParts(Clone)"), 300);
                // Closing the guild popup must leave the player on Home: the locked button changed
                // no scene.
                Assert.True(Harness.Exists("HomeScreen(Clone)"));

                Harness.Tap("HeaderParts(Clone)/shopGroup/shop");
                // The shop first asks for the player's age; the money product screen loads only
                // after an age is picked.
                Harness.WaitForObject("ShopAgeConfirmParts(Clone)");
                Assert.True(Harness.Shows("Age verification"));
                Harness.Tap("ShopAgeParts(Clone)");
                Harness.WaitForLoaded("ShopMoneyProductScreen(Clone)");
                Harness.Frames(30);
                // The header's menu must still open while the shop is showing.
                Harness.Tap("HeaderParts(Clone)/menuGroup/menu");
                Harness.WaitForObject("MenuParts(Clone)");
            }
        }

        [Fact]
        public void NewNoticeOpensByItselfOnHome()
        {
            using (var server = StartOnHome(out var data))
            {
                // The notice is added after the first run, so the client has not yet seen it on
                // this device.
                server.World.AddNotification("Maintenance on Friday", "The game stops from 2:00 to 4:00.");
                Harness.Quit();
                // These steps match Restart up to the title tap, but the test then waits for the
                // notice list, which opens by itself without any tap.
                Harness.Start(data);
                Harness.TapTitle();
                Harness.WaitForObject("NotificationListParts(Clone)");
                Harness.WaitFor("Maintenance on Friday");
                // A notice added without a type carries the "Important" label.
                Assert.True(Harness.Shows("Important"));
                Harness.Tap("NotificationListCellParts(Clone)");
                Harness.WaitFor("The game stops from 2:00 to 4:00.");
                // Opening a notice from the list fetches its body with a notification/get request.
                Assert.Contains("notification/get", server.World.RequestLog);
            }
        }

        [Fact]
        public void LoginBonusComesOnceADayAndMovesOnToTheNextDay()
        {
            using (var server = StartOnHome(out var data))
            {
                var account = server.World.Accounts.Single();
                // The lambda counts anew on each call, so it gives the current number of
                // login-bonus presents on the account.
                System.Func<int> bonuses = () => account.Presents.Count(p => p.Reason == (int)Product.DM.ItemHistoryReason.LoginBonus);

                // The same day again: no popup, nothing new in the box.
                Restart(data);
                // 120 frames give a popup time to appear, so its absence afterwards means it was
                // never shown.
                Harness.Frames(120);
                Assert.False(Harness.Exists("LoginBonusParts(Clone)"));
                Assert.Equal(1, bonuses());

                // The next day: day 2's reward (10 of item 1), stamped on the card's second day.
                server.World.TimeOffset += 86400;
                // The restart is written out here so the test can wait for the bonus popup right
                // after the title.
                Harness.Quit();
                Harness.Start(data);
                Harness.TapTitle();
                Harness.WaitForObject("LoginBonusParts(Clone)");
                Harness.Frames(150);
                Assert.Equal("sprite=item_00001", Harness.Describe("receivedItem/thumbnailGroup/thumbnail"));
                Assert.True(Harness.Exists("items[1]/stampGroup/stamp"));
                // Last picks the newest login-bonus present, which is the one granted today.
                var day2 = account.Presents.Last(p => p.Reason == (int)Product.DM.ItemHistoryReason.LoginBonus);
                // Checked together: 2 bonuses in all, and today's is 10 of item 1.
                Assert.Equal((2, 1, 10), (bonuses(), day2.ItemMId, day2.Amount));
            }
        }

        [Fact]
        public void ClearedMissionIsAnnouncedOnHomeAndMarkedRead()
        {
            using (var server = StartOnHome(out var data))
            {
                Assert.False(Harness.Exists("missionBadge"));
                // Level 2 clears mission 1 ("reach level 2"): Home says so once, and shows the mission badge.
                var account = server.World.Accounts.Single();
                // The level is raised on the server behind the client, which learns of it on the
                // next start.
                server.World.Edit(account.UserId, a => a.Level = 2);
                Restart(data);
                Harness.WaitFor("You have cleared missions.");
                // The client marks the notice as read with a mission/read_cleared request, and the
                // server keeps that on mission 1's statistics.
                Assert.Contains("mission/read_cleared", server.World.RequestLog);
                Assert.True(account.MissionStatistic(1, server.World.Now).IsReadCleared);
                // The badge is separate from the notice: it shows because a cleared mission's
                // reward is still waiting.
                Assert.True(Harness.Exists("missionBadge"));
                Harness.Tap("PopupBaseParts(Clone)/closeButtonGroup/closeButton");
                Harness.RunUntil(() => !Harness.Exists("PopupBaseParts(Clone)"), 300);

                // Read once: the next start brings no notice, while the badge stays until the reward is taken.
                Restart(data);
                // 120 frames let any popup appear before checking that the notice stayed away.
                Harness.Frames(120);
                Assert.False(Harness.Shows("You have cleared missions."));
                Assert.True(Harness.Exists("missionBadge"));
            }
        }

        [Fact]
        public void NoticesFromTheMenuOpenAndTheirBannerMovesToItsScene()
        {
            // Notices seen on the first run no longer pop up by themselves: the menu lists them.
            using (var server = StartOnHome(out var data, w =>
            {
                w.AddNotification("Maintenance on Friday", "The game stops from 2:00 to 4:00.");
                // An Event notice with a banner that moves to the gacha screen when tapped.
                w.AddNotification("Gacha week", "New cards are in the gacha.", Product.DM.NotificationType.Event, "banner|home_banner_002",
                    transition: Product.DM.BannerTransitionType.GachaTop);
            }))
            {
                Restart(data);
                // After the restart the list does not open by itself, since both notices were
                // already seen.
                Assert.False(Harness.Exists("NotificationListParts(Clone)"));

                // Home's banner opens the notice it carries.
                Harness.Tap("SimpleBannerParts(Clone)");
                // The banner on Home opens a notice whose text is neither of the two added here.
                Harness.WaitFor("Thank you for playing.");
                Harness.Tap("PopupBaseParts(Clone)/closeButtonGroup/closeButton");
                Harness.RunUntil(() => !Harness.Exists("PopupBaseParts(Clone)"), 300);

                Harness.Tap("HeaderParts(Clone)/menuGroup/menu");
                Harness.WaitForObject("MenuParts(Clone)");
                Harness.Frames(30);
                Harness.Tap("MenuParts(Clone)/newsGroup/news");
                Harness.WaitFor("Maintenance on Friday");
                // Newest first.
                Assert.Equal("\"Gacha week\"", Harness.Describe("NotificationListCellParts(Clone)/titleTextGroup/titleText"));
                Assert.Equal("\"Event\"", Harness.Describe("NotificationListCellParts(Clone)/typeNameTextGroup/typeNameText"));

                Harness.Tap("NotificationListCellParts(Clone)");
                Harness.WaitFor("New cards are in the gacha.");
                Harness.Frames(30);
                // The banner image sits inside the banner button of the same name, hence the
                // doubled bannerGroup/banner in the path.
                Assert.Equal("sprite=home_banner_002", Harness.Describe("NotificationParts(Clone)/bannerGroup/banner/bannerGroup/banner"));
                Harness.Tap("NotificationParts(Clone)/bannerGroup/banner/bannerButtonGroup/bannerButton");
                Harness.WaitForObject("GachaScreen(Clone)");
                // Moving to the gacha screen also closes the notice.
                Assert.False(Harness.Exists("NotificationParts(Clone)"));
            }
        }

        [Fact]
        public void MissionsByCategoryAndFilterAreClaimedOneThenAllAndGoToTheirTarget()
        {
            using (var server = StartOnHome(out var data))
            {
                var account = server.World.Accounts.Single();
                var gems = account.FreeMoney;
                var coins = account.Coin;
                // Level 5 clears beginner missions 1 and 2 and normal mission 4; Student B's first story character mission 6.
                server.World.Edit(account.UserId, a => { a.Level = 5; a.CharacterStories.Add(new Product.DM.Private.UserCharacterStory(2, 1)); });
                // The client learns of the new level and story only after a restart, and then
                // shows the cleared-missions notice.
                Restart(data);
                Harness.WaitFor("You have cleared missions.");
                Harness.Tap("PopupBaseParts(Clone)/closeButtonGroup/closeButton");
                Harness.RunUntil(() => !Harness.Exists("PopupBaseParts(Clone)"), 300);
                Harness.Frames(30);

                Harness.Tap("missionButton");
                // The list is ready once a level 5 mission is shown, even though level 2's is the
                // top cell.
                Harness.WaitFor("Reach player level 5.");
                Harness.Frames(30);
                // The top cell is mission 1, whose claim pays 10 gems.
                Assert.Equal("\"Reach player level 2.\"", Harness.Describe("MissionParts(Clone)/detailTextGroup/detailText"));
                Harness.Tap("MissionParts(Clone)/receiveButtonGroup/receiveButton");
                Harness.WaitForObject("PresentReceiveResultParts(Clone)");
                Assert.Equal(gems + 10, account.FreeMoney);
                Assert.True(account.MissionStatistic(1, server.World.Now).IsGainedReward);
                CloseResult();

                // The gained filter lists what was claimed; the character tab its own missions.
                Harness.Tap("filterTab/buttonsGroup/buttons[1]");
                Harness.Frames(10);
                // The gained filter lists mission 1 alone, the only claim made so far.
                Assert.Equal(new[] { "\"Reach player level 2.\"" }, MissionTexts());
                Harness.Tap("categoryTab/buttonsGroup/buttons[2]");
                Harness.Frames(10);
                // The third category tab holds the character story missions, Student B's first.
                Assert.Equal(new[] { "\"Read Student B's first story.\"", "\"Read Student A's first story.\"" }, MissionTexts());
                // The normal tab, the fourth, its own.
                Harness.Tap("categoryTab/buttonsGroup/buttons[3]");
                Harness.Frames(10);
                // The normal missions are sorted before comparing, since their order on screen is
                // not checked.
                Assert.Equal(new[] { "\"Draw the point gacha once.\"", "\"Reach player level 4.\"" }, MissionTexts().OrderBy(t => t));
                // The test goes back to the character tab, so after claim all the list shows what
                // is left of it.
                Harness.Tap("categoryTab/buttonsGroup/buttons[2]");
                Harness.Frames(10);

                // Claim all takes every cleared mission of every category: 2 (1000 coins), 4 (300), 6 (200).
                Harness.Tap("allReceiveButton");
                Assert.True(Harness.RunUntil(() => Harness.Exists("PresentReceiveResultParts(Clone)"), 600), Harness.Tree());
                // 1000 + 300 + 200 = 1500 coins from missions 2, 4 and 6.
                Assert.Equal(coins + 1500, account.Coin);
                Assert.All(new[] { 2, 4, 6 }, id => Assert.True(account.MissionStatistic(id, server.World.Now).IsGainedReward));
                CloseResult();
                Harness.Frames(10);

                // "Go" on a mission not yet cleared moves to its target: the character stories.
                Assert.Equal(new[] { "\"Read Student A's first story.\"" }, MissionTexts());
                Harness.Tap("MissionParts(Clone)/detailButtonGroup/detailButton");
                Harness.WaitForObject("MissionDetailParts(Clone)");
                Harness.Frames(30);
                // The first button of the detail popup is the one that moves to the mission's
                // target.
                Harness.Tap("PopupBaseParts(Clone)/rootGroup/root/PopupContentBaseParts(Clone)/buttonRootGroup/buttonRoot/buttonsGroup/buttons[0]");
                Harness.WaitForObject("StoryListScreen(Clone)");
                // Moving to the target also closes the mission list.
                Assert.False(Harness.Exists("MissionListParts(Clone)"));
            }
        }

        /// <summary>Lets the received-items popup finish opening and closes it.</summary>
        static void CloseResult()
        {
            Harness.Frames(30);
            Harness.Tap("PopupBaseParts(Clone)/closeButtonGroup/closeButton");
            // The wait is on the result popup itself, not just on any PopupBaseParts, and the tree
            // dump is the failure message.
            Assert.True(Harness.RunUntil(() => !Harness.Exists("PresentReceiveResultParts(Clone)"), 300), Harness.Tree());
        }

        /// <summary>The descriptions of the missions the list shows, top to bottom.</summary>
        static string[] MissionTexts()
        {
            // Takes the tree lines whose trimmed text starts with "detailText [" and keeps each
            // one from its first double quote on, so a line like detailText [...] "Reach player
            // level 2." gives "\"Reach player level 2.\"". Order follows the tree, top to bottom.
            return Harness.Tree().Split('\n').Where(l => l.TrimStart().StartsWith("detailText [")).Select(l => l.Substring(l.IndexOf('"'))).ToArray();
        }

        [Fact]
        public void SettingsFromTheMenuAreKeptAcrossRuns()
        {
            using (var server = StartOnHome(out var data))
            {
                OpenSettings();
                // A new device starts with the BGM at 50%.
                Assert.Equal("\"50%\"", Harness.Describe("bgmSliderValue"));
                // The BGM slider dragged to the left end, the slowest text speed picked; closing saves them.
                Harness.Drag("bgmSlider", -2000, 0);
                Harness.Tap("toggles[0]");
                Assert.Equal("\"0%\"", Harness.Describe("bgmSliderValue"));
                Harness.Frames(30);
                Harness.Tap("PopupBaseParts(Clone)/closeButtonGroup/closeButton");
                // Closing the settings popup is what saves them, so the check waits for it to be
                // gone.
                Assert.True(Harness.RunUntil(() => !Harness.Exists("MenuOptionParts(Clone)"), 300));

                Restart(data);
                OpenSettings();
                Assert.Equal("\"0%\"", Harness.Describe("bgmSliderValue"));
                // The SE slider was left alone and stays at 50%.
                Assert.Equal("\"50%\"", Harness.Describe("seSliderValue"));
                // The device keeps them: BGM 0 and the slowest text speed (1).
                var prefs = System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(System.IO.Path.Combine(data, "playerprefs.json")));
                // The BGM volume is saved as "0" and the slowest text speed as "1".
                Assert.Equal(("0", "1"), (prefs[((int)Product.PlayerPrefsKeys.SoundVolumeBgm).ToString()], prefs[((int)Product.PlayerPrefsKeys.TextSpeed).ToString()]));
            }
        }

        /// <summary>
        /// Opens the header menu, then its settings, letting each popup finish opening; the same
        /// menu steps begin OpenProfile and OpenMenu.
        /// </summary>
        static void OpenSettings()
        {
            Harness.Tap("HeaderParts(Clone)/menuGroup/menu");
            Harness.WaitForObject("MenuParts(Clone)");
            Harness.Frames(30);
            Harness.Tap("MenuParts(Clone)/optionGroup/option");
            Harness.WaitForObject("MenuOptionParts(Clone)");
            Harness.Frames(30);
        }

        [Fact]
        public void ScreenHelpOpensFromTheInfoButton()
        {
            using (var server = StartOnHome(out _))
            {
                Harness.Tap("missionButton");
                Harness.WaitFor("Reach player level 2.");
                Harness.Frames(30);
                Harness.Tap("MissionListParts(Clone)/infoButtonGroup/infoButton");
                Harness.WaitFor("Clear missions to earn rewards.");
                Assert.Equal("\"Missions\"", Harness.Describe("PopupContentBaseParts(Clone)/titleRootGroup/titleRoot/titleTextGroup/titleText"));
                CloseAlert();
                // The footer's home button leaves the mission screen, so the profile is opened
                // from Home.
                Harness.Tap("FooterParts(Clone)/homeObjGroup/buttonGroup/button");
                Harness.WaitForObject("HomeScreen(Clone)");
                Harness.Frames(60);

                // The profile screen's own help.
                OpenProfile();
                Harness.Tap("MenuUserProfileScreen(Clone)/infoButtonGroup/infoButton");
                Harness.WaitFor("Set your name, comment, icon card");
                Assert.Equal("\"Profile\"", Harness.Describe("PopupContentBaseParts(Clone)/titleRootGroup/titleRoot/titleTextGroup/titleText"));
            }
        }

        [Fact]
        public void ProfileRefusesNgWordsAndSavesNameCommentTagHomeCharacterAndBackground()
        {
            using (var server = StartOnHome(out var data))
            {
                var account = server.World.Accounts.Single();
                // A name with an NG word is refused before anything is sent.
                OpenProfile();
                Harness.Type("nameAfterAtInput", "ngword");
                // Switching tabs before saving still sends the name through the NG word check.
                Harness.Tap("menuTab/buttonsGroup/buttons[1]");
                Harness.Frames(30);
                Harness.Tap("saveButton");
                Harness.WaitFor("Words that cannot be used");
                Assert.True(Harness.Shows("Name"));
                // The refusal happens on the client: no user/update_profile request reaches the
                // server.
                Assert.DoesNotContain("user/update_profile", server.World.RequestLog);
                CloseAlert();

                // A tag earned meanwhile is marked new until the tag list has been seen.
                server.World.Edit(account.UserId, a => a.Items[71] = new Product.DM.Private.UserItem(71, 1, server.World.Now));
                Restart(data);
                OpenProfile();
                Harness.Type("nameAfterAtInput", "Sam");
                Harness.Type("messageInput", "Hello there");
                // The badge shows while the tag list has not yet been seen since the tag was
                // earned.
                Assert.True(Harness.Exists("newTagBadge"));
                Harness.Tap("tagChangeButton");
                Harness.WaitForObject("MenuProfileTagListCellParts(Clone)");
                Harness.Frames(30);
                // The list shows the earned tag first, then an entry that is not yet earned.
                Assert.Equal(new[] { "\"Early Bird\"", "\"Not yet earned\"" },
                    Harness.Tree().Split('\n').Where(l => l.TrimStart().StartsWith("tagName [")).Select(l => l.Substring(l.IndexOf('"'))).ToArray());
                Harness.Tap("MenuProfileTagListCellParts(Clone)/cellButtonGroup/cellButton");
                Harness.Frames(30);
                Harness.Tap("MenuProfileTagListParts(Clone)/okButtonGroup/okButton");
                // Confirming the list must both close it and clear the badge, and the server
                // records when the tags were read.
                Assert.True(Harness.RunUntil(() => !Harness.Exists("MenuProfileTagListParts(Clone)") && !Harness.Exists("newTagBadge"), 600), Harness.Tree());
                Assert.Equal("\"Early Bird\"", Harness.Describe("tagText"));
                Assert.True(account.TagLastReadAt > 0);
                // The home tab: Student C on the left, the second background.
                Harness.Tap("menuTab/buttonsGroup/buttons[1]");
                Harness.Frames(30);
                Harness.Tap("leftCharacter/characterButtonGroup/characterButton");
                Harness.WaitForObject("MenuProfileElementSelectParts(Clone)");
                Harness.Frames(30);
                // The fourth character entry of the selection popup is Student C.
                Assert.Equal("\"Student C\"", Harness.Describe("MenuProfileCharacterParts(Clone)#4/characterNameGroup/characterName"));
                Harness.Tap("MenuProfileCharacterParts(Clone)#4/characterButtonGroup/characterButton");
                Harness.Frames(30);
                Harness.Tap("okButton");
                Harness.RunUntil(() => !Harness.Exists("MenuProfileElementSelectParts(Clone)"), 300);
                Assert.Equal("\"Student C\"", Harness.Describe("leftCharacter/characterNameGroup/characterName"));
                Harness.Frames(30);
                Harness.Tap("currentBackground");
                Harness.WaitForObject("MenuProfileElementSelectParts(Clone)");
                Harness.Frames(30);
                Harness.Tap("MenuProfileBackgroundThumbParts(Clone)#2");
                Harness.Frames(30);
                Harness.Tap("okButton");
                Harness.RunUntil(() => !Harness.Exists("MenuProfileElementSelectParts(Clone)"), 300);
                // The second background thumbnail is the one named "Background 5".
                Assert.Equal("\"Background 5\"", Harness.Describe("currentBackground/backgroundNameGroup/backgroundName"));
                Harness.Frames(30);
                Harness.Tap("saveButton");
                Harness.WaitFor("Your settings were saved.");
                // One save stores all five: name, message, tag 71, Student C as home character 3
                // on the left, and background 5.
                Assert.Equal(("Sam", "Hello there", (int?)71, (int?)3, 5), (account.NameAfterAt, account.Message, account.TagItemMId, account.HomeCharacterMId1, account.BackgroundMId));
                CloseAlert();

                // Shown again on the next run: the new background on Home, the profile as saved.
                Restart(data);
                // Home draws its background from the saved background id, so texture bg_00005 must
                // be in the screen's texts.
                Assert.Contains("texture=bg_00005", Harness.Texts());
                OpenProfile();
                // The input's description holds more than its text, so only a containing check is
                // made.
                Assert.Contains("input=\"Sam\"", Harness.Describe("nameAfterAtInput"));
                Assert.Contains("input=\"Hello there\"", Harness.Describe("messageInput"));
            }
        }

        /// <summary>
        /// Opens the profile from the header menu; the 60 frames let the profile screen finish
        /// loading before its inputs are used.
        /// </summary>
        static void OpenProfile()
        {
            Harness.Tap("HeaderParts(Clone)/menuGroup/menu");
            Harness.WaitForObject("MenuParts(Clone)");
            Harness.Frames(30);
            Harness.Tap("MenuParts(Clone)/userProfileGroup/userProfile");
            Harness.WaitForObject("MenuUserProfileScreen(Clone)");
            Harness.Frames(60);
        }

        /// <summary>
        /// Closes whatever PopupBaseParts is open through its close button and fails with the tree
        /// dump if it stays.
        /// </summary>
        static void CloseAlert()
        {
            Harness.Frames(30);
            Harness.Tap("PopupBaseParts(Clone)/closeButtonGroup/closeButton");
            Assert.True(Harness.RunUntil(() => !Harness.Exists("PopupBaseParts(Clone)"), 300), Harness.Tree());
        }

        /// <summary>
        /// Opens the header menu and lets it finish opening; the other menu helpers begin with the
        /// same three steps.
        /// </summary>
        static void OpenMenu()
        {
            Harness.Tap("HeaderParts(Clone)/menuGroup/menu");
            Harness.WaitForObject("MenuParts(Clone)");
            Harness.Frames(30);
        }

        /// <summary>Taps the close button of the popup at <paramref name="popup"/> and waits for it to go.</summary>
        static void ClosePopup(string popup, string close = "closeButton")
        {
            Harness.Frames(30);
            Harness.Tap(popup + "/" + close + "Group/" + close);
            Assert.True(Harness.RunUntil(() => !Harness.Exists(popup), 300), Harness.Tree());
        }

        [Fact]
        public void MenuListsItemsLegalLinksAndStampsOpensGuildSearchAndGoesBackToTheTitle()
        {
            using (var server = StartOnHome(out var data))
            {
                var account = server.World.Accounts.Single();
                // Two of item 3 are given on the server; the item list shows it as "Stamina
                // Drink".
                server.World.Edit(account.UserId, a => a.Items[3] = new Product.DM.Private.UserItem(3, 2, server.World.Now));
                Restart(data);
                OpenMenu();
                // The menu is opened and closed once to check that its close button works before
                // it is used for anything else.
                ClosePopup("MenuParts(Clone)", "close");

                // The items held, and the six legal pages opened in the browser.
                OpenMenu();
                Harness.Tap("MenuParts(Clone)/itemListGroup/itemList");
                Harness.WaitFor("Stamina Drink");
                ClosePopup("ItemListParts(Clone)");
                Harness.Tap("MenuParts(Clone)/otherGroup/other");
                Harness.WaitForObject("MenuOtherParts(Clone)");
                // The six legal links, tapped in this order; the assert below expects their URLs
                // in the same order.
                foreach (var link in new[] { "trade", "payment", "randomItem", "privacy", "termsOfUse", "license" })
                {
                    // Each tap waits out the last one's button lock (0.1 s).
                    Harness.Frames(10);
                    Harness.Tap("MenuOtherParts(Clone)/" + link + "Group/" + link);
                }
                // Each "[OpenURL] " log entry is cut to its last path segment before the first
                // dot, so a URL ending in ".../law_trade.html" gives "law_trade".
                Assert.Equal(new[] { "law_trade", "law_payment", "random_item", "privacy", "terms_of_use", "license" },
                    Harness.Log().Where(l => l.StartsWith("[OpenURL] ")).Select(l => l.Substring(l.LastIndexOf('/') + 1).Split('.')[0]));
                ClosePopup("MenuOtherParts(Clone)", "close");

                // A stamp made a favorite shows on the favorites tab, and again when the list opens next.
                Harness.Tap("MenuParts(Clone)/stampGroup/stamp");
                Harness.WaitForObject("StampParts(Clone)");
                Harness.Frames(30);
                // The stamp's button makes it a favorite.
                Harness.Tap("StampParts(Clone)/buttonGroup/button");
                Harness.Frames(10);
                Harness.Tap("StampListParts(Clone)/tabGroup/tab/buttonsGroup/buttons[1]");
                Harness.Frames(10);
                // The favorites tab must hold exactly one stamp, the one just marked.
                Assert.Single(Harness.Tree().Split('\n').Where(l => l.Contains("StampParts(Clone)")));
                ClosePopup("StampListParts(Clone)");
                OpenMenu();
                Harness.Tap("MenuParts(Clone)/stampGroup/stamp");
                // On reopening, the list shows the favorite icon on the stamp, so the mark
                // outlived the closed list.
                Harness.WaitForObject("StampParts(Clone)/favoriteIconOnGroup/favoriteIconOn");
                Harness.Frames(30);
                // Its shop button opens the guild points' tab of the item shop, whose back returns Home.
                Harness.Tap("StampListParts(Clone)/toShopButtonGroup/toShopButton");
                Harness.WaitForLoaded("ShopItemProductScreen(Clone)");
                // The guild points text shows only on the guild points' tab of the item shop.
                Assert.True(Harness.Exists("gvgPointText"));
                Harness.Tap("ShopItemProductScreen(Clone)/backButtonGroup/backButton");
                Harness.WaitForLoaded("HomeScreen(Clone)");

                OpenMenu();
                Harness.Tap("MenuParts(Clone)/guildSearchGroup/guildSearch");
                Harness.WaitForLoaded("GuildNotJoinTopScreen(Clone)");
                OpenMenu();
                Harness.Tap("MenuParts(Clone)/goToTitleGroup/goToTitle");
                Harness.WaitFor("Return to the title screen?");
                Harness.Frames(30);
                // The second button of the confirm popup answers yes and leads back to the title
                // screen.
                Harness.Tap("PopupBaseParts(Clone)/rootGroup/root/PopupContentBaseParts(Clone)/buttonRootGroup/buttonRoot/buttonsGroup/buttons[1]");
                Harness.WaitForObject("TitleScreen(Clone)");
            }
        }

        [Fact]
        public void ClosedNoticeListLetsTheClearedMissionsFollowAndTheMissionListCloses()
        {
            using (var server = StartOnHome(out var data))
            {
                var account = server.World.Accounts.Single();
                server.World.AddNotification("Maintenance on Friday", "The game stops from 2:00 to 4:00.");
                server.World.Edit(account.UserId, a => a.Level = 2);
                Restart(data);
                Harness.WaitFor("Maintenance on Friday");
                // While the notice list is up, the cleared-missions notice has to wait.
                Assert.False(Harness.Shows("You have cleared missions."));
                ClosePopup("NotificationListParts(Clone)");
                // Closing the notice list is what lets the cleared-missions notice follow.
                Harness.WaitFor("You have cleared missions.");
                CloseAlert();

                Harness.Tap("missionButton");
                Harness.WaitFor("Reach player level 2.");
                // Checks that the mission list closes through its own close button.
                ClosePopup("MissionListParts(Clone)");
            }
        }

        [Fact]
        public void ProfileIconButtonPicksACharacterAndOpensItsAlbum()
        {
            using (var server = StartOnHome(out _))
            {
                OpenProfile();
                // The icon, from the card icon bundle named by the split settings of the splitinfo bundle.
                Assert.Equal("sprite=s_10001", Harness.Describe("iconThumbnail"));
                Harness.Tap("iconChangeButton");
                Harness.WaitForObject("MenuProfileElementSelectParts(Clone)");
                Harness.Frames(30);
                Assert.Equal("\"Icon\"", Harness.Describe("popupTitleText"));
                // Picking the second character and confirming leads to the album screen instead of
                // back to the profile.
                Harness.Tap("MenuProfileCharacterParts(Clone)#2/characterButtonGroup/characterButton");
                Harness.Frames(30);
                Harness.Tap("okButton");
                Harness.WaitForLoaded("AlbumScreen(Clone)");
            }
        }

        [Fact]
        public void MissionClaimedMeanwhileIsRefusedAndDailyMissionsStartOverNextDay()
        {
            using (var server = StartOnHome(out var data))
            {
                var account = server.World.Accounts.Single();
                // Level 2 clears beginner mission 1; three quest wins today clear daily mission 3.
                server.World.Edit(account.UserId, a => { a.Level = 2; var d = a.MissionStatistic(3, server.World.Now); d.CurrentCount = 3; d.LastUpdatedAt = server.World.Now; });
                Restart(data);
                Harness.WaitFor("You have cleared missions.");
                CloseAlert();
                Harness.Tap("missionButton");
                Harness.WaitFor("Reach player level 2.");
                Harness.Frames(30);

                // Mission 1's reward is taken elsewhere meanwhile: the server refuses the claim, the client says the list changed.
                var gems = account.FreeMoney;
                // The reward is marked taken on the server while the client's list still offers
                // it.
                server.World.Edit(account.UserId, a => a.MissionStatistic(1, server.World.Now).IsGainedReward = true);
                Harness.Tap("MissionParts(Clone)/receiveButtonGroup/receiveButton");
                Harness.WaitFor("The missions have been updated.");
                // A refused claim gives nothing and opens no result popup.
                Assert.Equal(gems, account.FreeMoney);
                Assert.False(Harness.Exists("PresentReceiveResultParts(Clone)"));
                CloseAlert();

                Harness.Tap("categoryTab/buttonsGroup/buttons[1]");
                Harness.Frames(30);
                // The second category tab holds the daily missions, where mission 3 shows 3/3.
                Assert.Equal("\"3/3\"", Harness.Describe("MissionParts(Clone)/progressTextGroup/progressText"));
                Harness.Tap("MissionParts(Clone)/receiveButtonGroup/receiveButton");
                Harness.WaitForObject("PresentReceiveResultParts(Clone)");
                Assert.True(account.MissionStatistic(3, server.World.Now).IsGainedReward);

                // The next day the daily mission starts over: no progress, nothing to claim.
                server.World.TimeOffset += 86400;
                Restart(data);
                Harness.Tap("missionButton");
                Harness.WaitForObject("MissionParts(Clone)");
                Harness.Frames(30);
                Harness.Tap("categoryTab/buttonsGroup/buttons[1]");
                Harness.Frames(30);
                Assert.Equal("\"0/3\"", Harness.Describe("MissionParts(Clone)/progressTextGroup/progressText"));
                // With no progress there is no receive button on the daily mission.
                Assert.False(Harness.Exists("MissionParts(Clone)/receiveButtonGroup/receiveButton"));
            }
        }
    }
}
