using System.Collections.Generic;
using System.Linq;
using GameServer;
using Xunit;

namespace Product.Tests
{
    /// <summary>Home, its header, footer and menu: what a player does around the home screen.</summary>
    public class HomeTests
    {
        /// <summary>Pages through Home's first-visit guide and closes it.</summary>
        static void CloseHomeGuide()
        {
            Harness.WaitForObject("EasyTutorialParts(Clone)");
            for (var i = 0; i < 10 && !Harness.Exists("EasyTutorialParts(Clone)/closeGroup/close"); i++)
            {
                Harness.Tap("EasyTutorialParts(Clone)/nextGroup/next");
                Harness.Frames(30);
            }
            Harness.Tap("EasyTutorialParts(Clone)/closeGroup/close");
        }

        /// <summary>Waits for the login bonus popup, lets its stamp land and taps it away.</summary>
        static void CloseLoginBonus()
        {
            Harness.WaitForObject("LoginBonusParts(Clone)");
            Harness.Frames(150);
            Harness.Tap("LoginBonusParts(Clone)");
            Harness.RunUntil(() => !Harness.Exists("LoginBonusParts(Clone)"), 300);
            Harness.Frames(30);
        }

        /// <summary>A new account on Home with its opening popups closed.</summary>
        static Server StartOnHome(out string data)
        {
            GameServerHost.Log = null;
            var server = GameServerHost.Start();
            server.World.NewAccountsEndTutorial = true;
            data = Harness.Start();
            Harness.FirstRunToHome();
            CloseHomeGuide();
            CloseLoginBonus();
            return server;
        }

        /// <summary>Starts the game again on the same device and taps through the title to Home.</summary>
        static void Restart(string data)
        {
            Harness.Quit();
            Harness.Start(data);
            Harness.TapTitle();
            Harness.WaitForObject("HeaderParts(Clone)");
            Harness.WaitForObject("characterButton");
            Harness.Frames(30);
        }

        static readonly Dictionary<string, string> HomeLines = new Dictionary<string, string>
        {
            { "Let's do our best today.", "Student A" }, { "Shall we get going?", "Student A" }, { "Together again.", "Student A" },
            { "Hey, over here.", "Student B" }, { "Good to see you.", "Student B" }, { "Looks like it.", "Student B" },
        };

        static string Unquote(string s) { return s == null ? null : s.Trim('"'); }

        [Fact]
        public void HomeShowsBothCharactersWhoTalkWhenTappedAndTheBadges()
        {
            using (var server = StartOnHome(out _))
            {
                var account = server.World.Accounts.Single();
                Assert.Equal(2, Harness.Tree().Split('\n').Count(l => l.Contains("CharacterPoseParts(Clone)")));
                // The login bonus put a present in the box: the reward badge is up; no mission is cleared yet.
                Assert.NotEmpty(account.PresentBox);
                Assert.True(Harness.Exists("rewardBadge"));
                Assert.False(Harness.Exists("missionBadge"));

                for (var i = 0; i < 3; i++)
                {
                    var sounds = Harness.Log().Count(l => l.StartsWith("[Sound] Play home_"));
                    Harness.Tap("characterButton");
                    Harness.Frames(30);
                    var word = Unquote(Harness.Describe("characterWord"));
                    Assert.True(HomeLines.ContainsKey(word), "line: " + word);
                    Assert.Equal(HomeLines[word], Unquote(Harness.Describe("characterName")));
                    Assert.Equal(sounds + 1, Harness.Log().Count(l => l.StartsWith("[Sound] Play home_")));
                }
            }
        }

