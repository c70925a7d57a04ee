using System.Linq;
using GameServer;
using Product.DM;
using Xunit;

namespace Product.Tests
{
    /// <summary>Quest: quest select, deck select, battle, result, against the server stand-in.</summary>
    public class QuestTests
    {
        const string StartButton = "QuestSelectDeckScreen(Clone)/questStartButtonGroup/questStartButton";


        /// <summary>A new account to Home, given <paramref name="setup"/> on the server and logged in again (so the client holds it).</summary>
        static Account NewAccountLoggedInAgain(Server server, System.Action<Account> setup)
        {
            var data = Harness.StartToHome();
            Harness.Quit();
            var account = server.World.LastAccount;
            server.World.Edit(account.UserId, setup);
            Harness.Start(data);
            Harness.TapTitle();
            Harness.WaitForObject("HeaderParts(Clone)");
            Harness.RunUntil(() => !Harness.Exists("SceneLoadingParts(Clone)"), 600);
            return account;
        }

        /// <summary>Home's quest button: the quest select screen with its first stage's quests.</summary>
        static void HomeToQuestSelect()
        {
            Harness.RunUntil(() => false, 200);
            Harness.Tap("questButton");
            Harness.WaitForObject("QuestSelectQuestParts(Clone)");
        }

        /// <summary>Taps the first quest shown and starts it with the main deck.</summary>
        static void StartFirstQuest()
        {
            Harness.Tap("QuestSelectQuestParts(Clone)");
            Harness.WaitForObject(StartButton);
            Harness.RunUntil(() => false, 60);
            Harness.Tap(StartButton);
        }

        /// <summary>A new account from the first start to Home, then to quest select.</summary>
        static void NewAccountToQuestSelect()
        {
            Harness.StartToHome();
            HomeToQuestSelect();
        }

        /// <summary>The challenge tab's first quest (a ticket each) started, its battle's opening played out.</summary>
        static void StartFirstChallengeQuest()
        {
            Harness.Tap("categoryTab/buttonsGroup/buttons[1]");
            Harness.WaitFor("Trial Gate 1");
            StartFirstQuest();
            Harness.WaitForBattle();
        }

        /// <summary>Taps the game over banner away, back on quest select.</summary>
        static void TapGameOverToQuestSelect()
        {
            Harness.RunUntil(() => false, 120);
            for (var i = 1; Harness.Exists("QuestSectionStartEffectParts(Clone)#" + i); i++) { Harness.Tap("QuestSectionStartEffectParts(Clone)#" + i); }
            Harness.WaitForObject("QuestSelectScreen(Clone)");
        }

        /// <summary>Taps the result on until quest select is back: the alert it shows on top (level up, first clear)
        /// closed first, else its parts tapped on.</summary>
        static void TapResultToQuestSelect()
        {
            for (var i = 0; i < 50 && !Harness.Exists("QuestSelectScreen(Clone)"); i++)
            {
                var alert = new[] { "PopupBaseParts(Clone)", "WithAnimPopupParts(Clone)" }.FirstOrDefault(Harness.Exists);
                foreach (var next in alert != null ? new[] { alert + "/closeButtonGroup/closeButton" }
                    : new[] { "QuestResultExpParts(Clone)/tapToNextButtonGroup/tapToNextButton", "QuestResultGainItemParts(Clone)/tapToNextButtonGroup/tapToNextButton" })
                {
                    if (Harness.Exists(next)) { Harness.Tap(next); }
                }
                Harness.Frames(30);
            }
        }

        /// <summary>Starts and wins the first quest shown, then taps its result on to the event rewards.</summary>
        static void WinFirstQuestToEventRewards()
        {
            StartFirstQuest();
            Harness.WinBattle();
            Harness.RunUntil(() =>
            {
                if (Harness.Exists("QuestResultExpParts(Clone)")) { Harness.Tap("QuestResultExpParts(Clone)/tapToNextButtonGroup/tapToNextButton"); }
                return Harness.Shows("Event rewards");
            }, 1500);
        }

