using System.Linq;
using GameServer;
using Xunit;

namespace Product.Tests
{
    /// <summary>The way in: Opening, Title, account, Loading, Home, against the server stand-in.</summary>
    public class WayInTests
    {
        [Fact]
        public void NewAccountIsCreatedAndReachesHome()
        {
            using (var server = Harness.StartServer(true))
            {
                Harness.Start();
                Harness.FirstRunToHome();

                var account = server.World.Accounts.Single();
                Assert.Equal(new[] { "account/startup", "account/login" }, server.World.RequestLog.Where(p => p.StartsWith("account/s") || p.StartsWith("account/l")));
                Assert.Equal("\"" + account.Level + "\"", Harness.Describe("levelText"));
                Assert.Equal("\"" + account.Stamina + "/21\"", Harness.Describe("staminaText"));
            }
        }

        [Fact]
        public void StoredAccountLogsInWithoutStartup()
        {
            using (var server = Harness.StartServer(true))
            {
                var data = Harness.Start();
                Harness.FirstRunToHome();
                Harness.Quit();
                server.World.RequestLog.Clear();

                Harness.Start(data);
                Harness.TapTitle();
                Harness.WaitForObject("HeaderParts(Clone)");
                Assert.Single(server.World.Accounts);
                Assert.Contains("account/login", server.World.RequestLog);
                Assert.DoesNotContain("account/startup", server.World.RequestLog);
            }
        }

        [Fact]
        public void WrongSecretIsRefusedWithTheErrorPopup()
        {
            using (var server = Harness.StartServer(true))
            {
                var data = Harness.Start();
                Harness.FirstRunToHome();
                Harness.Quit();
                var account = server.World.Accounts.Single();
                server.World.Edit(account.UserId, a => a.Secret = "not-the-secret");

                Harness.Start(data);
                Harness.TapTitle();
                Harness.WaitFor("System error");
                Assert.False(Harness.Exists("HeaderParts(Clone)"));
            }
        }
    }
}
