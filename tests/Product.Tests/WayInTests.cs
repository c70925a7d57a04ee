/*
 * End-to-end tests drive the game client through Harness against an in-process server, whose World
 * exposes its accounts and a log of request paths, and then assert on that server state, on the
 * client's log or on files it stored. Each test opens the server in a using block, so it is
 * disposed when the test ends even after a failed assertion. Start returns the client's data
 * directory. Passing that directory back to a later Start after Quit acts as the same device,
 * while a bare Start acts as a fresh one. TapShown and Close wrap the wait, settle and tap steps
 * that every popup needs.
 */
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
                // The prefix filter keeps only the startup and login calls, so the assertion
                // requires exactly these two, startup before login, with no repeats.
                Assert.Equal(new[] { "account/startup", "account/login" }, server.World.RequestLog.Where(p => p.StartsWith("account/s") || p.StartsWith("account/l")));
                // Describe returns the text in quotes, so the expected value is wrapped the same
                // way, e.g. level 1 must read "1".
                Assert.Equal("\"" + account.Level + "\"", Harness.Describe("levelText"));
                // Stamina is shown as current over a fixed 21, so 15 must read "15/21".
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
                // Clearing here leaves only the second launch's requests for the asserts below.
                server.World.RequestLog.Clear();

                // Reusing the first run's directory brings back the stored account, so the client
                // logs in directly instead of calling startup.
                Harness.Start(data);
                Harness.TapTitle();
                Harness.WaitForObject("HeaderParts(Clone)");
                // A second account would mean the stored one was ignored.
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
                // Only the server's copy of the secret changes, so the device still sends the old
                // one and the login must fail.
                server.World.Edit(account.UserId, a => a.Secret = "not-the-secret");

                Harness.Start(data);
                Harness.TapTitle();
                Harness.WaitFor("System error");
                // The header belongs to Home, so its absence shows the refused login stopped the
                // way in.
                Assert.False(Harness.Exists("HeaderParts(Clone)"));
            }
        }

        /// <summary>Waits out the last tap's button lock (0.1 s) and the popup's opening, and taps <paramref name="path"/>.</summary>
        static void TapShown(string path)
        {
            Harness.WaitForObject(path);
            // Existence alone does not mean the object accepts taps yet; the fixed 30 frames cover
            // the lock and the opening.
            Harness.Frames(30);
            Harness.Tap(path);
        }

        const string PopupOk = "PopupBaseParts(Clone)/rootGroup/root/PopupContentBaseParts(Clone)/buttonRootGroup/buttonRoot/buttonsGroup/buttons[1]";

        /// <summary>Closes the popup at <paramref name="popup"/> with its close button and waits for it to go.</summary>
        static void Close(string popup)
        {
            TapShown(popup + "/closeButtonGroup/closeButton");
            // RunUntil gives up after the 300 limit, and the failure message carries the object
            // tree for diagnosis.
            Assert.True(Harness.RunUntil(() => !Harness.Exists(popup), 300), Harness.Tree());
        }

        [Fact]
        public void TermsLinkOpensTheTermsAndTheTitleKeepsSettingsAndClearsTheCache()
        {
            using (var server = Harness.StartServer(true))
            {
                var data = Harness.Start();
                TapShown("showTermOfUseButton");
                // The link goes out through the logged OpenURL call and not through an in-game
                // screen, so the log is the only evidence.
                Assert.Contains(Harness.Log(), l => l.StartsWith("[OpenURL] ") && l.Contains("terms_of_use.html"));
                // Tapping buttons[1] on the terms prompt accepts the terms and is the same step
                // the later tests take.
                TapShown("buttons[1]");
                Harness.TapTitle();
                Harness.WaitFor("Download");
                // On the "Download" prompt, buttons[1] starts the download that has to finish
                // before Home.
                Harness.Tap("buttons[1]");
                Harness.WaitForObject("HeaderParts(Clone)");
                Harness.Quit();

                // The title's settings: the BGM slider to the left end is kept on the device.
                Harness.Start(data);
                Harness.WaitFor("Ver. ");
                TapShown("settingsButton");
                Harness.WaitForObject("bgmSlider");
                // A drag of -2000 overshoots any slider width, so the value clamps at its left
                // end.
                Harness.Drag("bgmSlider", -2000, 0);
                Close("PopupBaseParts(Clone)");
                var prefs = System.Text.Json.JsonSerializer.Deserialize<System.Collections.Generic.Dictionary<string, string>>(System.IO.File.ReadAllText(System.IO.Path.Combine(data, "playerprefs.json")));
                // Prefs are keyed by the enum's integer value written as a string, and the stored
                // volume must be "0".
                Assert.Equal("0", prefs[((int)Product.PlayerPrefsKeys.SoundVolumeBgm).ToString()]);

                // Clearing the cache restarts the game, which then downloads the bundles again before Home.
                TapShown("cacheClearButton");
                Harness.WaitFor("Delete the downloaded data");
                TapShown(PopupOk);
                // The opening screen coming back shows the game restarted after the confirmation.
                Harness.WaitForObject("OpeningScreen(Clone)");
                Harness.TapTitle();
                // LoadingScene appearing before Home shows the bundles were fetched again after
                // the cache was cleared.
                Harness.WaitForObject("LoadingScene");
                Harness.WaitForObject("HeaderParts(Clone)");
            }
        }

        [Fact]
        public void SupportFromTheTitleListsHelpAndFaqMailsEachInquiryAndGoesBack()
        {
            using (var server = Harness.StartServer(true))
            {
                Harness.Start();
                // No data directory is passed, so the terms prompt appears first and must be
                // accepted before the title buttons.
                Harness.WaitForObject("TermsOfUseParts(Clone)");
                Harness.Tap("buttons[1]");
                Harness.WaitFor("Ver. ");
                TapShown("contactButton");
                Harness.WaitForLoaded("SupportScreen(Clone)");

                TapShown("SupportScreen(Clone)/helpGroup/help");
                Harness.WaitFor("Stamina");
                TapShown("HelpListCellParts(Clone)/cellButtonGroup/cellButton");
                Harness.WaitFor("Quests use stamina.");
                Close("PopupBaseParts(Clone)");
                Close("HelpListParts(Clone)");
                TapShown("SupportScreen(Clone)/faqGroup/faq");
                Harness.WaitFor("Moving to a new device");
                Close("HelpListParts(Clone)");

                // Each inquiry kind opens a mail to support with its subject; no player yet on this device.
                TapShown("SupportScreen(Clone)/inquiryGroup/inquiry");
                // The order here must match the expected subjects below, since mails are compared
                // in log order.
                foreach (var kind in new[] { "bugReport", "demandReport", "chargeReport", "dataRecoverReport", "otherReport" })
                {
                    TapShown("InquiryParts(Clone)/" + kind + "Group/" + kind);
                }
                var mails = Harness.Log().Where(l => l.StartsWith("[OpenURL] mailto:support@example.com?subject=")).ToArray();
                Assert.Equal(new[] { "Bug%20report", "Opinions%20and%20requests", "Purchase%20problem", "Data%20recovery", "Other%20inquiry" },
                    mails.Select(l => l.Split("subject=")[1].Split('&')[0]));
                // No account exists on this device yet, so every mail carries the "----"
                // placeholder in the encoded "Player ID: ----" line.
                Assert.All(mails, l => Assert.Contains("Player%20ID%3A%20----", l));
                Close("PopupBaseParts(Clone)");

                TapShown("SupportScreen(Clone)/notificationGroup/notification");
                Close("NotificationListParts(Clone)");
                TapShown("SupportScreen(Clone)/easyTutorialGroup/easyTutorial");
                Harness.WaitForObject("SupportEasyTutorialButtonParts(Clone)");
                Close("SupportEasyTutorialParts(Clone)");

                TapShown("SupportScreen(Clone)/backGroup/back");
                Harness.WaitForLoaded("TitleScreen(Clone)");
                Assert.False(Harness.Exists("SupportScreen(Clone)"));
            }
        }

        [Fact]
        public void DeviceLinkCodeIssuedOnOneDeviceTakesTheAccountOverOnAnotherFromTheTitle()
        {
            using (var server = Harness.StartServer(true))
            {
                Harness.Start();
                Harness.FirstRunToHome();
                // The easy tutorial and the login bonus cover Home, so both are closed before the
                // menu can be tapped.
                Harness.CloseEasyTutorial();
                HomeTests.CloseLoginBonus();
                var account = server.World.Accounts.Single();
                TapShown("HeaderParts(Clone)/menuGroup/menu");
                TapShown("MenuParts(Clone)/deviceLinkGroup/deviceLink");
                TapShown("createCodeButton");
                Harness.WaitForLoaded("DeviceLinkCodeShowScreen(Clone)");
                // The code is read from the server's own account object, which is checked again
                // after the takeover.
                var code = account.DeviceLinkCode;
                Assert.Matches("^[0-9]{8}$", code);
                Assert.Equal("\"" + code + "\"", Harness.Describe("deviceLinkCodeText"));
                // The screen shows both the player ID and the code, the two values the other
                // device needs.
                Assert.Equal("\"" + account.UserId + "\"", Harness.Describe("userIdText"));
                TapShown("DeviceLinkCodeShowScreen(Clone)/backButtonGroup/backButton");
                Harness.WaitForLoaded("DeviceLinkScreen(Clone)");
                Harness.Quit();

                // A second device: the data transfer of the title, whose back returns to it.
                Harness.Start();
                Harness.WaitForObject("TermsOfUseParts(Clone)");
                Harness.Tap("buttons[1]");
                Harness.WaitFor("Ver. ");
                TapShown("dataTransferButton");
                TapShown("deviceLinkContent/backButtonGroup/backButton");
                Harness.WaitForLoaded("TitleScreen(Clone)");
                TapShown("dataTransferButton");
                Harness.WaitForLoaded("DeviceLinkScreen(Clone)");
                Harness.Type("userIdInput", account.UserId.ToString());
                // The wrong code is chosen so that it always differs from the issued one.
                Harness.Type("deviceLinkCodeInput", code == "00000000" ? "11111111" : "00000000");
                TapShown("linkDeviceButton");
                Harness.WaitFor("The player ID or the code is wrong.");
                Close("PopupBaseParts(Clone)");

                // Only the code field is retyped, because the player ID entered earlier is kept.
                Harness.Type("deviceLinkCodeInput", code);
                TapShown("linkDeviceButton");
                Harness.WaitFor("The data was transferred.");
                Close("PopupBaseParts(Clone)");
                // The game restarts and logs in as the account taken over; the code served once.
                Harness.TapTitle();
                Harness.WaitForObject("HeaderParts(Clone)");
                Assert.Single(server.World.Accounts);
                // This log line proves the restarted client signed in as the account that was
                // taken over.
                Assert.Contains("[LogNCrash] SetUserId " + account.UserId, Harness.Log());
                // The server clears the code once it has been used, so it cannot move the account
                // again.
                Assert.Null(account.DeviceLinkCode);
            }
        }
    }
}