        [Fact]
        public void QuestSelectShowsStagesQuestsAndReadsTheNewOnes()
        {
            using (var server = Harness.StartServer(newAccountsEndTutorial: true))
            {
                NewAccountToQuestSelect();

                Assert.Equal("\"Forest Path\"", Harness.Describe("stageName"));
                Assert.Equal("\"Forest Path 1\"", Harness.Describe("QuestSelectQuestParts(Clone)/nameTextGroup/nameText"));
                Assert.Equal("\"-5\"", Harness.Describe("QuestSelectQuestParts(Clone)/consumeResourceAmountTextGroup/consumeResourceAmountText"));
                Assert.True(Harness.Exists("QuestSelectQuestParts(Clone)/newBadgeRootGroup/newBadgeRoot/newBadge(Clone)"));

                // Leaving for deck select sends the new quests of the shown stage as read.
                Harness.Tap("QuestSelectQuestParts(Clone)");
                Harness.WaitForObject(StartButton);
                var account = server.World.Accounts.Single();
                Assert.Contains("quest/read", server.World.RequestLog);
                Assert.Equal(new[] { 101, 102 }, account.Quests.Values.Where(q => q.Progress == QuestProgress.Playing).Select(q => q.QuestMId).OrderBy(i => i));
            }
        }

        [Fact]
        public void QuestSelectCountsTheGuildBonusOfMembersWhoPlayedWithinTheHour()
        {
            using (var server = Harness.StartServer(newAccountsEndTutorial: true))
            {
                var w = server.World;
                // A guild (open from level 2) with two other members: one played a quest ten minutes ago, one two hours ago.
                var recent = new Account { UserId = w.NewUserId(), Name = "Recent", Level = 12, LastPlayQuestAt = w.Now - 600 };
                var earlier = new Account { UserId = w.NewUserId(), Name = "Earlier", Level = 12, LastPlayQuestAt = w.Now - 7200 };
                w.Add(recent);
                w.Add(earlier);
                var guild = new GuildRecord { Id = w.NextGuildId++, Name = "Night Owls", CreatedAt = w.Now, LeaderId = recent.UserId };
                w.GuildRecords[guild.Id] = guild;
                foreach (var member in new[] { recent, earlier }) { guild.Members[member.UserId] = w.Now; member.GuildId = guild.Id; }
                NewAccountLoggedInAgain(server, a => { a.Level = 10; a.GuildId = guild.Id; guild.Members[a.UserId] = w.Now; });
                HomeToQuestSelect();

                Assert.Contains("guild/get_my_guild", w.RequestLog);
                Assert.Equal("\"Guild bonus 105%\"", Harness.Describe("guildBonusText"));
            }
        }

        [Fact]
        public void StartingAQuestTakesItsStaminaOnTheServer()
        {
            using (var server = Harness.StartServer(newAccountsEndTutorial: true))
            {
                NewAccountToQuestSelect();
                StartFirstQuest();
                Harness.WaitForObject("QuestHudParts(Clone)");

                var account = server.World.Accounts.Single();
                Assert.Equal(21 - 5, account.CurrentStamina(server.World.Master, server.World.Now));
                Assert.Equal(101, account.Battle.QuestMId);
                Assert.Equal(0, account.Battle.DeckIndex);
            }
        }

        [Fact]
        public void TooLittleStaminaOnTheServerOffersTheRefillAndStartsNothing()
        {
            using (var server = Harness.StartServer(newAccountsEndTutorial: true))
            {
                Harness.StartToHome();
                // The client still counts the stamina of its login (21); the server has spent it elsewhere.
                var account = server.World.Accounts.Single();
                server.World.Edit(account.UserId, a => { a.Stamina = 3; a.StaminaUpdatedAt = server.World.Now; });
                HomeToQuestSelect();
                StartFirstQuest();
                Harness.WaitFor("Not enough stamina");

                Assert.False(Harness.Exists("QuestHudParts(Clone)"));
                Assert.Null(account.Battle);
                Assert.Equal(3, account.CurrentStamina(server.World.Master, server.World.Now));
            }
        }