        [Fact]
        public void LoginBonusShowsTodaysRewardAndPutsItInThePresentBox()
        {
            GameServerHost.Log = null;
            using (var server = GameServerHost.Start())
            {
                server.World.NewAccountsEndTutorial = true;
                Harness.Start();
                Harness.FirstRunToHome();
                CloseHomeGuide();
                Harness.WaitForObject("LoginBonusParts(Clone)");
                Harness.Frames(150);
                // Day 1 of the bonus: 1000 of item 2, stamped on the first day of the card.
                Assert.Equal("sprite=item_00002", Harness.Describe("receivedItem/thumbnailGroup/thumbnail"));
                Assert.Equal("\"x1000\"", Harness.Describe("receivedItem/amountTextGroup/amountText"));
                Assert.True(Harness.Exists("items[0]/stampGroup/stamp"));
                Assert.False(Harness.Exists("items[1]/stampGroup/stamp"));

                var present = server.World.Accounts.Single().PresentBox.Single(p => p.Reason == (int)Product.DM.ItemHistoryReason.LoginBonus);
                Assert.Equal((2, 1000, (int)Product.DM.ItemHistoryReason.LoginBonus), (present.ItemMId, present.Amount, present.Reason));
            }
        }

        [Fact]
        public void PresentBoxReceivesOneThenAllIntoStockAndKeepsTheHistory()
        {
            using (var server = StartOnHome(out var data))
            {
                var account = server.World.Accounts.Single();
                var coins = account.Coin;
                var gems = account.FreeMoney;
                server.World.AddPresent(account.UserId, 1, 10, Product.DM.ItemHistoryReason.Compensation, "Sorry for the wait");
                Restart(data);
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
                Harness.Tap("PopupBaseParts(Clone)/closeButtonGroup/closeButton");
                Harness.RunUntil(() => !Harness.Exists("PresentReceiveResultParts(Clone)"), 300);
                Assert.Equal("\"Coins\"", Harness.Describe("PresentItemParts(Clone)/itemNameGroup/itemName"));

                Harness.Tap("allReceiveButton");
                Assert.True(Harness.RunUntil(() => !account.PresentBox.Any() && Harness.Exists("PresentReceiveResultParts(Clone)"), 600), Harness.Tree());
                Assert.Equal(coins + waitingCoins, account.Coin);
                Assert.Equal(gems + waitingGems, account.FreeMoney);
                Harness.Tap("PopupBaseParts(Clone)/closeButtonGroup/closeButton");
                Harness.RunUntil(() => !Harness.Exists("PresentReceiveResultParts(Clone)"), 300);

                // The history tab lists what was received; the Home badge goes once the box is empty.
                Harness.Tap("menuTab/buttonsGroup/buttons[1]");
                Harness.RunUntil(() => server.World.RequestLog.Contains("present_box/history_list") && Harness.Exists("PresentItemParts(Clone)"), 600);
                Assert.Contains(Harness.Describe("PresentItemParts(Clone)/itemNameGroup/itemName"), new[] { "\"Gems\"", "\"Coins\"" });
                Assert.False(Harness.Exists("PresentItemParts(Clone)/receiveButtonGroup/receiveButton"));
                Harness.Tap("PresentBoxParts(Clone)/closeButtonGroup/closeButton");
                Harness.RunUntil(() => !Harness.Exists("PresentBoxParts(Clone)"), 300);
                // The badge follows the present count the next request answers.
                Assert.True(Harness.RunUntil(() => !Harness.Exists("rewardBadge"), 600));
            }
        }

