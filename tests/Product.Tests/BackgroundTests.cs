/*
 * Runs the game client through the harness against a local game server and checks work done
 * without the player: analytics and crash-log calls in the client log, chat fetches in the
 * server's request log, and the popups for errors the server answers. Each test disposes its
 * server even when an assertion fails. Most tests reach Home through ToHome, then change the
 * server's state and wait for the client to react.
 */
using System.IO;
using System.Linq;
using GameServer;
using Xunit;

namespace Product.Tests
{
    /// <summary>What runs without the player: analytics, crash log, pollers, and the connection errors the server can answer.</summary>
    public class BackgroundTests
    {
        /// <summary>The master data with the footer's chat poller polling every second.</summary>
        static string FastPollingMaster()
        {
            // The copy goes to a fixed temp file that is rewritten on every call. The replacement
            // must match the master row's text exactly, so that an interval of 30 becomes 1.
            var path = Path.Combine(Path.GetTempPath(), "master-fast-poll.sql");
            File.WriteAllText(path, File.ReadAllText(GameServerHost.FindMasterSql())
                .Replace("('FOOTER_CHAT_POLLING_INTERVAL', '30', 1)", "('FOOTER_CHAT_POLLING_INTERVAL', '1', 1)"));
            return path;
        }

        /// <summary>The master data of a new version (and the fast-polling footer).</summary>
        static string NextVersionMaster()
        {
            var path = Path.Combine(Path.GetTempPath(), "master-next-version.sql");
            // Builds on the fast-polling copy, so the client still polls every second, and raises
            // the m_version row from 1 to 2. The search text includes the file's newline and
            // indentation.
            File.WriteAllText(path, File.ReadAllText(FastPollingMaster()).Replace("INSERT INTO m_version (version) VALUES\n    (1);", "INSERT INTO m_version (version) VALUES\n    (2);"));
            return path;
        }

        static void ToHome(Server server)
        {
            // Clears the host's log and lets new accounts skip the tutorial, so that
            // FirstRunToHome lands on Home.
            GameServerHost.Log = null;
            server.World.NewAccountsEndTutorial = true;
            Harness.Start();
            Harness.FirstRunToHome();
        }

        [Fact]
        public void AnalyticsAndCrashLogFollowTheAccount()
        {
            using (var server = GameServerHost.Start())
            {
                server.World.NewAccountsEndTutorial = true;
                ToHome(server);
                var log = Harness.Log();
                // The one account created must appear in the client log as an install call, a
                // creation event and the crash logger's user id.
                Assert.Contains("[Android] co.cyberz.fox.support.unity.Fox.trackInstall()", log);
                Assert.Contains(log, l => l.Contains("FoxEvent(\"_create_account\""));
                Assert.Contains("[LogNCrash] SetUserId " + server.World.Accounts.Single().UserId, log);

                // Session tracks are counted before the pause; one pause and resume must add
                // exactly one.
                var sessions = Harness.Log().Count(l => l.EndsWith("Fox.trackSession()"));
                Harness.Pause(true);
                Harness.Pause(false);
                Assert.Equal(sessions + 1, Harness.Log().Count(l => l.EndsWith("Fox.trackSession()")));
            }
        }

        [Fact]
        public void PollersRunAfterLoginAndStopOnRestart()
        {
            using (var server = GameServerHost.Start(FastPollingMaster()))
            {
                server.World.NewAccountsEndTutorial = true;
                ToHome(server);
                Assert.True(Harness.RunUntil(() => server.World.RequestLog.Count(p => p == "chat/fetch") >= 3, 6000));

                server.World.MaintenanceMessage = "Back soon";
                Harness.WaitFor("Back soon");
                Harness.Tap("buttons[0]");
                // The short run lets a request already under way land before counting; the longer
                // run after it must add no fetch at all.
                Harness.RunUntil(() => false, 100);
                var polls = server.World.RequestLog.Count(p => p == "chat/fetch");
                Harness.RunUntil(() => false, 3000);
                Assert.Equal(polls, server.World.RequestLog.Count(p => p == "chat/fetch"));
            }
        }

        [Fact]
        public void ErrorsTheServerAnswersShowTheirPopupAndRestart()
        {
            using (var server = GameServerHost.Start(FastPollingMaster()))
            {
                server.World.NewAccountsEndTutorial = true;
                ToHome(server);
                var account = server.World.Accounts.Single();
                // With the stored token changed, the client's next request, such as a chat poll,
                // is answered as expired.
                server.World.Edit(account.UserId, a => a.AccessToken = "expired");
                Harness.WaitFor("Session expired");
                Harness.Tap("buttons[0]");
                Harness.WaitForObject("OpeningScreen(Clone)");

                server.World.AppVersion = "99.0.0";
                Harness.TapTitle();
                Harness.WaitFor("Update required");
                Harness.Tap("buttons[0]");
                Assert.Contains(Harness.Log(), l => l.StartsWith("[OpenURL] " + server.World.AndroidStoreUrl));
            }
        }

        [Fact]
        public void NewMasterDataOnTheServerShowsTheDataUpdatePopup()
        {
            // The first server is disposed before the second starts, even if reaching Home fails.
            var server = GameServerHost.Start(FastPollingMaster());
            try
            {
                ToHome(server);
            }
            finally
            {
                server.Dispose();
            }
            // The client keeps running across both servers; its next poll meets master version 2,
            // and accepting the popup returns to the opening screen.
            using (var updated = GameServerHost.Start(NextVersionMaster()))
            {
                Harness.WaitFor("Data update");
                Harness.Tap("buttons[0]");
                Harness.WaitForObject("OpeningScreen(Clone)");
            }
        }
    }
}
