using System.Linq;
using GameServer;
using Xunit;

namespace Product.Tests
{
    /// <summary>Unit: card lists, sell, strengthen, limit break, evolution, decks, album.</summary>
    public class UnitTests
    {
        /// <summary>From a first start to Home, then <paramref name="edit"/> on the server and a new login, so the client holds the edited state.</summary>
        static Account HomeWith(Server server, System.Action<Account> edit)
        {
            var data = Harness.Start();
            Harness.FirstRunToHome();
            var account = server.World.Accounts.Single();
            server.World.Edit(account.UserId, edit);
            Harness.Quit();
            Harness.Start(data);
            Harness.TapTitle();
            Harness.WaitForObject("HeaderParts(Clone)");
            Harness.WaitForObject("HomeScreen(Clone)");
            Harness.Frames(60);
            return account;
        }

        static void OpenUnit()
        {
            Harness.Tap("unitObjGroup/buttonGroup/button");
            Harness.WaitForObject("UnitTopScreen(Clone)");
            Harness.Frames(60);
        }

        /// <summary>Sell: a student out of every deck is chosen, the dry run shows its price, the sale is confirmed;
        /// the card is gone on the server and its price added to the coins.</summary>
        [Fact]
        public void SellingAStudentRemovesItAndPaysItsPrice()
        {
            GameServerHost.Log = null;
            using (var server = GameServerHost.Start())
            {
                server.World.NewAccountsEndTutorial = true;
                var account = HomeWith(server, a => a.Decks[0].StudentCard3 = null);
                var sold = account.Students.Single(c => c.StudentCardMId == 10003).Id;
                OpenUnit();
                Harness.Tap("studentSellButton");
                Harness.WaitForObject("UnitListCellParts(Clone)");
                Harness.Frames(30);
                Harness.Tap("thumbnailButton");
                // rare 3, cost 10, level 1: (300 + 10 * 10) * (10 + 1) * 10 / 100 = 440
                Harness.WaitFor("Sale price 440 coins");
                Assert.Equal("\"Selected 1/20\"", Harness.Describe("infoText1"));
                Harness.Frames(10);
                Harness.Tap("decideButton");
                Harness.WaitFor("Sell the chosen units?");
                Harness.Frames(30);
                Harness.Tap("PopupBaseParts(Clone)/rootGroup/root/PopupContentBaseParts(Clone)/buttonsGroup/buttons[1]");
                Harness.WaitFor("The units were sold.");

                Assert.DoesNotContain(account.Students, c => c.Id == sold);
                Assert.Equal(2, account.Students.Count);
                Assert.Equal(440, account.Coin);
                Assert.Equal("\"440\"", Harness.Describe("coinText"));
            }
        }

        const string PopupButton = "PopupBaseParts(Clone)/rootGroup/root/PopupContentBaseParts(Clone)/buttonsGroup/buttons[";

        /// <summary>Decks: the second deck gets a copy of the main one and becomes the main deck; both hold on the server.</summary>
        [Fact]
        public void CopyingTheMainDeckAndChoosingItAsMainHoldOnTheServer()
        {
            GameServerHost.Log = null;
            using (var server = GameServerHost.Start())
            {
                server.World.NewAccountsEndTutorial = true;
                var account = HomeWith(server, a => { });
                OpenUnit();
                Harness.Tap("questDeckEditButton");
                Harness.WaitForObject("DeckEditTopScreen(Clone)");
                Harness.Frames(60);
                Harness.Tap("nextButton");
                Harness.WaitFor("Unit 2");
                Harness.Frames(30);
                Harness.Tap("copyDeckButton");
                Harness.WaitForObject("SimplePopupParts(Clone)");
                Harness.Frames(30);
                Harness.Tap(PopupButton + "1]");
                Harness.RunUntil(() => server.World.RequestLog.Contains("deck/copy"), 300);
                Harness.Frames(60);
                Harness.Tap("selectMainButton");
                Harness.RunUntil(() => server.World.RequestLog.Contains("deck/update_main_deck"), 300);
                Harness.Frames(30);

                var main = account.Decks[0];
                var second = account.Decks[1];
                Assert.True(second.IsMainDeck);
                Assert.False(main.IsMainDeck);
                Assert.Equal(new[] { main.StudentCard1, main.StudentCard2, main.StudentCard3, main.YokaiCard1, main.YokaiCard5 },
                    new[] { second.StudentCard1, second.StudentCard2, second.StudentCard3, second.YokaiCard1, second.YokaiCard5 });
                Assert.NotNull(second.StudentCard1);
                // the copy shows its members: three students of offence 100, three yokai of 100 and two of 50
                Assert.Equal("\"700\"", Harness.Describe("offenceText"));
            }
        }