        [Fact]
        public void FooterMovesBetweenScenesAndHeaderOpensMenuAndShop()
        {
            using (var server = StartOnHome(out _))
            {
                var steps = new[]
                {
                    ("dormitoryObj", "DormitoryTopScreen(Clone)"), ("unitObj", "UnitTopScreen(Clone)"), ("storyObj", "StoryListScreen(Clone)"),
                    ("gachaObj", "GachaScreen(Clone)"), ("homeObj", "HomeScreen(Clone)"),
                };
                foreach (var (button, screen) in steps)
                {
                    Harness.Tap("FooterParts(Clone)/" + button + "Group/buttonGroup/button");
                    Harness.WaitForObject(screen);
                    Harness.Frames(150);
                    Assert.True(Harness.Exists("FooterParts(Clone)/" + button + "Group/activeImageGroup/activeImage"), button);
                    Assert.False(Harness.Exists("FooterParts(Clone)/" + button + "Group/normalImageGroup/normalImage"), button);
                }

                // The guild opens at GUILD_OPEN_RANK (10): at level 1 its button only tells so.
                Harness.Tap("FooterParts(Clone)/guildObjGroup/buttonGroup/button");
                Harness.WaitFor("Guilds open at player level 10.");
                Harness.Frames(30);
                Harness.Tap("PopupBaseParts(Clone)/rootGroup/root/PopupContentBaseParts(Clone)/buttonsGroup/buttons[0]");
                Harness.RunUntil(() => !Harness.Exists("PopupBaseParts(Clone)"), 300);
                Assert.True(Harness.Exists("HomeScreen(Clone)"));

                Harness.Tap("HeaderParts(Clone)/shopGroup/shop");
                Harness.WaitForObject("ShopAgeConfirmParts(Clone)");
                Assert.True(Harness.Shows("Age verification"));
                Harness.Tap("PopupBaseParts(Clone)/rootGroup/root/PopupContentBaseParts(Clone)/buttonsGroup/buttons[0]");
                Harness.RunUntil(() => !Harness.Exists("PopupBaseParts(Clone)"), 300);
                Harness.Frames(30);
                Harness.Tap("HeaderParts(Clone)/menuGroup/menu");
                Harness.WaitForObject("MenuParts(Clone)");
            }
        }

        [Fact]
        public void NewNoticeOpensByItselfOnHome()
        {
            using (var server = StartOnHome(out var data))
            {
                server.World.AddNotification("Maintenance on Friday", "The game stops from 2:00 to 4:00.");
                Harness.Quit();
                Harness.Start(data);
                Harness.TapTitle();
                Harness.WaitForObject("NotificationListParts(Clone)");
                Harness.WaitFor("Maintenance on Friday");
                Assert.True(Harness.Shows("Important"));
                Harness.Tap("NotificationListCellParts(Clone)");
                Harness.WaitFor("The game stops from 2:00 to 4:00.");
                Assert.Contains("notification/get", server.World.RequestLog);
            }
        }

        [Fact]
        public void LoginBonusComesOnceADayAndMovesOnToTheNextDay()
        {
            using (var server = StartOnHome(out var data))
            {
                var account = server.World.Accounts.Single();
                System.Func<int> bonuses = () => account.Presents.Count(p => p.Reason == (int)Product.DM.ItemHistoryReason.LoginBonus);

                // The same day again: no popup, nothing new in the box.
                Restart(data);
                Harness.Frames(120);
                Assert.False(Harness.Exists("LoginBonusParts(Clone)"));
                Assert.Equal(1, bonuses());

                // The next day: day 2's reward (10 of item 1), stamped on the card's second day.
                server.World.TimeOffset += 86400;
                Harness.Quit();
                Harness.Start(data);
                Harness.TapTitle();
                Harness.WaitForObject("LoginBonusParts(Clone)");
                Harness.Frames(150);
                Assert.Equal("sprite=item_00001", Harness.Describe("receivedItem/thumbnailGroup/thumbnail"));
                Assert.True(Harness.Exists("items[1]/stampGroup/stamp"));
                var day2 = account.Presents.Last(p => p.Reason == (int)Product.DM.ItemHistoryReason.LoginBonus);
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
                server.World.Edit(account.UserId, a => a.Level = 2);
                Restart(data);
                Harness.WaitFor("You have cleared missions.");
                Assert.Contains("mission/read_cleared", server.World.RequestLog);
                Assert.True(account.MissionStatistic(1, server.World.Now).IsReadCleared);
                Assert.True(Harness.Exists("missionBadge"));
                Harness.Tap("PopupBaseParts(Clone)/closeButtonGroup/closeButton");
                Harness.RunUntil(() => !Harness.Exists("PopupBaseParts(Clone)"), 300);

                // Read once: the next start brings no notice, while the badge stays until the reward is taken.
                Restart(data);
                Harness.Frames(120);
                Assert.False(Harness.Shows("You have cleared missions."));
                Assert.True(Harness.Exists("missionBadge"));
            }
        }
    }
}