        [Fact]
        public void AWonBattleIsSavedAndTheResultShowsWhatTheServerGave()
        {
            using (var server = Harness.StartServer(newAccountsEndTutorial: true))
            {
                NewAccountToQuestSelect();
                StartFirstQuest();
                Harness.WinBattle();

                // Wave 1 (Wisp 40 + Imp 50) and wave 2 (Ogre 80): 170 experience, 210 coins, level 2.
                var account = server.World.Accounts.Single();
                Assert.Contains("battle_quest/save", server.World.RequestLog);
                Assert.Null(account.Battle);
                Assert.Equal(QuestProgress.Clear, account.Quests[101].Progress);
                Assert.Equal(2, account.Level);
                Assert.Equal(170, account.LevelExp);
                Assert.Equal(210, account.Coin);
                Assert.Equal(2, account.Items[5].Amount);
                Assert.Equal("\"170\"", Harness.Describe("gainExp"));
                Assert.Equal("\"210\"", Harness.Describe("gainCoin"));
            }
        }

        /// <summary>Battle save: a student's attack, saved as the battle's save sends it and read back as a restored
        /// battle reads it, keeps the enemy it hit.</summary>
        [Fact]
        public void AStudentAttackSavedAndReadBackKeepsItsTarget()
        {
            var saved = new BCRStudentAttackVO(1, BattleYokaiAttackType.Power, 2, 30, false, true).ToSerializableObject();
            Assert.Equal(2, ((BCRStudentAttackVO)BattleCommandResultVO.Create(saved)).TargetEnemyIndex);
        }

        /// <summary>A won quest counts toward daily mission 3 and a point-gacha draw clears normal mission 5: the
        /// server counts both and the mission list shows what its answers carried.</summary>
        [Fact]
        public void AWonQuestAndAPointGachaDrawCountTowardTheirMissions()
        {
            using (var server = Harness.StartServer(newAccountsEndTutorial: true))
            {
                var account = NewAccountLoggedInAgain(server, a => a.Items[4] = new Product.DM.Private.UserItem(4, 100, a.CreatedAt));
                HomeToQuestSelect();
                StartFirstQuest();
                Harness.WinBattle();
                TapResultToQuestSelect();
                Assert.Equal(1, account.MissionStatistic(3, server.World.Now).CurrentCount);

                Harness.RunUntil(() => !Harness.Exists("SceneLoadingParts(Clone)"), 300);
                Harness.Frames(30);
                GachaTests.FooterToGacha();
                Harness.Tap("Tab/buttonsGroup/buttons[2]");
                Harness.WaitFor(GachaTests.Point21);
                Harness.Frames(30);
                Assert.Equal("\"Use Gacha Points 100 to draw 1x?\"", GachaTests.Draw(GachaTests.Execute1));
                GachaTests.BookToResult("");
                Assert.False(account.Items.ContainsKey(4));
                Assert.Equal(1, account.MissionStatistic(5, server.World.Now).CurrentCount);
                Harness.Frames(30);
                Harness.Tap("okButton");
                Harness.WaitForLoaded("GachaScreen(Clone)");
                Harness.Tap("homeObjGroup/buttonGroup/button");
                Harness.CloseEasyTutorial();

                // Home tells of the missions the client holds as cleared (5, and 1 at level 2), the list the win's count.
                Harness.WaitFor("You have cleared missions.");
                Assert.True(account.MissionStatistic(5, server.World.Now).IsReadCleared);
                Harness.Tap("PopupBaseParts(Clone)/closeButtonGroup/closeButton");
                Harness.RunUntil(() => !Harness.Exists("PopupBaseParts(Clone)"), 300);
                Harness.Frames(30);
                Harness.Tap("missionButton");
                Harness.WaitForObject("MissionParts(Clone)");
                Harness.Frames(30);
                Harness.Tap("categoryTab/buttonsGroup/buttons[1]");
                Harness.Frames(30);
                Assert.Equal("\"1/3\"", Harness.Describe("MissionParts(Clone)/progressTextGroup/progressText"));
            }
        }

