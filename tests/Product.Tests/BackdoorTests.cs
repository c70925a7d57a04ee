/*
 * Changes a server account through the game's debug-only BackdoorDM methods and checks each change
 * on the server. The test starts a server and the game, reaches home with the tutorial skipped,
 * then calls each method by reflection on the game's own Product assembly. Each call runs frames
 * until the method's callback fires, so every request has reached the server before the next call
 * and before the asserts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Loader;
using GameServer;
using Product.DM;
using Xunit;

namespace Product.Tests
{
    /// <summary>The testers' backdoor (BackdoorDM, DEBUG builds): nothing on screen calls it, so it is called as a tester's code would, inside the game.</summary>
    public class BackdoorTests
    {
        /// <summary>Calls Product.DM.BackdoorDM.<paramref name="method"/> in the game's load context with a callback, and runs frames until it has run.</summary>
        static void Backdoor(string method, params object[] args)
        {
            // The game runs in its own load context, so the Product assembly is taken from a
            // non-default context; Last picks the last match if there are several.
            var product = AssemblyLoadContext.All.Where(c => c != AssemblyLoadContext.Default)
                .SelectMany(c => c.Assemblies).Last(a => a.GetName().Name == "Product");
            var called = false;
            // The completion callback is appended after the given arguments, so each BackdoorDM
            // method called here must take an Action last.
            product.GetType("Product.DM.BackdoorDM").GetMethod(method)
                .Invoke(null, args.Concat(new object[] { (Action)(() => called = true) }).ToArray());
            Assert.True(Harness.RunUntil(() => called, 600), method + " did not call back");
        }

        [Fact]
        public void DebugCallsChangeTheServersState()
        {
            using (var server = GameServerHost.Start())
            {
                GameServerHost.Log = null;
                server.World.NewAccountsEndTutorial = true;
                Harness.Start();
                Harness.FirstRunToHome();
                // Single: the first run has created exactly one account.
                var a = server.World.Accounts.Single();
                int money = a.Money, coin = a.Coin;

                Backdoor("SendAddVirtualMoney", 300);
                Backdoor("SendAddCoin", 5000);
                Backdoor("UpdateUserLv", 3);
                Backdoor("UpdateStaminaByTargeRate", 50);
                Backdoor("SendPresent", new List<int> { 3, 5 }, new List<int> { 2, 1 });

                Assert.Equal(money + 300, a.Money);
                Assert.Equal(coin + 5000, a.Coin);
                Assert.Equal(3, a.Level);
                // The stamina call at rate 50 is checked as half the level-3 maximum, using
                // integer division, so a maximum of 41 would give 20.
                Assert.Equal(server.World.Master.MaxStamina(3) / 2, a.Stamina);
                // Only presents with the Debug reason are compared, ordered by item id, so the two
                // lists sent at the SendPresent call pair up by position: item 3 ×2, item 5 ×1.
                Assert.Equal(new[] { (3, 2), (5, 1) }, a.PresentBox.Where(p => p.Reason == (int)ItemHistoryReason.Debug)
                    .OrderBy(p => p.ItemMId).Select(p => (p.ItemMId, p.Amount)));
            }
        }
    }
}
