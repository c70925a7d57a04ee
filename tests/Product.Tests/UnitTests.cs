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
            using (var server = Harness.StartServer(true))
            {
                var account = HomeWith(server, a => a.Decks[0].StudentCard3 = null);
                var sold = account.Students.Single(c => c.StudentCardMId == 10003).Id;
                OpenUnit();
                OpenList("studentSellButton");
                Harness.Tap("thumbnailButton");
                // rare 3, cost 10, level 1: (300 + 10 * 10) * (10 + 1) * 10 / 100 = 440
                Harness.WaitFor("Sale price 440 coins");
                Assert.Equal("\"Selected 1/20\"", Harness.Describe("infoText1"));
                Harness.Frames(10);
                Harness.Tap("decideButton");
                Harness.WaitFor("Sell the chosen units?");
                Harness.Frames(30);
                Harness.Tap("PopupBaseParts(Clone)/rootGroup/root/PopupContentBaseParts(Clone)/buttonRootGroup/buttonRoot/buttonsGroup/buttons[1]");
                Harness.WaitFor("The units were sold.");

                Assert.DoesNotContain(account.Students, c => c.Id == sold);
                Assert.Equal(2, account.Students.Count);
                Assert.Equal(440, account.Coin);
                Assert.Equal("\"440\"", Harness.Describe("coinText"));
            }
        }

        const string PopupButton = "PopupBaseParts(Clone)/rootGroup/root/PopupContentBaseParts(Clone)/buttonRootGroup/buttonRoot/buttonsGroup/buttons[";

        /// <summary>Opens the deck edit screen from the unit screen.</summary>
        static void OpenDeckEdit()
        {
            OpenUnit();
            Harness.Tap("questDeckEditButton");
            Harness.WaitForObject("DeckEditTopScreen(Clone)");
            Harness.Frames(60);
        }

        /// <summary>Opens the deck edit screen and goes on to the second deck.</summary>
        static void OpenSecondDeck()
        {
            OpenDeckEdit();
            Harness.Tap("nextButton");
            Harness.WaitFor("Unit 2");
            Harness.Frames(30);
        }

        /// <summary>Opens the second deck and confirms its recommend.</summary>
        static void RecommendSecondDeck()
        {
            OpenSecondDeck();
            Harness.Tap("recommendButton");
            Harness.WaitFor("Fill Unit 2 with the strongest members?");
            Harness.Frames(30);
            Harness.Tap(PopupButton + "1]");
        }

        /// <summary>Decks: the second deck gets a copy of the main one and becomes the main deck; both hold on the server.</summary>
        [Fact]
        public void CopyingTheMainDeckAndChoosingItAsMainHoldOnTheServer()
        {
            using (var server = Harness.StartServer(true))
            {
                var account = HomeWith(server, a => { });
                OpenSecondDeck();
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
            using (var server = Harness.StartServer(true))
            {
                var account = HomeWith(server, a => { });
                OpenDeckEdit();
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
            using (var server = Harness.StartServer(true))
            {
                var account = HomeWith(server, a => { });
                OpenYokaiList();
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
            using (var server = Harness.StartServer(true))
            {
                var account = HomeWith(server, a => { });
                OpenUnit();
                OpenList("studentSellButton");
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
    

        /// <summary>The path of the first card cell of the open list showing card <paramref name="cardMId"/>,
        /// in a deck or out of every deck when <paramref name="inDeck"/> says so.</summary>
        static string Cell(int cardMId, bool? inDeck = null)
        {
            // the cells as the tree shows them (in the order paths count them): a cell's lines run to the next cell
            var cells = Harness.Tree().Split("UnitListCellParts(Clone) [").Skip(1).ToList();
            for (int n = 1; n <= cells.Count; n++)
            {
                var cell = cells[n - 1];
                if (cell.Contains("_" + cardMId + "\n") && (inDeck == null || inDeck == cell.Contains(" isDeckIcon\n")))
                {
                    return "UnitListCellParts(Clone)#" + n + "/thumbnailButtonGroup/thumbnailButton";
                }
            }
            throw new System.Exception("no cell of card " + cardMId + ":\n" + Harness.Tree());
        }

        /// <summary>Taps <paramref name="button"/> and waits for the card list it opens to show its cells.</summary>
        static void OpenList(string button)
        {
            Harness.Tap(button);
            Harness.WaitForObject("UnitListCellParts(Clone)");
            Harness.Frames(30);
        }

        /// <summary>Taps <paramref name="button"/> and, in the card list it opens, taps the first cell of card
        /// <paramref name="cardMId"/> (in a deck or out of every deck when <paramref name="inDeck"/> says so).</summary>
        static void ChooseInList(string button, int cardMId, bool? inDeck = null)
        {
            OpenList(button);
            Harness.Tap(Cell(cardMId, inDeck));
            Harness.Frames(10);
        }

        /// <summary>Confirms the open card list's choice and waits for the list to close.</summary>
        static void DecideAndCloseList()
        {
            Harness.Tap("decideButton");
            Harness.RunUntil(() => !Harness.Exists("UnitListParts(Clone)"), 300);
            Harness.Frames(30);
        }

        /// <summary>Closes the open popup with its close button and waits until it is gone.</summary>
        static void ClosePopup()
        {
            Harness.Frames(30);
            Harness.Tap("PopupBaseParts(Clone)/closeButtonGroup/closeButton");
            Harness.RunUntil(() => !Harness.Exists("PopupBaseParts(Clone)"), 300);
            Harness.Frames(30);
        }

        /// <summary>Opens the strengthen screen of students (or yokai) and chooses the base card in the list that opens.</summary>
        static void OpenStrengthenWithBase(bool yokai, int baseCardMId, bool? inDeck = null)
        {
            OpenUnit();
            ChooseInList(yokai ? "yokaiStrengthenButton" : "studentStrengthenButton", baseCardMId, inDeck);
            DecideAndCloseList();
        }

        /// <summary>Strengthen with feeds: a base and one feed out of every deck, the dry run's coins, the confirmation;
        /// the result shows the new level, the base has the feed's experience on the server and the feed is gone.</summary>
        [Fact]
        public void StrengtheningWithAFeedCardRaisesTheBaseAndTakesTheFeed()
        {
            using (var server = Harness.StartServer(true))
            {
                long feed = 0;
                var account = HomeWith(server, a => { a.Coin = 5000; feed = Inventory.AddStudent(server.World, a, 10002, null).Id; });
                var baseCard = account.Students.Single(c => c.StudentCardMId == 10001);
                OpenStrengthenWithBase(false, 10001);
                ChooseInList("feedCards[0]/buttonGroup/button", 10002, inDeck: false);
                // base rare 3, cost 10, level 1: 300 + 10 * 10 + 1 * 10 = 410 coins a feed
                Assert.Equal("\"Cost 410 coins\"", Harness.Describe("infoText1"));
                DecideAndCloseList();
                Harness.Tap("executeButton");
                Harness.WaitForObject("UnitStrengthenConfirmParts(Clone)");
                Harness.Frames(30);
                Harness.Tap(PopupButton + "1]");
                Harness.WaitForObject("UnitStrengthenResultParts(Clone)");

                // the feed (rare 3, cost 10, level 1) gives 400 * (100 + 10 + 1) / 100 = 444: level 5 (400)
                Assert.Equal(444, baseCard.Exp);
                Assert.DoesNotContain(account.Students, c => c.Id == feed);
                Assert.Equal(5000 - 410, account.Coin);
                Assert.Equal(new[] { "\"5\"", "\"(+4)\"" }, new[] { "Value", "Diff" }.Select(t =>
                    Harness.Describe("UnitStrengthenResultParts(Clone)/statusParamsGroup/statusParams[0]/" + t + "Group/" + t)));
            }
        }

        /// <summary>Strengthen rule: with fewer coins than the dry run's cost, executing shows the shortage and sends nothing;
        /// the feed stays.</summary>
        [Fact]
        public void StrengtheningWithTooFewCoinsIsRefusedBeforeItIsSent()
        {
            using (var server = Harness.StartServer(true))
            {
                long feed = 0;
                var account = HomeWith(server, a => { a.Coin = 409; feed = Inventory.AddStudent(server.World, a, 10002, null).Id; });
                OpenStrengthenWithBase(false, 10001);
                ChooseInList("feedCards[0]/buttonGroup/button", 10002, inDeck: false);
                DecideAndCloseList();
                Harness.Tap("executeButton");
                Harness.WaitFor("Not enough coins to strengthen.");
                Harness.Frames(30);

                Assert.False(Harness.Exists("UnitStrengthenConfirmParts(Clone)"));
                Assert.DoesNotContain("unit/strengthen_student", server.World.RequestLog);
                Assert.Contains(account.Students, c => c.Id == feed);
                Assert.Equal(409, account.Coin);
            }
        }

        /// <summary>Strengthen with items: two experience books, then two skill books on the base's skill, each count from
        /// the count chooser; the levels show in the results and hold on the server, the books and coins are spent.</summary>
        [Fact]
        public void StrengtheningWithExperienceAndSkillBooksSpendsTheChosenCount()
        {
            using (var server = Harness.StartServer(true))
            {
                var account = HomeWith(server, a => { a.Coin = 5000; Inventory.Give(server.World, a, 5, 3, null); Inventory.Give(server.World, a, 41, 2, null); });
                var baseCard = account.Students.Single(c => c.StudentCardMId == 10001);
                OpenStrengthenWithBase(false, 10001);
                Harness.Tap("contentTab/buttonsGroup/buttons[1]");
                Harness.Frames(30);
                Harness.Tap("UnitStrengthenItemCellParts(Clone)/useButtonGroup/useButton");
                Harness.WaitForObject("UnitStrengthenItemCountSelectParts(Clone)");
                Harness.Frames(30);
                Harness.Tap("CountSelectCellParts(Clone)#2");
                Harness.Frames(5);
                Assert.Equal("\"820\"", Harness.Describe("consumeCoinText"));
                Harness.Tap("UnitStrengthenItemCountSelectParts(Clone)/decideButtonGroup/decideButton");
                Harness.WaitForObject("UnitStrengthenResultParts(Clone)");
                // 2 books of 500: experience 1000, level 7 (840)
                Assert.Equal("\"7\"", Harness.Describe("statusParams[0]/ValueGroup/Value"));
                Assert.Equal(1000, baseCard.Exp);
                Assert.Equal(1, account.Items[5].Amount);
                ClosePopup();

                Harness.Tap("UnitStrengthenItemCellParts(Clone)#2/useButtonGroup/useButton");
                Harness.WaitForObject("UnitStrengthenSkillItemCountSelectParts(Clone)");
                Harness.Frames(30);
                Harness.Tap("skillComponents[0]/toggleGroup/toggle");
                Harness.Tap("CountSelectCellParts(Clone)#2");
                Harness.Frames(5);
                // rare 3, cost 10: (1500 + 10 * 10) * 2
                Assert.Equal("\"3200\"", Harness.Describe("consumeCoinText"));
                Harness.Tap("UnitStrengthenSkillItemCountSelectParts(Clone)/decideButtonGroup/decideButton");
                Harness.WaitForObject("UnitStrengthenSkillResultParts(Clone)");

                Assert.Equal(new[] { "\"Strike\"", "\"3\"" }, new[] { "Label", "Value" }.Select(t =>
                    Harness.Describe("UnitStrengthenSkillResultParts(Clone)/statusParamsGroup/statusParams[0]/" + t + "Group/" + t)));
                Assert.Equal(3, baseCard.QuestSkill1Lv);
                Assert.False(account.Items.ContainsKey(41));
                Assert.Equal(5000 - 820 - 3200, account.Coin);
            }
        }

        /// <summary>Limit break and evolution: a copy of the base breaks its limit (max level 40 -> 45); then a card at its
        /// rarity's max level evolves into its next card with its required items, its effect tapped through to the result;
        /// both hold on the server.</summary>
        [Fact]
        public void BreakingALimitAndEvolvingHoldOnTheServer()
        {
            using (var server = Harness.StartServer(true))
            {
                long copy = 0, evolving = 0;
                var account = HomeWith(server, a =>
                {
                    a.Coin = 10000;
                    copy = Inventory.AddStudent(server.World, a, 10001, null).Id;
                    var card = Inventory.AddStudent(server.World, a, 10002, null);
                    card.Exp = 31500; // level 40 (31200), rarity 3's max
                    evolving = card.Id;
                    Inventory.Give(server.World, a, 7, 5, null);
                });
                var baseCard = account.Students.Single(c => c.StudentCardMId == 10001 && c.Id != copy);
                OpenStrengthenWithBase(false, 10001, inDeck: true);
                Harness.Tap("contentTab/buttonsGroup/buttons[2]");
                Harness.Frames(30);
                ChooseInList("UnitStrengthenLimitBreakContentParts(Clone)/feedCardsGroup/feedCards[0]/buttonGroup/button", 10001, inDeck: false);
                DecideAndCloseList();
                Harness.Tap("UnitStrengthenLimitBreakContentParts(Clone)/executeButtonGroup/executeButton");
                Harness.WaitFor("Break the unit's limit?");
                Harness.Frames(30);
                Harness.Tap(PopupButton + "1]");
                Harness.WaitFor("Limit broken");
                Assert.Equal(new[] { "\"Max level\"", "\"45\"" }, new[] { "Label", "Value" }.Select(t =>
                    Harness.Describe("UnitStrengthenResultParts(Clone)/statusParamsGroup/statusParams[0]/" + t + "Group/" + t)));
                Assert.Equal(1, baseCard.LimitBreakCount);
                Assert.DoesNotContain(account.Students, c => c.Id == copy);
                Assert.Equal(10000 - 3000, account.Coin);
                ClosePopup();

                ChooseInList("menuTab/buttonsGroup/buttons[1]", 10002, inDeck: false);
                Harness.Tap("decideButton");
                Harness.WaitForObject("UnitEvolutionConfirmParts(Clone)");
                // level 40 -> 4 (300 experience past level 40 stay), max level 40 -> 50 (rarity 4)
                Assert.Equal(new[] { "\"Max level\"", "\"40\"", "\"50\"" }, new[] { "Label", "BeforeValue", "AfterValue" }.Select(t =>
                    Harness.Describe("UnitEvolutionConfirmParts(Clone)/statusParamsGroup/statusParams[1]/" + t + "Group/" + t)));
                Harness.Frames(30);
                Harness.Tap(PopupButton + "1]");
                Harness.WaitFor("Evolve anyway?");
                Harness.Frames(30);
                Harness.Tap("PopupBaseParts(Clone)#2/rootGroup/root/PopupContentBaseParts(Clone)/buttonRootGroup/buttonRoot/buttonsGroup/buttons[1]");
                Assert.True(Harness.RunUntil(() => server.World.RequestLog.Contains("unit/evolve_student"), 300));
                // the effect: a tap skips it, the next closes it, and the result popup opens
                Harness.WaitForObject("UnitEvolutionEffectParts(Clone)");
                Harness.Frames(10);
                Harness.Tap("UnitEvolutionEffectParts(Clone)");
                Harness.Frames(10);
                Harness.Tap("UnitEvolutionEffectParts(Clone)");
                Harness.WaitFor("Evolved");
                Assert.Equal(new[] { "\"Max level\"", "\"50\"", "\"(+10)\"" }, new[] { "Label", "Value", "Diff" }.Select(t =>
                    Harness.Describe("UnitEvolutionResultParts(Clone)/statusParamsGroup/statusParams[1]/" + t + "Group/" + t)));
                ClosePopup();
                // the list is refreshed: the evolved card, which can't evolve again, has left it (one 10002 of two stays)
                Assert.False(Harness.Exists("UnitEvolutionEffectParts(Clone)"));
                Assert.Single(Harness.Tree().Split("UnitListCellParts(Clone) ["), c => c.Contains("_10002\n"));

                var evolved = account.Students.Single(c => c.Id == evolving);
                Assert.Equal(10012, evolved.StudentCardMId);
                Assert.Equal(300, evolved.Exp);
                Assert.False(account.Items.ContainsKey(7));
                Assert.Equal(10000 - 3000 - 5000, account.Coin);
                Assert.True(account.StudentAlbums.ContainsKey(10012));
            }
        }

        /// <summary>Evolution rule: a card below its rarity's max level and without the required items can't evolve: the
        /// required items show what is missing, the confirmation says so and offers no evolve button, nothing is sent.</summary>
        [Fact]
        public void ACardBelowItsMaxLevelCantEvolve()
        {
            using (var server = Harness.StartServer(true))
            {
                var account = HomeWith(server, a => { a.Coin = 10000; Inventory.AddStudent(server.World, a, 10002, null); });
                OpenUnit();
                OpenList("studentStrengthenButton");
                ChooseInList("menuTab/buttonsGroup/buttons[1]", 10002, inDeck: false);
                // rarity 3 students need 5 evolution badges; none held
                Assert.Equal("\"Student Evolution Badge\"", Harness.Describe("itemComponents[0]/NameTextGroup/NameText"));
                Harness.Tap("decideButton");
                Harness.WaitFor("The unit can't evolve yet.");
                Harness.Frames(30);

                Assert.False(Harness.Shows("To evolution"));
                Assert.DoesNotContain("unit/evolve_student", server.World.RequestLog);
                Assert.All(account.Students, c => Assert.True(c.StudentCardMId < 10011));
            }
        }

        /// <summary>Card list: a long tap on a card opens its details, its status and its skills.</summary>
        [Fact]
        public void ALongTapOnACardShowsItsStatusAndSkills()
        {
            using (var server = Harness.StartServer(true))
            {
                HomeWith(server, a => { });
                OpenYokaiList();
                Harness.Hold("thumbnailButton", 60);
                Harness.WaitForObject("CardStatusParts(Clone)");

                // the first card: yokai 20003 (Yokai C), cost 6, its skill Yokai Claw at level 1
                Assert.Equal("\"Yokai C\"", Harness.Describe("CardStatusParts(Clone)/cardNameGroup/cardName"));
                Assert.Equal("\"6\"", Harness.Describe("CardStatusParts(Clone)/paramComponentsGroup/paramComponents[0]/ValueGroup/Value"));
                Assert.Equal(new[] { "\"Yokai Claw\"", "\"1\"" }, new[] { "skillNameGroup/skillName", "lvRootGroup/lvRoot/lvGroup/lv" }.Select(t =>
                    Harness.Describe("CardSkillListParts(Clone)/skillComponentsGroup/skillComponents[0]/" + t)));
            }
        }

        /// <summary>Decks: clearing the second deck (the main one can't be), after its confirmation, takes every member out
        /// on the server and on screen.</summary>
        [Fact]
        public void ClearingADeckTakesEveryMemberOut()
        {
            using (var server = Harness.StartServer(true))
            {
                var account = HomeWith(server, a =>
                {
                    var (main, d) = (a.Decks[0], a.Decks[1]);
                    (d.StudentCard1, d.StudentCard2, d.StudentCard3, d.YokaiCard1, d.YokaiCard2, d.YokaiCard3, d.YokaiCard4, d.YokaiCard5) =
                        (main.StudentCard1, main.StudentCard2, main.StudentCard3, main.YokaiCard1, main.YokaiCard2, main.YokaiCard3, main.YokaiCard4, main.YokaiCard5);
                });
                OpenSecondDeck();
                Assert.Equal("\"700\"", Harness.Describe("offenceText"));
                Harness.Tap("clearDeckButton");
                Harness.WaitFor("Take every member out of");
                Harness.Frames(30);
                Harness.Tap(PopupButton + "1]");
                Assert.True(Harness.RunUntil(() => server.World.RequestLog.Contains("deck/delete"), 300));
                Harness.Frames(60);

                var deck = account.Decks[1];
                Assert.Equal(new long?[10], new[] { deck.StudentCard1, deck.StudentCard2, deck.StudentCard3, deck.SubStudentCard1, deck.SubStudentCard2,
                    deck.YokaiCard1, deck.YokaiCard2, deck.YokaiCard3, deck.YokaiCard4, deck.YokaiCard5 });
                Assert.Equal("\"0\"", Harness.Describe("offenceText"));
            }
        }

        /// <summary>Album: a student's album (from the dormitory room) shows the cards of that student the player got, the
        /// icon card marked; choosing another as the icon is sent on leaving and holds on the server.</summary>
        [Fact]
        public void TheAlbumShowsOwnedCardsAndSetsTheProfileIcon()
        {
            using (var server = Harness.StartServer(true))
            {
                var account = HomeWith(server, a => { a.MainStories.Add(new Product.DM.Private.UserMainStory(1, 1)); Inventory.AddStudent(server.World, a, 10011, null); });
                OpenRoomInfoMenu();
                Harness.Tap("DormitoryMenuParts(Clone)#2/buttonGroup/button");
                Harness.WaitForObject("AlbumScreen(Clone)/cardListGroup/cardList/AlbumGridParts(Clone)");
                Harness.Frames(60);
                // student A's cards: the evolved 10011 (its badge) and 10001, the icon
                const string Grid = "AlbumGridParts(Clone)/cardPartsGroup/";
                Assert.Contains("10011", Harness.Describe(Grid + "cardParts[0]/cardPartsGroup/cardParts/thumbnailGroup/thumbnail"));
                Assert.True(Harness.Exists(Grid + "cardParts[0]/cardPartsGroup/cardParts/evolutionIconGroup/evolutionIcon"));
                Assert.Contains("10001", Harness.Describe(Grid + "cardParts[1]/cardPartsGroup/cardParts/thumbnailGroup/thumbnail"));
                Assert.True(Harness.Exists(Grid + "cardParts[1]/iconCardCorsorGroup/iconCardCorsor"));

                Harness.Tap(Grid + "cardParts[0]/buttonGroup/button");
                Harness.Frames(10);
                Harness.Tap("iconSettingButton");
                Harness.Frames(10);
                Assert.True(Harness.Exists(Grid + "cardParts[0]/iconCardCorsorGroup/iconCardCorsor"));
                Assert.False(Harness.Exists(Grid + "cardParts[1]/iconCardCorsorGroup/iconCardCorsor"));
                Harness.Tap("homeObjGroup/buttonGroup/button");
                Assert.True(Harness.RunUntil(() => server.World.RequestLog.Contains("user/update_icon"), 300));
                Harness.Frames(30);

                Assert.Equal(10011, account.ProfileCardMId);
                Assert.Equal(Product.DM.CharacterType.Student, account.ProfileCharacterType);
            }
        }
    

        /// <summary>The back button of <paramref name="screen"/>: <paramref name="to"/> is shown, the screen gone.</summary>
        static void Back(string screen, string to)
        {
            Harness.Tap(screen + "/backButtonGroup/backButton");
            Harness.WaitForObject(to);
            Assert.False(Harness.Exists(screen));
        }

        /// <summary>From Home to the first student's dormitory room and its info menu (profile, album, ...).</summary>
        static void OpenRoomInfoMenu()
        {
            DormitoryTests.ToStudentRoom();
            Harness.Tap("menuTab/buttonsGroup/buttons[2]");
            Harness.WaitForObject("DormitoryRoomInfoMenuParts(Clone)");
            Harness.Frames(30);
        }

        /// <summary>The album's help, a card's details on a long tap (a tap chooses it), its back button to the room; the
        /// room's profile shows the student's pose from its pose button.</summary>
        [Fact]
        public void TheAlbumShowsHelpAndDetailsAndGoesBackAndTheProfileShowsThePose()
        {
            using (var server = Harness.StartServer(true))
            {
                HomeWith(server, a => { });
                OpenRoomInfoMenu();
                Harness.Tap("DormitoryMenuParts(Clone)/buttonGroup/button");
                Harness.WaitForObject("CharacterProfileParts(Clone)");
                Harness.Frames(30);
                Harness.Tap("CharacterProfileParts(Clone)/poseButtonGroup/poseButton");
                Harness.WaitForObject("CharacterPosePopupParts(Clone)");
                Assert.Contains("sprite=pose_101", Harness.Tree());
                Harness.Frames(30);
                Harness.Tap("PopupBaseParts(Clone)#2/closeButtonGroup/closeButton");
                ClosePopup();

                Harness.Tap("DormitoryMenuParts(Clone)#2/buttonGroup/button");
                Harness.WaitForLoaded("AlbumScreen(Clone)/cardListGroup/cardList/AlbumGridParts(Clone)");
                Harness.Tap("AlbumScreen(Clone)/infoButtonGroup/infoButton");
                Harness.WaitFor("Choose one as your icon.");
                ClosePopup();
                const string Card = "AlbumGridParts(Clone)/cardPartsGroup/cardParts[0]";
                Harness.Hold(Card + "/buttonGroup/button", 30);
                Harness.WaitForObject("CardStatusParts(Clone)");
                Assert.Equal("\"Student A\"", Harness.Describe("CardStatusParts(Clone)/cardNameGroup/cardName"));
                Assert.False(Harness.Exists(Card + "/selectedCursorGroup/selectedCursor"));
                ClosePopup();
                Back("AlbumScreen(Clone)", "DormitoryRoomTopScreen(Clone)");
            }
        }

        /// <summary>The card ids of the open list's cells, in the order they show.</summary>
        static int[] ListedCards()
        {
            return Harness.Tree().Split("UnitListCellParts(Clone) [").Skip(1)
                .Select(c => int.Parse(System.Text.RegularExpressions.Regex.Match(c, @"sprite=m_(\d+)").Groups[1].Value)).ToArray();
        }

        static void OpenYokaiList()
        {
            OpenUnit();
            OpenList("yokaiListButton");
        }

        /// <summary>Opens the list's filter and sort popup, taps each of <paramref name="toggles"/> and confirms.</summary>
        static void FilterAndSort(params string[] toggles)
        {
            Harness.Tap("sortButton");
            Harness.WaitForObject("CardSortParts(Clone)");
            Harness.Frames(30);
            foreach (var toggle in toggles)
            {
                Harness.Tap(toggle);
                Harness.Frames(10); // (a tap locks the other buttons for a moment)
            }
            Harness.Tap(PopupButton + "1]");
            Harness.RunUntil(() => !Harness.Exists("PopupBaseParts(Clone)"), 300);
            Harness.Frames(30);
        }

        /// <summary>Card list: sorting the yokai by cost, ascending, without rarity 1 orders and narrows the list; the
        /// choice holds when the list is left for Home and opened again.</summary>
        [Fact]
        public void SortAndFilterOrderTheListAndHoldAcrossVisits()
        {
            using (var server = Harness.StartServer(true))
            {
                HomeWith(server, a => Inventory.AddYokai(server.World, a, 20014, null));
                OpenYokaiList();
                // newest first, then by rarity and card, descending
                Assert.Equal(new[] { 20014, 20003, 20002, 20001, 20005, 20004 }, ListedCards());
                FilterAndSort("sortToggles[5]/toggleGroup/toggle", "ascToggle", "filterToggles[0]/toggleGroup/toggle"); // cost, ascending, rarity 1 off
                // cost 5 (20014), then the cost 6 ones by card
                var sorted = new[] { 20014, 20001, 20002, 20003 };
                Assert.Equal(sorted, ListedCards());

                Harness.Tap("homeObjGroup/buttonGroup/button");
                Harness.WaitForObject("HomeScreen(Clone)");
                Harness.Frames(60);
                OpenYokaiList();
                Assert.Equal(sorted, ListedCards());
            }
        }

        /// <summary>Filter rule: an evolved card (20014, evolved from 20004) is listed only while the evolution filter is on.</summary>
        [Fact]
        public void TheEvolutionFilterOffHidesEvolvedCards()
        {
            using (var server = Harness.StartServer(true))
            {
                HomeWith(server, a => Inventory.AddYokai(server.World, a, 20014, null));
                OpenYokaiList();
                FilterAndSort("filterToggles[5]/toggleGroup/toggle");
                Assert.Equal(new[] { 20003, 20002, 20001, 20005, 20004 }, ListedCards());
            }
        }

        /// <summary>Deck edit top: recommend fills the second deck (after its confirmation) on the server and on screen; its
        /// help names the screen; back returns to the unit screen.</summary>
        [Fact]
        public void DeckEditTopRecommendsShowsItsHelpAndGoesBack()
        {
            using (var server = Harness.StartServer(true))
            {
                var account = HomeWith(server, a => { });
                RecommendSecondDeck();
                Assert.True(Harness.RunUntil(() => server.World.RequestLog.Contains("deck/update"), 300));
                Harness.Frames(60);
                var (main, second) = (account.Decks[0], account.Decks[1]);
                Assert.Equal(new[] { main.StudentCard1, main.StudentCard2, main.StudentCard3 }.OrderBy(c => c), new[] { second.StudentCard1, second.StudentCard2, second.StudentCard3 }.OrderBy(c => c));
                Assert.Equal("\"700\"", Harness.Describe("offenceText"));
                Assert.Equal("\"Cost 54/60\"", Harness.Describe("costText"));

                Harness.Tap("DeckEditTopScreen(Clone)/infoButtonGroup/infoButton");
                Harness.WaitFor("let the game fill one for you");
                ClosePopup();
                Back("DeckEditTopScreen(Clone)", "UnitTopScreen(Clone)");
            }
        }

        /// <summary>Recommend with fewer different yokai than a deck holds fills nothing and sends nothing.</summary>
        [Fact]
        public void RecommendWithTooFewYokaiLeavesTheDeckEmpty()
        {
            using (var server = Harness.StartServer(true))
            {
                var account = HomeWith(server, a =>
                {
                    a.Yokais.RemoveAll(y => y.Id == a.Decks[0].YokaiCard5);
                    a.Decks[0].YokaiCard5 = null;
                });
                RecommendSecondDeck();
                Harness.Frames(60);
                Assert.DoesNotContain("deck/update", server.World.RequestLog);
                Assert.Null(account.Decks[1].StudentCard1);
                Back("DeckEditTopScreen(Clone)", "UnitTopScreen(Clone)");
            }
        }

        /// <summary>Deck edit list: a strip's long tap shows its card; a tapped sub student is taken out with the remove cell;
        /// on the yokai tab a tapped strip is swapped for a card of the list; saving sends the deck; back leaves unsaved.</summary>
        [Fact]
        public void DeckMembersAreEditedFromTheirStripsAndTheYokaiTab()
        {
            using (var server = Harness.StartServer(true))
            {
                long yokai = 0;
                // (level 3: cost 64, room for the sub student)
                var account = HomeWith(server, a =>
                {
                    a.Level = 3;
                    yokai = Inventory.AddYokai(server.World, a, 20014, null).Id;
                    a.Decks[0].SubStudentCard1 = Inventory.AddStudent(server.World, a, 10002, null).Id;
                });
                OpenDeckEdit();
                Harness.Tap("editDeckButton");
                Harness.WaitForLoaded("DeckEditListScreen(Clone)");
                Harness.Hold("subStudents[0]/buttonGroup/button", 30);
                Harness.WaitForObject("CardStatusParts(Clone)");
                Assert.Equal("\"Student B\"", Harness.Describe("CardStatusParts(Clone)/cardNameGroup/cardName"));
                ClosePopup();
                Harness.Tap("subStudents[0]/buttonGroup/button");
                Harness.Frames(10);
                Harness.Tap("UnitListRemoveCellParts(Clone)/buttonGroup/button");
                Harness.Frames(10);

                Harness.Tap("characterTab/buttonsGroup/buttons[1]");
                Harness.Frames(30);
                Assert.Equal("\"Units 6\"", Harness.Describe("unitCountText"));
                Harness.Tap("yokais[0]/buttonGroup/button");
                Harness.Frames(10);
                Harness.Tap(Cell(20014));
                Harness.Frames(10);
                Assert.Contains("m_20014", Harness.Describe("yokais[0]/stripPartsGroup/stripParts/thumbnailGroup/thumbnail"));
                Harness.Tap("saveButton");
                Assert.True(Harness.RunUntil(() => server.World.RequestLog.Contains("deck/update"), 300));
                Harness.WaitForLoaded("DeckEditTopScreen(Clone)");
                Assert.Equal(yokai, account.Decks[0].YokaiCard1);
                Assert.Null(account.Decks[0].SubStudentCard1);

                Harness.Tap("editDeckButton");
                Harness.WaitForLoaded("DeckEditListScreen(Clone)");
                Back("DeckEditListScreen(Clone)", "DeckEditTopScreen(Clone)");
            }
        }

        /// <summary>Card list: the status panel's card shows its details on a long tap, a skill its detail on a tap, the
        /// details' card the large card on a long tap (a tap on it closes it); back returns to the unit screen.</summary>
        [Fact]
        public void TheCardListShowsDetailsSkillsAndTheLargeCardAndGoesBack()
        {
            using (var server = Harness.StartServer(true))
            {
                HomeWith(server, a => { });
                OpenYokaiList();
                Harness.Tap("thumbnailButton");
                Harness.Frames(10);
                Harness.Hold("UnitStatusParts(Clone)/cardButtonGroup/cardButton", 30);
                Harness.WaitForObject("CardStatusParts(Clone)");
                Assert.Equal("\"Yokai C\"", Harness.Describe("CardStatusParts(Clone)/cardNameGroup/cardName"));
                Harness.Frames(30);
                Harness.Tap("CardSkillListParts(Clone)/skillComponentsGroup/skillComponents[0]/buttonGroup/button");
                Harness.WaitFor("Deals damage to one enemy.");
                Harness.Frames(30);
                Harness.Tap("PopupBaseParts(Clone)#2/closeButtonGroup/closeButton");
                Harness.RunUntil(() => !Harness.Exists("CardSkillDetailParts(Clone)"), 300);
                Harness.Hold("CardStatusParts(Clone)/cardButtonGroup/cardButton", 30);
                Harness.WaitForObject("CardViewerParts(Clone)");
                Harness.Frames(30);
                Harness.Tap("CardViewerParts(Clone)/backgroundGroup/background");
                Assert.True(Harness.RunUntil(() => !Harness.Exists("CardViewerParts(Clone)"), 300));
                ClosePopup();

                Back("UnitListScreen(Clone)", "UnitTopScreen(Clone)");
            }
        }

        /// <summary>Strengthen: long taps show the base's and a feed's details; a count chosen for a book is cancelled (nothing
        /// spent); a skill book's skill is chosen by a tap on its cell (the cost shows) and its detail shows on a long tap;
        /// the evolution base shows its details on a long tap; back returns to the unit screen.</summary>
        [Fact]
        public void StrengthenShowsDetailsOnLongTapsCancelsAChosenCountAndGoesBack()
        {
            using (var server = Harness.StartServer(true))
            {
                var account = HomeWith(server, a => { a.Coin = 5000; Inventory.AddStudent(server.World, a, 10002, null); Inventory.Give(server.World, a, 5, 3, null); Inventory.Give(server.World, a, 41, 2, null); });
                OpenStrengthenWithBase(false, 10001);
                Harness.Hold("UnitStatusParts(Clone)/cardButtonGroup/cardButton", 30);
                Harness.WaitFor("Student A");
                ClosePopup();
                ChooseInList("feedCards[0]/buttonGroup/button", 10002, inDeck: false);
                DecideAndCloseList();
                Harness.Hold("feedCards[0]/buttonGroup/button", 30);
                Harness.WaitForObject("CardStatusParts(Clone)");
                Assert.Equal("\"Student B\"", Harness.Describe("CardStatusParts(Clone)/cardNameGroup/cardName"));
                ClosePopup();

                Harness.Tap("contentTab/buttonsGroup/buttons[1]");
                Harness.Frames(30);
                Harness.Tap("UnitStrengthenItemCellParts(Clone)/useButtonGroup/useButton");
                Harness.WaitForObject("UnitStrengthenItemCountSelectParts(Clone)");
                Harness.Frames(30);
                Harness.Tap("CountSelectCellParts(Clone)#2");
                Harness.Tap("UnitStrengthenItemCountSelectParts(Clone)/cancelButtonGroup/cancelButton");
                Assert.True(Harness.RunUntil(() => !Harness.Exists("UnitStrengthenItemCountSelectParts(Clone)"), 300));
                Harness.Tap("UnitStrengthenItemCellParts(Clone)#2/useButtonGroup/useButton");
                Harness.WaitForObject("UnitStrengthenSkillItemCountSelectParts(Clone)");
                Harness.Frames(30);
                Harness.Hold("skillComponents[0]/buttonGroup/button", 30);
                Harness.WaitForObject("CardSkillDetailParts(Clone)");
                Harness.Frames(30);
                Harness.Tap("PopupBaseParts(Clone)/closeButtonGroup/closeButton");
                Harness.RunUntil(() => !Harness.Exists("CardSkillDetailParts(Clone)"), 300);
                Harness.Tap("skillComponents[0]/buttonGroup/button");
                Harness.Tap("CountSelectCellParts(Clone)#2");
                Harness.Frames(5);
                Assert.Equal("\"3200\"", Harness.Describe("consumeCoinText"));
                Harness.Tap("UnitStrengthenSkillItemCountSelectParts(Clone)/cancelButtonGroup/cancelButton");
                Assert.True(Harness.RunUntil(() => !Harness.Exists("UnitStrengthenSkillItemCountSelectParts(Clone)"), 300));
                Assert.DoesNotContain(server.World.RequestLog, r => r.StartsWith("unit/strengthen"));
                Assert.Equal((3, 2, 5000), (account.Items[5].Amount, account.Items[41].Amount, account.Coin));

                ChooseInList("menuTab/buttonsGroup/buttons[1]", 10002, inDeck: false);
                Harness.Hold("unitStatusEvolutionParts/cardButtonGroup/cardButton", 30);
                Harness.WaitForObject("CardStatusParts(Clone)");
                Assert.Equal("\"Student B\"", Harness.Describe("CardStatusParts(Clone)/cardNameGroup/cardName"));
                ClosePopup();
                Back("UnitStrengthenScreen(Clone)", "UnitTopScreen(Clone)");
            }
        }
    }
}