        [Fact]
        public void ALostBattleIsGivenUpAndGoesBackToQuestSelect()
        {
            using (var server = Harness.StartServer(newAccountsEndTutorial: true))
            {
                Harness.StartToHome();
                var account = server.World.Accounts.Single();
                server.World.Edit(account.UserId, a => a.Items[9] = new Product.DM.Private.UserItem(9, 2, server.World.Now));
                HomeToQuestSelect();
                // The challenge tab: its first quest (a ticket each) against an enemy the starter deck cannot beat.
                StartFirstChallengeQuest();
                Harness.AttackTurn();
                Harness.WaitFor("Give up");
                Harness.Tap("buttons[0]");
                // The game over banner waits for a tap.
                TapGameOverToQuestSelect();

                Assert.Contains("battle_quest/give_up", server.World.RequestLog);
                Assert.Null(account.Battle);
                Assert.Equal(1, account.Items[9].Amount);
                Assert.False(account.Quests.TryGetValue(201, out var q) && q.Progress == QuestProgress.Clear);
            }
        }

        /// <summary>Give up from the battle's menu (it lists the deck's five students): asked first, then the battle ends on the server.</summary>
        [Fact]
        public void GivingUpFromTheMenuEndsTheBattle()
        {
            using (var server = Harness.StartServer(newAccountsEndTutorial: true))
            {
                Harness.StartToHome();
                var account = server.World.Accounts.Single();
                HomeToQuestSelect();
                StartFirstQuest();
                Harness.TapGiveUpInBattleMenu();
                Harness.WaitFor("Give up this quest?");
                Harness.Frames(30);
                Harness.Tap("PopupBaseParts(Clone)/rootGroup/root/PopupContentBaseParts(Clone)/buttonRootGroup/buttonRoot/buttonsGroup/buttons[1]");
                TapGameOverToQuestSelect();

                Assert.Contains("battle_quest/give_up", server.World.RequestLog);
                Assert.Null(account.Battle);
            }
        }

        [Fact]
        public void ABattleShowsCardDetailsCountsCrossPointsAndContinuesForGemsWhenLost()
        {
            using (var server = Harness.StartServer(newAccountsEndTutorial: true))
            {
                // Gems for one continue (5 each) and a challenge ticket.
                var account = NewAccountLoggedInAgain(server, a => { a.FreeMoney = 7; a.Items[9] = new Product.DM.Private.UserItem(9, 1, server.World.Now); });
                HomeToQuestSelect();
                StartFirstChallengeQuest();
                // A long tap on a card of the hand shows its details.
                Harness.Hold("cardParent/QuestEjectedCardParts(Clone)#5/buttonGroup/button", 45);
                Harness.WaitForObject("QuestCardStatusParts(Clone)");
                Assert.Matches("^\"Yokai [A-E]", Harness.Describe("cardName"));
                Assert.True(Harness.Shows("Skills"));
                Harness.Tap("PopupBaseParts(Clone)/closeButtonGroup/closeButton");
                Harness.RunUntil(() => !Harness.Exists("PopupBaseParts(Clone)"), 120);
                Harness.AttackTurn(crossing: true);
                Harness.WaitFor("Continue");
                Harness.Tap("PopupContentBaseParts(Clone)/buttonRootGroup/buttonRoot/buttonsGroup/buttons[1]");

                // The continue is saved and paid on the server; the battle goes on with the students revived.
                Assert.True(Harness.RunUntil(() => account.Battle != null && account.Battle.History.Length > 0, 300));
                Assert.Equal(2, account.Money);
                Assert.Contains("battle_quest/save", server.World.RequestLog);
                Assert.NotNull(account.Battle);
                // The crossing picks of the first turn (the HUD drew their crossings) counted three cross points.
                Assert.Equal(3, account.Battle.CrossPoint);
                Harness.RunUntil(() => !Harness.Shows("Continue"), 300);
                Harness.RunUntil(() => false, 300);
                Harness.AttackTurn();
                Harness.WaitFor("Give up");
                Assert.Equal(1, account.Battle.History.Sum(t => t.CommandSets.Count(c => c.Command.CommandType == BattleCommandType.Resurrection)));
            }
        }

