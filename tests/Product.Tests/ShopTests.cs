/*
 * Drives the running game client through its shop screens by tapping UI object paths, then checks
 * both the screen text and the account state held by the in-process server. Each test starts a
 * server in a using block and brings a new account to Home, either directly or through HomeWith,
 * which edits the account on the server and logs in again so the client reads the change. It then
 * walks one of the navigation helpers, such as OpenShopFromMenu, OpenMoneyShop or OpenItemShop.
 * Money purchases go through StandInStore, reached by reflection inside the game's load context: a
 * test decides beforehand whether the store pays and afterwards counts its pending and confirmed
 * purchases. Refusals are proven by a request path that never appears in server.World.RequestLog.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using GameServer;
using Xunit;

namespace Product.Tests
{
    /// <summary>The shop: hub, money shop through the billing stand-in, item shop, stamina refill, card limit.</summary>
    public class ShopTests
    {
        /// <summary>Waits for the object, lets the last tap's button lock (0.1 s) pass as a player's pause would, and taps it.</summary>
        static void TapWhenShown(string path)
        {
            Harness.WaitForObject(path);
            // The pause comes only after the object exists, so a button that appears while the
            // previous tap's lock is still running still gets a tap that counts.
            Harness.Frames(10);
            Harness.Tap(path);
        }

        /// <summary>Home → header menu → Shop: the hub screen with its four entries.</summary>
        static void OpenShopFromMenu()
        {
            TapWhenShown("HeaderParts(Clone)/menuGroup/menu");
            TapWhenShown("MenuParts(Clone)/shopGroup/shop");
            Harness.WaitForObject("ShopScreen(Clone)");
            // The result of RunUntil is not checked here, so a loading overlay that outlasts the
            // limit of 300 surfaces as a failure in the next wait or tap instead.
            Harness.RunUntil(() => !Harness.Exists("LoadingParts(Clone)"), 300);
        }

        /// <summary>The billing stand-in (StandInStore) of the game's own engine assembly: the game runs in its own load context.</summary>
        static Type Store()
        {
            // Harness keeps the game's AssemblyLoadContext in a private static field named
            // context. A StandInStore type taken from any other context would be a distinct type
            // with its own static state, which the game never touches.
            var context = (AssemblyLoadContext)typeof(Harness).GetField("context", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            // GetType with true throws when the type is absent, and First throws when no
            // UnityEngine assembly is loaded, so a missing store fails the test at once instead of
            // yielding null.
            return context.Assemblies.First(a => a.GetName().Name == "UnityEngine").GetType("UnityEngine.Purchasing.StandInStore", true);
        }

        static object StoreCall(string method, params object[] args)
        {
            // Methods are matched only by name and argument count, not by parameter types, and
            // Invoke with a null target calls a static method. For example,
            // StoreCall("AddPendingPurchase", id, null) makes args two long and so picks the
            // two-parameter method.
            return Store().GetMethods().First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(null, args);
        }

        /// <summary>
        /// The property's value is counted through the non-generic ICollection, so this works
        /// whatever the element type is; a property that is not a collection throws on the cast.
        /// </summary>
        static int StoreCount(string property) { return ((System.Collections.ICollection)Store().GetProperty(property).GetValue(null)).Count; }

        /// <summary>Hub → money shop: the age question answered with the first range, then the product list.</summary>
        static void OpenMoneyShop()
        {
            OpenShopFromMenu();
            TapWhenShown("moneyShopButton");
            Harness.WaitFor("Age verification");
            TapWhenShown("ShopAgeParts(Clone)");
            // "100 Gems" is the first product's label; once it shows, the list has loaded and
            // ShopMoneySelectParts(Clone) resolves to that product, which the tests expect to cost
            // ¥120.
            Harness.WaitFor("100 Gems");
        }

        /// <summary>Restarts the game on the same data folder and logs in again (the client reads the server's state anew).</summary>
        static void Relogin(string data)
        {
            // The restart reuses the same data folder, so the client logs back into the same
            // account; the tests rely on server.World.Accounts still holding a single account.
            Harness.Quit();
            Harness.Start(data);
            Harness.TapTitle();
            Harness.WaitForObject("HeaderParts(Clone)");
        }

        [Fact]
        public void ShopHubOpensFromTheMenuAndTheHeaderShopAsksTheAge()
        {
            using (var server = Harness.StartServer(true))
            {
                Harness.Start();
                Harness.FirstRunToHome();
                OpenShopFromMenu();
                // Each entry is looked up as ShopScreen(Clone)/<name>Group/<name>, and the entry
                // name is passed as the assertion message so that a failure names the missing
                // entry.
                foreach (var entry in new[] { "moneyShopButton", "staminaRepairButton", "cardLimitExpandButton", "itemShopButton" })
                {
                    Assert.True(Harness.Exists("ShopScreen(Clone)/" + entry + "Group/" + entry), entry);
                }

                // The header's shop button is tapped from the hub itself and leads straight to the
                // money shop's age question, without going through the hub's money shop entry.
                TapWhenShown("HeaderParts(Clone)/shopGroup/shop");
                Harness.WaitFor("Age verification");
                // One button per age range of m_shop_purchase_limit (15, 19, 99) and one over the last.
                Assert.True(Harness.Shows("Age 0 to 15"));
                Assert.True(Harness.Shows("Age 100 and over"));
            }
        }

        [Fact]
        public void MoneyPurchaseTheStoreDoesNotPayFailsWithNothingCharged()
        {
            using (var server = Harness.StartServer(true))
            {
                Harness.Start();
                Harness.FirstRunToHome();
                OpenMoneyShop();
                Assert.True(Harness.Shows("¥120"));

                // No PayNextPurchase call comes before this tap, so the store leaves the purchase
                // unpaid and the client reports the failure.
                TapWhenShown("ShopMoneySelectParts(Clone)");
                Harness.WaitFor("The purchase failed. Nothing was charged.");

                var account = server.World.Accounts.Single();
                // The client asked the server to prepare the purchase but never sent the receipt
                // request, so nothing could have been granted.
                Assert.Contains("shop_money/pre_purchase", server.World.RequestLog);
                Assert.DoesNotContain("shop_money/google_purchase", server.World.RequestLog);
                Assert.Equal(0, account.Money);
                Assert.Empty(account.ShopMoneySummaries);
                // The store holds the purchase neither as pending nor as confirmed, so nothing is
                // left for it to hand over again at the next start.
                Assert.Equal(0, StoreCount("PendingPurchases") + StoreCount("ConfirmedPurchases"));
                // Describe returns text wrapped in quotes, which is why the expected values carry
                // escaped quotes.
                Assert.Equal("\"0\"", Harness.Describe("moneyText"));
            }
        }

        [Fact]
        public void MoneyPurchaseTheStorePaysAddsTheGemsOnTheServer()
        {
            using (var server = Harness.StartServer(true))
            {
                Harness.Start();
                Harness.FirstRunToHome();
                OpenMoneyShop();

                // PayNextPurchase has to come before the tap: it arms the store so that the
                // purchase the tap starts is paid.
                StoreCall("PayNextPurchase");
                TapWhenShown("ShopMoneySelectParts(Clone)");
                Harness.WaitFor("Purchase complete.");

                var account = server.World.Accounts.Single();
                // Bought gems land in GoogleMoney, while account.Money in the other tests is the
                // total shown in the header.
                Assert.Equal(100, account.GoogleMoney);
                Assert.Equal(1, account.ShopMoneySummaries[1].BoughtAmount);
                // The month's total grows by the product's price of 120, and this total is what
                // the age range's monthly limit is checked against.
                Assert.Equal(120, account.PurchaseInfo.TotalPurchasedAmountAtMonth);
                // Confirmed and not pending: the client finished the purchase after the server
                // granted it, so the store will not hand it over again.
                Assert.Equal(1, StoreCount("ConfirmedPurchases"));
                Assert.Equal(0, StoreCount("PendingPurchases"));
                Assert.Equal("\"100\"", Harness.Describe("moneyText"));
            }
        }

        [Fact]
        public void PurchaseTheStoreRedeliversAtStartIsGrantedOnceAndRefreshesTheHeader()
        {
            using (var server = Harness.StartServer(true))
            {
                var data = Harness.Start();
                Harness.FirstRunToHome();
                // Quitting at Home leaves an existing account behind, so the next Start logs it
                // back in rather than creating a new one.
                Harness.Quit();

                Harness.Start(data);
                // A purchase paid before the app could confirm it: the store hands it over again at start-up.
                StoreCall("AddPendingPurchase", "com.example.game.gem500", null);
                // Login happens only after the purchase has been queued, so the client meets it
                // during its start-up handling.
                Harness.TapTitle();
                Harness.WaitForObject("HeaderParts(Clone)");
                // The header is polled for up to 600 because the grant arrives after Home has been
                // shown; the current header text serves as the failure message.
                Assert.True(Harness.RunUntil(() => Harness.Describe("moneyText") == "\"500\"", 600), Harness.Describe("moneyText"));

                var account = server.World.Accounts.Single();
                // A single grant of 500 and a single confirmation show the purchase was applied
                // once and then consumed.
                Assert.Equal(500, account.Money);
                Assert.Equal(1, StoreCount("ConfirmedPurchases"));
                Assert.Equal(0, StoreCount("PendingPurchases"));
            }
        }

        /// <summary>A new account at Home whose server state <paramref name="edit"/> changed before it logged in again.</summary>
        static Account HomeWith(Server server, Action<Account> edit)
        {
            var data = Harness.Start();
            Harness.FirstRunToHome();
            var account = server.World.Accounts.Single();
            // The edit happens on the server while the client is still at Home holding the old
            // state; only the relogin makes the client show the change.
            server.World.Edit(account.UserId, edit);
            Relogin(data);
            // The returned Account is the server's own object, so later asserts see the changes
            // made by the test's requests.
            return account;
        }

        /// <summary>Taps the OK of the popup that shows <paramref name="text"/> (the last popup opened).</summary>
        static void Confirm(string text)
        {
            Harness.WaitFor(text);
            TapWhenShown("PopupContentBaseParts(Clone)/buttonRootGroup/buttonRoot/buttonsGroup/buttons[1]");
        }

        /// <summary>Hub → item shop: the list opens on its first tab (Stamina Drink first).</summary>
        static void OpenItemShop()
        {
            OpenShopFromMenu();
            TapWhenShown("itemShopButton");
            Harness.WaitFor("Stamina Drink");
        }

        /// <summary>Taps Buy on the first product shown and answers OK to "Buy <paramref name="item"/>?".</summary>
        static void BuyShownItem(string item)
        {
            // Buy is tapped on the first ShopItemProductParts(Clone), so the item named must be
            // the first product on the open tab.
            TapWhenShown("ShopItemProductParts(Clone)/buyButtonGroup/buyButton");
            Confirm("Buy " + item + "?");
        }

        /// <summary>Hub → stamina refill: the choice between gems and items.</summary>
        static void OpenStaminaRefill()
        {
            OpenShopFromMenu();
            TapWhenShown("staminaRepairButton");
            Harness.WaitFor("Refill stamina");
        }

        /// <summary>From the open refill choice: pays 5 gems, confirms, and waits for "Stamina refilled.".</summary>
        static void RefillStaminaWithFiveGems()
        {
            TapWhenShown("moneyButton");
            Harness.WaitFor("Use 5 gems");
            TapWhenShown("moneyRoot/buttonGroup/button");
            // Confirm waits for the same "Use 5 gems" text again, this time in the popup it
            // answers, before tapping its OK.
            Confirm("Use 5 gems");
            Harness.WaitFor("Stamina refilled.");
        }

        /// <summary>Hub → card limit → taps the Student cards' expand button (what follows is the test's).</summary>
        static void AskToExpandStudentCards()
        {
            OpenShopFromMenu();
            TapWhenShown("cardLimitExpandButton");
            Harness.WaitFor("Expand card limit");
            // The helper stops at the tap, because what comes next is either the expand question
            // or a refusal, and each test waits for its own.
            TapWhenShown("studentCardExpandButton");
        }

        [Fact]
        public void ItemBoughtForGemsTakesThePriceAndGivesTheItem()
        {
            using (var server = Harness.StartServer(true))
            {
                // 25 free gems and a Stamina Drink that costs 10 leave 15.
                var account = HomeWith(server, a => a.FreeMoney = 25);
                OpenItemShop();

                BuyShownItem("Stamina Drink");
                Harness.WaitFor("You bought Stamina Drink.");

                Assert.Equal(15, account.Money);
                // Items[3] is the Stamina Drink, as the item refill test's Items[3] and its "Use
                // Stamina Drink" also show.
                Assert.Equal(1, account.Items[3].Amount);
                Assert.Equal(1, account.ShopItemSummaries[1].BoughtAmount);
                Assert.Equal("\"15\"", Harness.Describe("moneyText"));
            }
        }

        [Fact]
        public void StaminaRefilledWithGemsFromTheShop()
        {
            using (var server = Harness.StartServer(true))
            {
                // StaminaUpdatedAt is set to the server's now, so no time-based recovery adds to
                // the 3 before the refill.
                var account = HomeWith(server, a => { a.FreeMoney = 12; a.Stamina = 3; a.StaminaUpdatedAt = server.World.Now; });
                OpenStaminaRefill();
                RefillStaminaWithFiveGems();

                // A full bar (21 at level 1) on top of the 3 left.
                Assert.Equal(24, account.CurrentStamina(server.World.Master, server.World.Now));
                // 12 - 5 = 7.
                Assert.Equal(7, account.Money);
                // The bar may go past its maximum, as 24/21 shows.
                Assert.Equal("\"24/21\"", Harness.Describe("staminaText"));
            }
        }

        [Fact]
        public void StudentCardLimitExpandedForGems()
        {
            using (var server = Harness.StartServer(true))
            {
                // One expansion costs 10 of the 30 gems and leaves 20.
                var account = HomeWith(server, a => a.FreeMoney = 30);
                AskToExpandStudentCards();
                Confirm("Add 10 to the Student cards limit?");
                Harness.WaitFor("The Student cards limit was expanded.");

                // StudentCardLimitByCount counts expansions, not cards, and only the Student
                // counter moves.
                Assert.Equal(1, account.StudentCardLimitByCount);
                Assert.Equal(0, account.YokaiCardLimitByCount);
                Assert.Equal(20, account.Money);
                Assert.Equal("\"20\"", Harness.Describe("moneyText"));
            }
        }

        [Fact]
        public void StaminaShortAtAQuestsStartIsRefilledFromThePrompt()
        {
            using (var server = Harness.StartServer(true))
            {
                // 5 gems pay for exactly one refill, which leaves 0 gems.
                var account = HomeWith(server, a => { a.FreeMoney = 5; a.Stamina = 0; a.StaminaUpdatedAt = server.World.Now; });
                // Home finishes coming in (the scene move) before the quest button answers.
                Harness.Frames(200);
                TapWhenShown("questButton");
                TapWhenShown("QuestSelectQuestParts(Clone)");
                TapWhenShown("QuestSelectDeckScreen(Clone)/questStartButtonGroup/questStartButton");
                // The quest start checks stamina on the device and offers the refill instead of
                // starting the battle.
                Confirm("You do not have enough stamina. Refill it?");
                Harness.WaitFor("Refill stamina");
                RefillStaminaWithFiveGems();

                // A refill from 0 gives exactly the full 21.
                Assert.Equal(21, account.CurrentStamina(server.World.Master, server.World.Now));
                Assert.Equal(0, account.Money);
                // The refill itself does not start the quest, so no battle request is sent.
                Assert.DoesNotContain("battle/start", server.World.RequestLog);
            }
        }

        // ---------------------------------------------------------------- rules the jobs rest on

        [Fact]
        public void ItemBoughtForGuildPointsOnItsTabTakesThePoints()
        {
            using (var server = Harness.StartServer(true))
            {
                // Items[13] holds the guild points, and the test starts with 500 of them.
                var account = HomeWith(server, a => a.Items[13] = new Product.DM.Private.UserItem(13, 500, server.World.Now));
                OpenItemShop();
                // buttons[2] is the guild-point tab; until it is opened, gvgPointText shows
                // nothing to check.
                TapWhenShown("menuTab/buttonsGroup/buttons[2]");
                Harness.WaitFor("Yokai Training Material");
                Assert.Equal("\"500\"", Harness.Describe("gvgPointText"));

                BuyShownItem("Yokai Training Material");
                Harness.WaitFor("You bought Yokai Training Material.");

                // The material costs 200 points (500 down to 300), gives one Items[6], and takes
                // no gems.
                Assert.Equal(300, account.Items[13].Amount);
                Assert.Equal(1, account.Items[6].Amount);
                Assert.Equal(0, account.Money);
                // The points text updates after the purchase completes, so it is polled for up to
                // 100.
                Assert.True(Harness.RunUntil(() => Harness.Describe("gvgPointText") == "\"300\"", 100), Harness.Describe("gvgPointText"));
            }
        }

        [Fact]
        public void ItemTheGemsDoNotCoverIsNotBoughtAndLeadsToTheGemShop()
        {
            using (var server = Harness.StartServer(true))
            {
                // 9 gems are one short of the 10 the Stamina Drink costs.
                var account = HomeWith(server, a => a.FreeMoney = 9);
                OpenItemShop();
                BuyShownItem("Stamina Drink");
                Harness.WaitFor("You do not have enough gems. Buy gems?");
                Confirm("You do not have enough gems. Buy gems?");
                // OK on the shortage question leads into the money shop's age question.
                Harness.WaitFor("Age verification");

                // The shortage is detected on the device, so the buy request is never sent and
                // nothing changes on the server.
                Assert.DoesNotContain("shop_item/buy", server.World.RequestLog);
                Assert.Equal(9, account.Money);
                Assert.False(account.Items.ContainsKey(3));
            }
        }

        [Fact]
        public void MoneyPurchaseOverTheAgesMonthlyLimitNeverReachesTheStore()
        {
            using (var server = Harness.StartServer(true))
            {
                // Age 0 to 15 may spend 5000 yen a month; 4950 are spent this month, the 100 gems cost 120.
                HomeWith(server, a => a.PurchaseInfo = new Product.DM.Private.UserPurchasedInfo(server.World.Now, 4950));
                OpenMoneyShop();
                TapWhenShown("ShopMoneySelectParts(Clone)");
                // 4950 + 120 = 5070, which passes the 5000 limit of the age range chosen in
                // OpenMoneyShop.
                Harness.WaitFor("This passes your monthly purchase limit.");

                // The purchase is refused before pre_purchase and before the store is asked:
                // neither the server's log nor the client's log shows it starting.
                Assert.DoesNotContain("shop_money/pre_purchase", server.World.RequestLog);
                Assert.DoesNotContain(Harness.Log(), l => l.StartsWith("[Store] InitiatePurchase"));
            }
        }

        [Fact]
        public void StaminaRefilledWithAnItemGivesItsShareOfTheBar()
        {
            using (var server = Harness.StartServer(true))
            {
                // Two drinks and an empty bar, with StaminaUpdatedAt set to now so nothing
                // recovers beforehand.
                var account = HomeWith(server, a => { a.Items[3] = new Product.DM.Private.UserItem(3, 2, server.World.Now); a.Stamina = 0; a.StaminaUpdatedAt = server.World.Now; });
                OpenStaminaRefill();
                TapWhenShown("itemButton");
                Harness.WaitFor("Use Stamina Drink");
                TapWhenShown("ShopRepairStaminaProductParts(Clone)/buttonGroup/button");
                Confirm("Use Stamina Drink to refill stamina?");
                Harness.WaitFor("Stamina refilled.");

                // The drink's effect_value is 50: half of the 21 of level 1, rounded down.
                Assert.Equal(10, account.CurrentStamina(server.World.Master, server.World.Now));
                // One of the two drinks was used.
                Assert.Equal(1, account.Items[3].Amount);
                Assert.Equal("\"10/21\"", Harness.Describe("staminaText"));
            }
        }

        [Fact]
        public void StaminaAlreadyFullIsNotRefilled()
        {
            using (var server = Harness.StartServer(true))
            {
                // Stamina is not edited here, so a new account's full bar is what gets refused.
                var account = HomeWith(server, a => a.FreeMoney = 10);
                OpenStaminaRefill();
                TapWhenShown("moneyButton");
                // The check happens on the device as soon as the gems choice is tapped, before any
                // cost question.
                Harness.WaitFor("Your stamina is already full.");

                Assert.DoesNotContain("user/repair_stamina", server.World.RequestLog);
                Assert.Equal(10, account.Money);
            }
        }

        [Fact]
        public void CardLimitAtItsMaximumIsNotExpanded()
        {
            using (var server = Harness.StartServer(true))
            {
                // 100 + 20 x 10 = MAX_CARD_LIMIT (300).
                var account = HomeWith(server, a => { a.FreeMoney = 30; a.StudentCardLimitByCount = 20; });
                AskToExpandStudentCards();
                // The refusal comes before any question, so no request is sent and the counter and
                // the 30 gems stay as they were.
                Harness.WaitFor("The card limit is already at its maximum.");

                Assert.DoesNotContain("user/card_limit_expand", server.World.RequestLog);
                Assert.Equal(20, account.StudentCardLimitByCount);
                Assert.Equal(30, account.Money);
            }
        }

        [Fact]
        public void GemShopsLegalLinksAndBackThenGemsBoughtAndSpentShowInTheHistory()
        {
            using (var server = Harness.StartServer(true))
            {
                // Stamina 3 lets the later refill go ahead; the account has no gems until the
                // purchase.
                var account = HomeWith(server, a => { a.Stamina = 3; a.StaminaUpdatedAt = server.World.Now; });
                OpenMoneyShop();
                TapWhenShown("law1Button");
                TapWhenShown("law2Button");
                Assert.Equal(new[] { "law_trade", "law_payment" },
                    Harness.Log().Where(l => l.StartsWith("[OpenURL] ")).Select(l => l.Substring(l.LastIndexOf('/') + 1).Split('.')[0]));
                StoreCall("PayNextPurchase");
                TapWhenShown("ShopMoneySelectParts(Clone)");
                Harness.WaitFor("Purchase complete.");
                // The result popup is closed and the screen's back button taken, so this refill
                // starts from the hub rather than through OpenStaminaRefill.
                TapWhenShown("PopupBaseParts(Clone)/closeButtonGroup/closeButton");
                TapWhenShown("ShopMoneyProductScreen(Clone)/backButtonGroup/backButton");
                Harness.WaitForObject("ShopScreen(Clone)");

                TapWhenShown("staminaRepairButton");
                Harness.WaitFor("Refill stamina");
                RefillStaminaWithFiveGems();
                TapWhenShown("PopupBaseParts(Clone)/closeButtonGroup/closeButton");
                TapWhenShown("HeaderParts(Clone)/menuGroup/menu");
                TapWhenShown("MenuParts(Clone)/moneySummaryGroup/moneySummary");
                // Waiting for the second row means both history entries have been built.
                Harness.WaitForObject("MenuMoneyHistoryParts(Clone)#2");
                // Newest first: the 5 paid gems of the refill, then the 100 bought.
                Assert.Equal(new[] { "\"Used: Stamina refill\"", "\"Got: Paid gems\"" }, Rows("nameText"));
                Assert.Equal(new[] { "\"-5\"", "\"+100\"" }, Rows("amountText"));
                // Trim removes the quotes and spaces around the number: 100 - 5 = 95.
                Assert.Equal("95", Harness.Describe("MenuMoneyHistoryScreen(Clone)/moneyTextGroup/moneyText").Trim('"', ' '));
                // The server keeps the history oldest first, the reverse of the screen's order,
                // and the refill's -5 is taken from paid gems because the account had no free
                // ones.
                Assert.Equal(new[] { (100, Product.DM.MoneyHistoryReason.ShopMoney), (-5, Product.DM.MoneyHistoryReason.RepairStamina) },
                    account.MoneyHistories.Select(h => (h.GoogleMoney, h.MoneyHistoryReason)));
            }
        }

        /// <summary>The texts of the money history's rows, top to bottom.</summary>
        static string[] Rows(string text)
        {
            // A row field is any tree line whose trimmed start is "<text> [". Its value is taken
            // from the first quote to the end of the line, so it keeps Describe's quotes.
            return Harness.Tree().Split('\n').Where(l => l.TrimStart().StartsWith(text + " [")).Select(l => l.Substring(l.IndexOf('"'))).ToArray();
        }

        [Fact]
        public void CardSoldForEnishiPointsShowsItsStatusOnALongTapAndTheShopsBackLeaves()
        {
            using (var server = Harness.StartServer(true))
            {
                Harness.Start();
                Harness.FirstRunToHome();
                OpenItemShop();
                TapWhenShown("menuTab/buttonsGroup/buttons[1]");
                Harness.WaitFor("Student A card");
                // Thirty frames let the tab's list finish building before its products are
                // counted.
                Harness.Frames(30);
                // The number of tree lines that mention ShopItemProductParts(Clone) becomes the
                // #index, so the hold goes to the product with that index.
                var card = Harness.Tree().Split('\n').Count(l => l.Contains("ShopItemProductParts(Clone)"));
                Harness.Hold("ShopItemProductParts(Clone)#" + card + "/cardThumbButtonGroup/cardThumbButton", 40);
                Harness.WaitForObject("CardStatusParts(Clone)");
                Assert.True(Harness.Shows("Student A"));
                TapWhenShown("PopupBaseParts(Clone)/closeButtonGroup/closeButton");
                // The status popup is waited out of the tree before the screen's back button is
                // tapped.
                Assert.True(Harness.RunUntil(() => !Harness.Exists("PopupBaseParts(Clone)"), 300));

                TapWhenShown("ShopItemProductScreen(Clone)/backButtonGroup/backButton");
                Harness.WaitForObject("ShopScreen(Clone)");
                // Back leaves the item shop entirely instead of only closing a tab.
                Assert.False(Harness.Exists("ShopItemProductScreen(Clone)"));
            }
        }
    }
}
