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

        /// <summary>One turn: attack mode, then the hand's first three cards (left to right: no cross points).</summary>
        static void AttackTurn()
        {
            Harness.Tap("attackButtonComponent");
            Harness.RunUntil(() => false, 60);
            foreach (var card in new[] { 5, 4, 3 })
            {
                Harness.Tap("cardParent/QuestEjectedCardParts(Clone)#" + card + "/buttonGroup/button");
                Harness.RunUntil(() => false, 30);
            }
        }

        [Fact]
        public void QuestSelectShowsStagesQuestsAndReadsTheNewOnes()
        {
            GameServerHost.Log = null;
            using (var server = GameServerHost.Start())
            {
                server.World.NewAccountsEndTutorial = true;
                Harness.Start();
                Harness.FirstRunToHome();
                HomeToQuestSelect();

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
        public void StartingAQuestTakesItsStaminaOnTheServer()
        {
            GameServerHost.Log = null;
            using (var server = GameServerHost.Start())
            {
                server.World.NewAccountsEndTutorial = true;
                Harness.Start();
                Harness.FirstRunToHome();
                HomeToQuestSelect();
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
            GameServerHost.Log = null;
            using (var server = GameServerHost.Start())
            {
                server.World.NewAccountsEndTutorial = true;
                Harness.Start();
                Harness.FirstRunToHome();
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
            GameServerHost.Log = null;
            using (var server = GameServerHost.Start())
            {
                server.World.NewAccountsEndTutorial = true;
                Harness.Start();
                Harness.FirstRunToHome();
                HomeToQuestSelect();
                StartFirstQuest();
                Harness.WaitForObject("QuestHudParts(Clone)");
                Harness.RunUntil(() => false, 300);
                for (var turn = 0; turn < 10 && !Harness.Exists("QuestResultExpParts(Clone)"); turn++)
                {
                    AttackTurn();
                    Harness.RunUntil(() => Harness.Exists("QuestResultExpParts(Clone)"), 600);
                }
                Harness.WaitForObject("QuestResultExpParts(Clone)");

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

        [Fact]
        public void ALostBattleIsGivenUpAndGoesBackToQuestSelect()
        {
            GameServerHost.Log = null;
            using (var server = GameServerHost.Start())
            {
                server.World.NewAccountsEndTutorial = true;
                Harness.Start();
                Harness.FirstRunToHome();
                var account = server.World.Accounts.Single();
                server.World.Edit(account.UserId, a => a.Items[9] = new Product.DM.Private.UserItem(9, 2, server.World.Now));
                HomeToQuestSelect();
                // The challenge tab: its first quest (a ticket each) against an enemy the starter deck cannot beat.
                Harness.Tap("categoryTab/buttonsGroup/buttons[1]");
                Harness.WaitFor("Trial Gate 1");
                StartFirstQuest();
                Harness.WaitForObject("QuestHudParts(Clone)");
                Harness.RunUntil(() => false, 300);
                AttackTurn();
                Harness.WaitFor("Give up");
                Harness.Tap("buttons[0]");
                // The game over banner waits for a tap.
                Harness.RunUntil(() => false, 120);
                for (var i = 1; Harness.Exists("QuestSectionStartEffectParts(Clone)#" + i); i++) { Harness.Tap("QuestSectionStartEffectParts(Clone)#" + i); }
                Harness.WaitForObject("QuestSelectScreen(Clone)");

                Assert.Contains("battle_quest/give_up", server.World.RequestLog);
                Assert.Null(account.Battle);
                Assert.Equal(1, account.Items[9].Amount);
                Assert.False(account.Quests.TryGetValue(201, out var q) && q.Progress == QuestProgress.Clear);
            }
        }
    }
}