        [Fact]
        public void TheItemCollectEventShowsItsTutorialRewardsAndSlayersAndCountsItsItemsAfterABattle()
        {
            using (var server = Harness.StartServer(newAccountsEndTutorial: true))
            {
                NewAccountToQuestSelect();
                var account = server.World.Accounts.Single();

                // The event tab: its tutorial on the first visit, sent as read when closed.
                Harness.Tap("categoryTab/buttonsGroup/buttons[2]");
                Harness.WaitFor("Collect Festival Lanterns in the event quests.");
                Harness.RunUntil(() => false, 60);
                Harness.Tap("EasyTutorialParts(Clone)/nextGroup/next");
                Harness.WaitFor("Slayer cards in your deck bring more lanterns.");
                Harness.Tap("EasyTutorialParts(Clone)/closeGroup/close");
                Assert.True(Harness.RunUntil(() => account.QuestEventTutorialInfos.Any(t => t.EventKind == EventKind.ItemCollect && t.EventId == 1), 300));
                Assert.Contains("quest/read_event_tutorial", server.World.RequestLog);
                Harness.RunUntil(() => false, 60);
                Assert.Equal("\"Festival Street 1\"", Harness.Describe("QuestSelectQuestParts(Clone)/nameTextGroup/nameText"));
                Assert.Equal("\"0\"", Harness.Describe("collectAmountText"));
                Assert.Equal("\"10\"", Harness.Describe("restAmountText"));

                // The reward table (10, 30, 60 lanterns); its button opens the loop table (every 20 past the last).
                Harness.Tap("rewardButton");
                Harness.WaitFor("x60");
                Assert.False(Harness.Shows("x40"));
                Harness.Tap("NonLoopTypeRoot");
                Harness.WaitFor("x40");
                Harness.Tap("QuestSelectEventRewardListParts(Clone)#2");
                Harness.Tap("QuestSelectEventRewardListParts(Clone)");
                Harness.RunUntil(() => !Harness.Exists("QuestSelectEventRewardListParts(Clone)"), 120);

                // The slayers and their rates.
                Harness.Tap("slayerButton");
                Harness.WaitFor("Lanterns 150%");
                Assert.True(Harness.Shows("Yokai A"));
                Harness.Tap("backButton");
                Harness.WaitForObject("rewardButton");

                // A won event quest: the starter deck's slayer (150%) makes the 10 lanterns dropped 15, which pass
                // the 10-lantern rewards (1000 coins, the second event story).
                WinFirstQuestToEventRewards();
                Assert.True(Harness.Shows("Coins x1000"));
                Assert.True(Harness.Shows("Story: Event Story 2 x1"));
                Assert.True(Harness.Shows("Slayer +5"));
                Harness.Tap("PopupBaseParts(Clone)/closeButtonGroup/closeButton");
                Harness.RunUntil(() => false, 60);
                Harness.Tap("QuestResultGainItemParts(Clone)/tapToNextButtonGroup/tapToNextButton");
                Harness.WaitForObject("QuestSelectQuestParts(Clone)");
                Harness.RunUntil(() => !Harness.Exists("SceneLoadingParts(Clone)"), 300);
                Harness.RunUntil(() => false, 30);

                Assert.Equal(110 + 1000, account.Coin);
                Assert.True(account.Items[14].Amount >= 15);
                Assert.Equal("\"" + account.Items[14].Amount + "\"", Harness.Describe("collectAmountText"));

                // The event's story button opens the story list on the event's episodes.
                Harness.Tap("goToStoryButton");
                Harness.WaitFor("Event Story 1");
                Assert.Equal("\"Lantern Festival\"", Harness.Describe("ChapterName"));
            }
        }

        [Fact]
        public void PastTheLastEventRewardEveryTwentyLanternsGiveTheNextLoopReward()
        {
            using (var server = Harness.StartServer(newAccountsEndTutorial: true))
            {
                // 76 lanterns (16 past the last reward at 60) and the event's tutorial read before.
                var account = NewAccountLoggedInAgain(server, a =>
                {
                    a.Items[14] = new Product.DM.Private.UserItem(14, 76, server.World.Now);
                    a.QuestEventTutorialInfos.Add(new Product.DM.Private.QuestEventTutorialInfo(EventKind.ItemCollect, 1));
                });
                HomeToQuestSelect();
                Harness.Tap("categoryTab/buttonsGroup/buttons[2]");
                Harness.WaitFor("Festival Street 1");
                Harness.RunUntil(() => false, 60);
                Assert.False(Harness.Exists("EasyTutorialParts(Clone)"));
                Assert.Equal("\"76\"", Harness.Describe("collectAmountText"));
                Assert.Equal("\"4\"", Harness.Describe("restAmountText"));

                // 15 more (the slayer's bonus included; 7 more for each additional drop won by luck) reach 91 or more: one loop
                // reward for each 20 past 60 (500 coins, then a scroll), nothing of the fixed table.
                WinFirstQuestToEventRewards();
                var lanterns = account.Items[14].Amount;
                Assert.InRange(lanterns, 91, 112);
                Assert.True(Harness.Shows("Coins x500"));
                Assert.Equal((lanterns - 60) / 20, System.Text.RegularExpressions.Regex.Matches(Harness.Tree(), @"ReceiveResultItemParts\(Clone\)").Count);
                Assert.Equal(110 + 500, account.Coin);
            }
        }