        /// <summary>Deck name: one with an NG word is refused before it is sent; a clean one is stored on the server and shown.</summary>
        [Fact]
        public void RenamingADeckRefusesNgWordsAndStoresACleanName()
        {
            GameServerHost.Log = null;
            using (var server = GameServerHost.Start())
            {
                server.World.NewAccountsEndTutorial = true;
                var account = HomeWith(server, a => { });
                OpenUnit();
                Harness.Tap("questDeckEditButton");
                Harness.WaitForObject("DeckEditTopScreen(Clone)");
                Harness.Frames(60);
                Harness.Tap("changeNameButton");
                Harness.WaitForObject("DeckEditNameParts(Clone)");
                Harness.Frames(30);
                Harness.Type("inputField", "my badword team");
                Harness.Tap(PopupButton + "1]");
                Harness.WaitForObject("SimplePopupParts(Clone)");
                Assert.DoesNotContain("deck/update_name", server.World.RequestLog);
                // (the NG notice stands over the name popup, which stays open for another try)
                Harness.Frames(30);
                Harness.Type("inputField", "Team A");
                Harness.Tap(PopupButton + "1]");
                Harness.WaitFor("Team A");
                Harness.RunUntil(() => !Harness.Exists("DeckEditNameParts(Clone)"), 300);

                Assert.Contains("deck/update_name", server.World.RequestLog);
                Assert.Equal("Team A", account.Decks[0].Name);
                Assert.Equal("\"Team A\"", Harness.Describe("nameText"));
            }
        }

        /// <summary>Card list: the yokai list counts the player's yokai, and a tapped card's details show in the status panel.</summary>
        [Fact]
        public void YokaiListShowsTheCountAndATappedCardsDetails()
        {
            GameServerHost.Log = null;
            using (var server = GameServerHost.Start())
            {
                server.World.NewAccountsEndTutorial = true;
                var account = HomeWith(server, a => { });
                OpenUnit();
                Harness.Tap("yokaiListButton");
                Harness.WaitForObject("UnitListCellParts(Clone)");
                Harness.Frames(30);
                Assert.Equal("\"Units " + account.Yokais.Count + "\"", Harness.Describe("unitCountText"));
                Harness.Tap("thumbnailButton");
                // the first card: yokai 20003 (Yokai C), level 1, cost 6, offence 100, defence 80
                Harness.WaitFor("Yokai C");
                Assert.Equal("\"1\"", Harness.Describe("unitStatusRoot/UnitStatusParts(Clone)/lvGroup/lv"));
                Assert.Equal(new[] { "\"6\"", "\"100\"", "\"80\"" }, new[] { 0, 1, 2 }.Select(i =>
                    Harness.Describe("UnitStatusParts(Clone)/paramComponentsGroup/paramComponents[" + i + "]/ValueGroup/Value")));
            }
        }

        /// <summary>Sell rule: a card in a deck can't be chosen for sale; no price is shown and the sell button stays off.</summary>
        [Fact]
        public void ACardInADeckCantBeChosenForSale()
        {
            GameServerHost.Log = null;
            using (var server = GameServerHost.Start())
            {
                server.World.NewAccountsEndTutorial = true;
                var account = HomeWith(server, a => { });
                OpenUnit();
                Harness.Tap("studentSellButton");
                Harness.WaitForObject("UnitListCellParts(Clone)");
                Harness.Frames(30);
                Assert.True(Harness.Exists("isDeckIcon"));
                Harness.Tap("thumbnailButton");
                Harness.Frames(10);
                Harness.Tap("decideButton");
                Harness.Frames(30);

                Assert.Equal("\"Sale price 0 coins\"", Harness.Describe("infoText2"));
                Assert.Equal("\"Selected 0/20\"", Harness.Describe("infoText1"));
                Assert.False(Harness.Exists("SellConfirmParts(Clone)"));
                Assert.Equal(3, account.Students.Count);
            }
        }
    }
}
