/*
 * UI tests of the gacha screen, driven through Harness against an in-process server. Each test
 * prepares an account on the server with ToGacha: a first run, a quit, an edit of the account, a
 * new login, then the footer's gacha button. It then taps objects by path, waits for texts or
 * objects, and checks the server's Account and request log. Draw taps a draw button and confirms
 * it. BookToResult sends the animation events by name, so the flow reaches the result screen with
 * no clips playing.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using GameServer;
using Xunit;

namespace Product.Tests
{
    /// <summary>Gacha (from the footer): browse by tab, draw one and ten, rates and history.</summary>
    public class GachaTests
    {
        /// <summary>
        /// Gacha 1's description; waiting for it shows the gems tab has been built.
        /// </summary>
        const string Gacha1 = "Students and yokai of every rarity.";
        /// <summary>
        /// The ticket gacha's description, shown on the second tab.
        /// </summary>
        const string Ticket11 = "Yokai only, each as likely.";
        /// <summary>
        /// Internal, like Execute1, BookToResult and Draw, so other test classes can reuse them.
        /// </summary>
        internal const string Point21 = "Drawn with gacha points.";
        /// <summary>
        /// The amount text's path is derived from this by replacing ButtonGroup/Button with
        /// AmountTextGroup/AmountText.
        /// </summary>
        internal const string Execute1 = "execute1ButtonObjGroup/ButtonGroup/Button";
        const string Execute10 = "execute10ButtonObjGroup/ButtonGroup/Button";
        /// <summary>
        /// buttons[1] is the popup's OK, used after a draw's confirmation and after the gem shop
        /// offer.
        /// </summary>
        const string PopupOk = "PopupContentBaseParts(Clone)/buttonRootGroup/buttonRoot/buttonsGroup/buttons[1]";

        /// <summary>A new account given <paramref name="setup"/> on the server, logged in again (so the client
        /// holds it), then the gacha from the footer, its first-visit tutorial closed.</summary>
        static Account ToGacha(Server server, Action<Account> setup)
        {
            // The client data from the first run is kept, so the second Start resumes as the same
            // player.
            var data = Harness.Start();
            Harness.FirstRunToHome();
            // The client quits before the edit, so it loads the edited account at its next login
            // instead of holding the old one.
            Harness.Quit();
            var account = server.World.Accounts.Single();
            server.World.Edit(account.UserId, setup);

            // Starting again with the saved data and tapping the title logs the same account in.
            Harness.Start(data);
            Harness.TapTitle();
            Harness.WaitForObject("HeaderParts(Clone)");
            // Waits up to 600 frames for the loading overlay to go, then 30 frames for the home
            // screen to settle before the footer is tapped.
            Harness.RunUntil(() => !Harness.Exists("SceneLoadingParts(Clone)"), 600);
            Harness.Frames(30);
            FooterToGacha();
            return account;
        }

        /// <summary>The footer's gacha button, its first-visit tutorial closed.</summary>
        internal static void FooterToGacha()
        {
            Harness.Tap("gachaObjGroup/buttonGroup/button");
            // The gacha's first-visit tutorial opens on the first visit and must be closed before
            // the screen's buttons are tapped.
            Harness.CloseEasyTutorial();
            Harness.RunUntil(() => !Harness.Exists("EasyTutorialParts(Clone)"), 300);
            Harness.Frames(60);
            // Gacha 1 is shown first, on the gems tab.
            Harness.WaitFor(Gacha1);
        }

        /// <summary>A book picked, and the events its clips would send, skip tapped, up to the result. <paramref name="last"/>
        /// names the page shown: the book's last (each page goes before the earlier ones), "#10" of ten, "" of one.</summary>
        internal static void BookToResult(string last)
        {
            Harness.WaitForLoaded("GachaAnimationScreen(Clone)");
            Harness.Tap("bookButtons[0]");
            Harness.Frames(60);
            // The clips' events are sent in the order the clips would send them; the page events
            // go to the page named by last.
            Harness.Event("mizuhikiAnim", "OnAnimEnd");
            Harness.Event("Gacha(Clone)", "OnShowAnimEnd");
            foreach (var e in new[] { "OnOpenAnimEnd", "OnShowRarity", "OnShowParticleIfNeed", "OnPlayVoice" }) { Harness.Event("Page(Clone)" + last, e); }
            // Skip, then the closing events of the bookmark, page and book, end on the result
            // screen.
            Harness.Tap("skipButton");
            Harness.Event("bookmarkParts" + last, "OnAnimEnd");
            Harness.Event("Page(Clone)" + last, "OnHideAnimEnd");
            Harness.Event("Gacha(Clone)", "OnHideAnimEnd");
            Harness.WaitForLoaded("GachaResultScreen(Clone)");
        }

        /// <summary>Runs frames until <paramref name="done"/>, for up to 20 s of wall time (downloads of card art take real time).</summary>
        static bool WaitWhileLoading(Func<bool> done)
        {
            // The deadline is in wall time rather than frames, because art downloads run in real
            // time.
            var until = DateTime.UtcNow.AddSeconds(20);
            // Rounds of 30 frames with a 20 ms sleep between them give background loads time to
            // finish; after 20 s this returns false.
            while (!Harness.RunUntil(done, 30))
            {
                if (DateTime.UtcNow > until) { return false; }
                System.Threading.Thread.Sleep(20);
            }
            return true;
        }

        /// <summary>How many gachas the carousel holds (one dot each).</summary>
        static int CarouselLength() => Regex.Matches(Harness.Tree(), @"DotParts\(Clone\)").Count;

        /// <summary>Taps the draw button and OK on its confirmation, whose text is returned.</summary>
        internal static string Draw(string button)
        {
            Harness.Tap(button);
            Harness.WaitForObject("ExecuteConfirmParts(Clone)");
            // The confirmation text is read before OK closes the popup; Describe returns it in
            // quotes.
            var confirm = Harness.Describe("ExecuteConfirmParts(Clone)/confirmTextGroup/confirmText");
            // Lets the popup finish opening before OK is tapped.
            Harness.Frames(30);
            Harness.Tap(PopupOk);
            return confirm;
        }

        [Fact]
        public void TabsShowTheOpenGachasOfEachKind()
        {
            using (var server = Harness.StartServer(true))
            {
                // Seven copper bookmarks (item 921), so the ticket tab shows an owned amount of 7.
                ToGacha(server, a => a.Items[921] = new Product.DM.Private.UserItem(921, 7, a.CreatedAt));

                // Money: gachas 1 and 2; gacha 3 has ended.
                Assert.Equal(2, CarouselLength());
                // One draw costs 30 gems; the text carries a leading space.
                Assert.Equal("\" 30\"", Harness.Describe(Execute1.Replace("ButtonGroup/Button", "AmountTextGroup/AmountText")));

                // buttons[1] is the ticket tab and buttons[2] the points tab.
                Harness.Tap("Tab/buttonsGroup/buttons[1]");
                Harness.WaitFor(Ticket11);
                Assert.Equal(2, CarouselLength());
                Assert.Equal("\" 7\"", Harness.Describe("hasAmountObjGroup/TextGroup/Text"));

                Harness.Frames(30);
                Harness.Tap("Tab/buttonsGroup/buttons[2]");
                Harness.WaitFor(Point21);
                Assert.Equal(2, CarouselLength());
                // Gacha 1's text is gone once another tab is shown.
                Assert.False(Harness.Shows(Gacha1));
            }
        }

        [Fact]
        public void DrawOneTakesTheGemsAndGivesTheDrawnCard()
        {
            using (var server = Harness.StartServer(true))
            {
                // 100 gems against a one-draw cost of 30.
                var account = ToGacha(server, a => a.FreeMoney = 100);
                var students = account.Students.Count;
                var yokais = account.Yokais.Count;

                Assert.Equal("\"Use Gems 30 to draw 1x?\"", Draw(Execute1));
                Harness.WaitForObject("GachaAnimationScreen(Clone)");

                // 100 − 30 = 70.
                Assert.Equal(70, account.Money);
                var drawn = Assert.Single(account.GachaHistories);
                Assert.Equal(1, drawn.GachaMId);
                var item = server.World.Master.Item(drawn.ItemMId);
                // The drawn item's target_value is the card id it grants.
                var cardId = item.Int("target_value");
                Assert.Equal(students + yokais + 1, account.Students.Count + account.Yokais.Count);
                // A card is a student or a yokai, so the new card is last in one of the two lists.
                Assert.True(account.Students.Last().StudentCardMId == cardId || account.Yokais.Last().YokaiCardMId == cardId);
            }
        }

        [Fact]
        public void DrawWithTooFewGemsOpensTheGemShopOffer()
        {
            using (var server = Harness.StartServer(true))
            {
                // One gem short of the 30 that one draw costs.
                var account = ToGacha(server, a => a.FreeMoney = 29);
                Draw(Execute1);
                Harness.WaitFor("You do not have enough gems. Buy gems?");
                Harness.Frames(30);
                Harness.Tap(PopupOk);
                Harness.WaitForObject("ShopAgeParts(Clone)");

                // The gem shortfall is caught on the client; no draw request reaches the server,
                // and the gems stay at 29.
                Assert.DoesNotContain("gacha/execute", server.World.RequestLog);
                Assert.Equal(29, account.Money);
            }
        }

        [Fact]
        public void RatesAndHistoryShowTheGachasCards()
        {
            using (var server = Harness.StartServer(true))
            {
                ToGacha(server, a =>
                {
                    // Gacha 1 gives item 901 at creation; gacha 11 gives item 912 60 later, so the
                    // ticket draw is the newest.
                    a.GachaHistories.Add(new Product.DM.Private.GachaHistory(1, 901, a.CreatedAt));
                    a.GachaHistories.Add(new Product.DM.Private.GachaHistory(11, 912, a.CreatedAt + 60));
                });

                // Rates of gacha 1, highest rarity first: its rare-3 cards weigh 5+5 of 100.
                Harness.Tap("emissionListButton");
                Harness.WaitForObject("GachaEmissionsScreen(Clone)");
                Harness.WaitFor("10.00%");
                Harness.Frames(30);
                // The rates screen's back button returns to GachaScreen; the frames let it settle
                // before History is tapped.
                Harness.Tap("GachaEmissionsScreen(Clone)/backButtonGroup/backButton");
                Harness.WaitForObject("GachaScreen(Clone)");
                Harness.Frames(30);

                // History, newest first.
                Harness.Tap("historyButton");
                // The newest first: the list shows the yokai drawn from the ticket gacha (its art downloaded first).
                Assert.True(WaitWhileLoading(() => Harness.Shows("Copper Bookmark Gacha")));
                // The older draw, from gacha 1, is listed too.
                Assert.True(Harness.Shows("Yokai B"));
                Assert.Contains("gacha/get_history", server.World.RequestLog);
                // The client is quit before the server is disposed.
                Harness.Quit();
            }
        }

        [Fact]
        public void TenDrawTakesTenTimesTheCostAndSendsCardsPastTheLimitToThePresentBox()
        {
            using (var server = Harness.StartServer(true))
            {
                // The yokai card limit is taken from the server's master data, so the fill below
                // matches it.
                var limit = Inventory.CardLimit(server.World.Master, 0);
                // A fixed seed makes the ten draws the same on every run.
                server.World.GachaRandom = new Random(7);
                var account = ToGacha(server, a =>
                {
                    // 1000 gems against a ten-draw cost of 300, leaving 700.
                    a.FreeMoney = 1000;
                    // Room for 3 more yokai cards only.
                    while (a.Yokais.Count < limit - 3) { Inventory.AddYokai(server.World, a, 20005, null); }
                });
                var students = account.Students.Count;

                Assert.Equal("\"Use Gems 300 to draw 10x?\"", Draw(Execute10));
                Harness.WaitForObject("GachaAnimationScreen(Clone)");

                Assert.Equal(700, account.Money);
                Assert.Equal(10, account.GachaHistories.Count);
                var drawn = account.GachaHistories.Select(h => h.ItemMId).ToList();
                // Every drawn item is from gacha 1's pool: students 901 and 902, and yokai 911,
                // 912 and 914.
                Assert.All(drawn, id => Assert.Contains(id, new[] { 901, 902, 911, 912, 914 }));
                // Students fit; of the yokai, three fit and the rest wait in the present box.
                var yokaiDrawn = drawn.Count(id => id >= 911);
                // Items from 911 up are counted as yokai; every student drawn is added to the
                // list.
                Assert.Equal(students + drawn.Count - yokaiDrawn, account.Students.Count);
                // With five yokai drawn, the list reaches Min(limit, limit + 2) = limit, and the
                // present box holds Max(0, 2) = 2.
                Assert.Equal(System.Math.Min(limit, limit - 3 + yokaiDrawn), account.Yokais.Count);
                Assert.Equal(System.Math.Max(0, yokaiDrawn - 3), account.PresentBox.Count(p => p.ItemMId >= 911 && p.ItemMId <= 915));
            }
        }

        /// <summary>A ten-draw, a book picked, then the events the art's clips send, as the Player sends them (the first page
        /// shown, then skip): the book closes on the result, which shows the cards the server drew; a long tap shows a card's
        /// status, OK goes back to the gacha.</summary>
        [Fact]
        public void TenDrawReachesTheResultWithTheDrawnCards()
        {
            using (var server = Harness.StartServer(true))
            {
                // Exactly the ten-draw cost.
                var account = ToGacha(server, a => a.FreeMoney = 300);
                Draw(Execute10);
                BookToResult("#10");

                // Card ids as strings, in draw order, to compare with the thumbnails' sprite
                // names.
                var drawn = account.GachaHistories.Select(h => server.World.Master.Item(h.ItemMId).Int("target_value").ToString()).ToList();
                // In the tree dump, each ResultGridParts line is followed lazily through its
                // indented lines to its thumbnail, whose sprite name is captured.
                var shown = Regex.Matches(Harness.Tree(), @"ResultGridParts\(Clone\)[^\n]*\n(?:\s+\w+.*\n)*?\s+thumbnail \[Image\] sprite=(\d+)")
                    .Select(m => m.Groups[1].Value).ToList();
                // At least six cells must be shown; on failure the tree is dumped as the message.
                Assert.True(shown.Count >= 6, Harness.Tree());
                // The cells shown follow the server's draw order.
                Assert.Equal(drawn.Take(shown.Count), shown);

                // Holding for 60 frames is a long tap, which opens the card's status.
                Harness.Hold("ResultGridParts(Clone)/buttonGroup/button", 60);
                Harness.WaitForObject("CardStatusParts(Clone)");
                Harness.Tap("PopupBaseParts(Clone)/closeButtonGroup/closeButton");
                Harness.Frames(60);
                // OK on the result returns to the gacha screen.
                Harness.Tap("okButton");
                Harness.WaitForLoaded("GachaScreen(Clone)");
            }
        }

        /// <summary>Rule: a full card list refuses a confirmed draw on the client (before the cost check); nothing is asked of the server.</summary>
        [Fact]
        public void FullYokaiListRefusesTheDraw()
        {
            using (var server = Harness.StartServer(true))
            {
                var limit = Inventory.CardLimit(server.World.Master, 0);
                var account = ToGacha(server, a =>
                {
                    a.FreeMoney = 100;
                    // The yokai list is filled exactly to its limit, leaving no room for a card.
                    while (a.Yokais.Count < limit) { Inventory.AddYokai(server.World, a, 20005, null); }
                });
                Draw(Execute1);
                Harness.WaitFor("Your units are at their limit.");
                // The refusal happens on the client: no draw request is sent, and no gems are
                // taken.
                Assert.DoesNotContain("gacha/execute", server.World.RequestLog);
                Assert.Equal(100, account.Money);
            }
        }

        [Fact]
        public void TicketGachaTakesItsTicketNotGems()
        {
            using (var server = Harness.StartServer(true))
            {
                var account = ToGacha(server, a =>
                {
                    a.FreeMoney = 100;
                    // One copper bookmark, the ticket gacha's cost.
                    a.Items[921] = new Product.DM.Private.UserItem(921, 1, a.CreatedAt);
                });
                Harness.Tap("Tab/buttonsGroup/buttons[1]");
                Harness.WaitFor(Ticket11);
                Harness.Frames(30);

                Assert.Equal("\"Use Copper Bookmark 1 to draw 1x?\"", Draw(Execute1));
                Harness.WaitForObject("GachaAnimationScreen(Clone)");

                // Spending the last bookmark removes the item from the account entirely.
                Assert.False(account.Items.ContainsKey(921));
                Assert.Equal(100, account.Money);
                // The draw is recorded against ticket gacha 11.
                Assert.Equal(11, Assert.Single(account.GachaHistories).GachaMId);
            }
        }

        [Fact]
        public void ExchangeOpensTheEnishiPointShop()
        {
            using (var server = Harness.StartServer(true))
            {
                // Item 12, with 40, is the amount shown by EnishiAmountText.
                ToGacha(server, a => a.Items[12] = new Product.DM.Private.UserItem(12, 40, a.CreatedAt));
                Assert.Equal("\"40\"", Harness.Describe("EnishiAmountText"));
                Harness.Tap("exchangeButton");
                // The shop screen loads in real time, so wall time is waited on rather than a
                // frame count.
                Assert.True(WaitWhileLoading(() => Harness.Exists("ShopItemProductScreen(Clone)")));
            }
        }

        [Fact]
        public void LegalNoticeLinkAndHelpOpenFromTheGachaScreen()
        {
            using (var server = Harness.StartServer(true))
            {
                ToGacha(server, a => { });
                Harness.Tap("GachaScreen(Clone)/tokushoButtonGroup/tokushoButton");
                // Opening the legal notice writes an [OpenURL] line to the log; the test checks
                // that the page named is law_trade.html.
                Assert.Contains(Harness.Log(), l => l.StartsWith("[OpenURL] ") && l.Contains("law_trade.html"));
                Harness.Frames(10);
                Harness.Tap("GachaScreen(Clone)/infoButtonGroup/infoButton");
                Harness.WaitFor("Pick a gacha and draw with gems, points or bookmarks.");
                // The help popup carries the title Gacha.
                Assert.Equal("\"Gacha\"", Harness.Describe("PopupContentBaseParts(Clone)/titleRootGroup/titleRoot/titleTextGroup/titleText"));
            }
        }
    }
}