        /// <summary>Quest select: its help names the screen; a quest's drop list opens from its button and closes on a tap.</summary>
        [Fact]
        public void QuestSelectShowsItsHelpAndADropListThatCloses()
        {
            using (var server = Harness.StartServer(newAccountsEndTutorial: true))
            {
                NewAccountToQuestSelect();
                Harness.Tap("QuestSelectScreen(Clone)/infoButtonGroup/infoButton");
                Harness.WaitFor("Pick a stage and a quest.");
                Harness.Tap("PopupBaseParts(Clone)/closeButtonGroup/closeButton");
                Harness.RunUntil(() => !Harness.Exists("PopupBaseParts(Clone)"), 120);

                Harness.Tap("QuestSelectQuestParts(Clone)/dropItemButtonGroup/dropItemButton");
                Harness.WaitFor("Student Training Book");
                Harness.Tap("QuestSelectRewardListParts(Clone)");
                Assert.True(Harness.RunUntil(() => !Harness.Exists("QuestSelectRewardListParts(Clone)"), 120));
            }
        }

        /// <summary>Deck select: its help; Edit opens the deck edit list (its background under its own key) and back returns;
        /// back returns to quest select, which opens deck select again; the deck centred in the carousel is the one started.</summary>
        [Fact]
        public void DeckSelectShowsItsHelpEditsGoesBackAndStartsTheCentredDeck()
        {
            using (var server = Harness.StartServer(newAccountsEndTutorial: true))
            {
                // The second deck holds the main deck's members.
                var account = NewAccountLoggedInAgain(server, a =>
                {
                    var (main, d) = (a.Decks[0], a.Decks[1]);
                    (d.StudentCard1, d.StudentCard2, d.StudentCard3, d.YokaiCard1, d.YokaiCard2, d.YokaiCard3, d.YokaiCard4, d.YokaiCard5) =
                        (main.StudentCard1, main.StudentCard2, main.StudentCard3, main.YokaiCard1, main.YokaiCard2, main.YokaiCard3, main.YokaiCard4, main.YokaiCard5);
                });
                HomeToQuestSelect();
                Harness.Tap("QuestSelectQuestParts(Clone)");
                Harness.WaitForObject(StartButton);
                Harness.Frames(60);
                Harness.Tap("QuestSelectDeckScreen(Clone)/infoButtonGroup/infoButton");
                Harness.WaitFor("Choose the unit to take into the quest.");
                Harness.Tap("PopupBaseParts(Clone)/closeButtonGroup/closeButton");
                Harness.RunUntil(() => !Harness.Exists("PopupBaseParts(Clone)"), 120);

                Harness.Tap("QuestSelectDeckScreen(Clone)/editButtonGroup/editButton");
                Harness.WaitForLoaded("DeckEditListScreen(Clone)");
                Assert.Equal("texture=bg_blur", Harness.Describe("BackgroundParts(Clone)"));
                Assert.DoesNotContain(Harness.Log(), l => l.Contains("Bundle is not exist"));
                Harness.Tap("DeckEditListScreen(Clone)/backButtonGroup/backButton");
                Harness.WaitForLoaded(StartButton);
                Harness.Tap("QuestSelectDeckScreen(Clone)/backButtonGroup/backButton");
                Harness.WaitForLoaded("QuestSelectScreen(Clone)");
                Harness.Tap("QuestSelectQuestParts(Clone)");
                Harness.WaitForLoaded(StartButton);

                Harness.Tap("deckCell/nextButtonGroup/nextButton");
                Harness.WaitFor("Unit 2");
                Assert.Equal("\"Unit 2\"", Harness.Describe("deckName"));
                Harness.Frames(30);
                Harness.Tap(StartButton);
                Harness.WaitForObject("QuestHudParts(Clone)");
                Assert.Equal(1, account.Battle.DeckIndex);
            }
        }

        /// <summary>The attack button taken after a won battle's last attack (its hand gone) does nothing: the result
        /// is shown and tapped through to quest select.</summary>
        [Fact]
        public void TheAttackButtonDoesNothingAfterTheLastAttackAndTheResultGoesOn()
        {
            using (var server = Harness.StartServer(newAccountsEndTutorial: true))
            {
                NewAccountToQuestSelect();
                StartFirstQuest();
                Harness.WaitForBattle();
                for (var turn = 0; turn < 10 && !Harness.Log().Any(l => l.Contains("jingle_quest_001")); turn++)
                {
                    Harness.AttackTurn();
                    Harness.RunUntil(() => Harness.Log().Any(l => l.Contains("jingle_quest_001")), 450);
                }
                for (var i = 0; i < 9; i++) { Harness.Tap("attackButtonComponent"); Harness.Frames(10); }
                TapResultToQuestSelect();

                Assert.True(Harness.Exists("QuestSelectScreen(Clone)"));
                Assert.DoesNotContain(Harness.Log(), l => l.Contains("NullReferenceException"));
            }
        }

        /// <summary>The battle: its menu's settings (BGM, cut-ins, skill confirmation) are kept on the device when it closes,
        /// its help names the battle; the students' HP shown follows their bars down to 0 when the enemy annihilates them.</summary>
        [Fact]
        public void TheBattleMenuKeepsItsSettingsAndTheHpShownFollowsTheBars()
        {
            using (var server = Harness.StartServer(newAccountsEndTutorial: true))
            {
                var data = Harness.StartToHome();
                var account = server.World.Accounts.Single();
                server.World.Edit(account.UserId, a => a.Items[9] = new Product.DM.Private.UserItem(9, 1, server.World.Now));
                HomeToQuestSelect();
                StartFirstChallengeQuest();
                Harness.Tap("menuButton");
                Harness.WaitForObject("QuestMenuOptionParts(Clone)");
                Harness.Frames(30);
                Harness.Drag("bgmSlider", -2000, 0);
                foreach (var toggle in new[] { "cutinToggle", "skillToggle" }) { Harness.Tap(toggle); Harness.Frames(10); } // (a tap locks the others a moment)
                Assert.Equal("\"0%\"", Harness.Describe("bgmSliderValue"));
                Harness.Tap("QuestMenuOptionParts(Clone)/infoButtonGroup/infoButton");
                Harness.WaitFor("Three of one kind give a bonus.");
                Harness.Tap("PopupBaseParts(Clone)#2/closeButtonGroup/closeButton");
                Harness.Frames(30);
                Harness.Tap("PopupBaseParts(Clone)/closeButtonGroup/closeButton");
                Assert.True(Harness.RunUntil(() => !Harness.Exists("QuestMenuOptionParts(Clone)"), 300));
                var prefs = System.Text.Json.JsonSerializer.Deserialize<System.Collections.Generic.Dictionary<string, string>>(System.IO.File.ReadAllText(System.IO.Path.Combine(data, "playerprefs.json")));
                Assert.Equal(new[] { "0", "0", "0" }, new[] { PlayerPrefsKeys.SoundVolumeBgm, PlayerPrefsKeys.CutinEnable, PlayerPrefsKeys.SkillConfirmEnable }.Select(k => prefs[((int)k).ToString()]));

                Harness.AttackTurn();
                Harness.WaitFor("Give up");
                Assert.Equal(new[] { "\"0\"", "\"0\"", "\"0\"" }, new[] { "", "#2", "#3" }.Select(n => Harness.Describe("QuestStudentParts(Clone)" + n + "/hpBarObjGroup/textGroup/text")));
            }
        }
    }
}
