/*
 * Runs the client against a local server to check the dormitory: the room lists, a room's screen,
 * care, gifts, pats and the info menu. A test starts a server and may move its clock with
 * SetAppTime to choose fever or non-fever hours. It creates an account through AccountAtHome,
 * applying any server-side edits, and walks the screens with the small navigation helpers. After
 * each action it waits for the object or text the client shows. It then compares the server's
 * stored account: care points, items, pat counts, read flags and presents.
 */
using System;
using System.Linq;
using GameServer;
using Product.DM;
using Product.DM.Private;
using Xunit;

namespace Product.Tests
{
    /// <summary>Dormitory: room lists, a room, care, gifts, pat, voices, stamps.</summary>
    public class DormitoryTests
    {
        /// <summary>Sets the server's clock to today's <paramref name="hour"/>:<paramref name="minute"/> in the app's time zone.</summary>
        static void SetAppTime(Server server, int hour, int minute)
        {
            // TimeOffset is added to the real clock. Only the offset changes here; the client's
            // own clock is untouched.
            var now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            var local = now + AppConst.AppTzOffset * 3600L;
            // Shifts into the app's zone, cuts back to local midnight, adds the wanted hour and
            // minute, then shifts back to UTC. Example: with an offset of 2 hours and UTC 10:00,
            // local time is 12:00. Asking for 13:00 gives a target of 11:00 UTC.
            var target = local - local % 86400 + hour * 3600 + minute * 60 - AppConst.AppTzOffset * 3600L;
            // The offset is +3600 in that example. It can be negative: asking for 10:00 when the
            // app's clock reads 12:00 gives -7200, because the day is always the current one in
            // the app's zone.
            server.World.TimeOffset = target - now;
        }

        /// <summary>A new account whose first episode (it brings students 1-3 to the dormitory) and
        /// yokai episode (yokai 101) are read, at Home; returns its user id.</summary>
        static int AccountAtHome(Server server, Action<Account> edit = null)
        {
            // The launch data is kept so that the client can start again with it once the server
            // holds the edit.
            var data = Harness.Start();
            Harness.FirstRunToHome();
            var id = server.World.LastAccount.UserId;
            // The story rows are added on the server after the first run. The caller's edit runs
            // last, so it can add items, care info or pat info on top of them.
            server.World.Edit(id, a =>
            {
                a.MainStories.Add(new UserMainStory(1, 1));
                a.MainStories.Add(new UserMainStory(2, 1));
                edit?.Invoke(a);
            });
            // Quitting and starting again with the same data makes the client log in anew through
            // the title and load the edited account.
            Harness.Quit();
            Harness.Start(data);
            Harness.TapTitle();
            Harness.WaitForObject("HeaderParts(Clone)");
            // The extra frames let Home settle before the caller's first tap.
            Harness.Frames(60);
            return id;
        }

        static void ToDormitoryTop()
        {
            // Taps the dormitory button on Home.
            Harness.Tap("dormitoryObjGroup/buttonGroup/button");
            Harness.WaitForObject("DormitoryTopScreen(Clone)");
            Harness.Frames(30);
        }

        /// <summary>Job 1: the dormitory top and both room lists, in a fever hour: fever marks, pat count, rooms in pages, residents.</summary>
        [Fact]
        public void RoomListsShowRoomsResidentsAndFever()
        {
            using (var server = Harness.StartServer(true))
            {
                // 12:30 falls within the fever hours; 13:00 in the next test does not.
                SetAppTime(server, 12, 30);
                AccountAtHome(server);
                ToDormitoryTop();
                Assert.True(Harness.Exists("careFeverObj"));
                // A fresh account has all three of its daily pats left.
                Assert.Equal("\"3/3\"", Harness.Describe("patRemainCount"));

                Harness.Tap("studentButton");
                Harness.WaitForObject("DormitoryRoomListScreen(Clone)");
                Harness.Frames(30);
                // Rooms by column, upper floor first: the first page is 301, 201, 101; 101 holds students 1 and 2.
                var plates = Harness.Texts().Where(t => t.Contains("号室")).ToArray();
                // Each entry is kept from its first quote on, so the plates compare in the quoted
                // form that Describe returns.
                Assert.Equal(new[] { "\"301号室\"", "\"201号室\"", "\"101号室\"" }, plates.Select(t => t.Substring(t.IndexOf('"'))).Take(3).ToArray());
                Assert.True(Harness.Exists("characterParts[0]/iconImage") && Harness.Exists("characterParts[1]/iconImage"));
                Assert.True(Harness.Exists("eventBadge"));

                ToDormitoryTop();
                Harness.Tap("yokaiButton");
                Harness.WaitForObject("YokaiRoomListScreen(Clone)");
                Harness.Frames(30);
                // The yokai list shows yokai 101, whose episode AccountAtHome marks as read.
                Assert.Equal("\"Yokai A\"", Harness.Describe("YokaiRoomListParts(Clone)/partPartsGroup/partParts/characterNameGroup/characterName"));
                Assert.True(Harness.Exists("eventBadge"));
            }
        }

        /// <summary>Outside the fever hours neither the top nor the lists show the fever marks.</summary>
        [Fact]
        public void NoFeverOutsideItsHours()
        {
            using (var server = Harness.StartServer(true))
            {
                SetAppTime(server, 13, 0);
                AccountAtHome(server);
                ToDormitoryTop();
                Assert.False(Harness.Exists("careFeverObj"));
                Assert.True(Harness.Exists("patRemainCount"));
            }
        }

        /// <summary>Job 2: a student's room and a yokai's room: the character, its pose and enter voice; marked read on the server.</summary>
        [Fact]
        public void VisitingARoomShowsTheCharacterAndMarksItRead()
        {
            using (var server = Harness.StartServer(true))
            {
                var id = AccountAtHome(server);
                ToDormitoryTop();
                Harness.Tap("studentButton");
                Harness.WaitForObject("DormitoryRoomListScreen(Clone)");
                Harness.Frames(30);
                // Before the visit, the first resident carries the alert image, and the server has
                // not yet marked it read.
                Assert.True(Harness.Exists("characterParts[0]/alertImageGroup/alertImage"));
                Harness.Tap("characterParts[0]");
                Harness.WaitForObject("DormitoryRoomTopScreen(Clone)");
                Harness.Frames(60);
                Assert.Equal("\"Student A\"", Harness.Describe("roomPlateName"));
                Assert.Equal("\"101号室\"", Harness.Describe("roomPlateNumber"));
                Assert.Contains("pose_101", Harness.Describe("DormitoryCharacterPoseParts(Clone)/poseImageGroup/poseImage"));
                Assert.Contains("[Sound] Play dormitory_enter_001", Harness.Log());
                // Characters is keyed by character id: 1 is the student visited here, 101 the
                // yokai visited below.
                Assert.True(server.World.FindAccount(id).Characters[1].IsRead);

                ToDormitoryTop();
                Harness.Tap("yokaiButton");
                Harness.WaitForObject("YokaiRoomListScreen(Clone)");
                Harness.Frames(30);
                Harness.Tap("YokaiRoomListParts(Clone)");
                Harness.WaitForObject("DormitoryRoomTopScreen(Clone)");
                Harness.Frames(60);
                Assert.Equal("\"Yokai A\"", Harness.Describe("roomPlateName"));
                Assert.True(server.World.FindAccount(id).Characters[101].IsRead);
                // The client log must have no exception line from either visit.
                Assert.DoesNotContain(Harness.Log(), l => l.StartsWith("[Exception]"));
            }
        }

        /// <summary>From Home to the first student's dormitory room.</summary>
        internal static void ToStudentRoom()
        {
            // Starts with the dormitory button, so the caller must be on a screen that shows it,
            // as Home does.
            ToDormitoryTop();
            Harness.Tap("studentButton");
            Harness.WaitForObject("DormitoryRoomListScreen(Clone)");
            Harness.Frames(30);
            Harness.Tap("characterParts[0]");
            Harness.WaitForObject("DormitoryRoomTopScreen(Clone)");
            Harness.Frames(60);
        }

        /// <summary>A room's help; its current tab opens that tab's menu; the room shown alone until a tap; the room's back
        /// returns to the room list, the list's to the dormitory's top.</summary>
        [Fact]
        public void RoomHelpCurrentTabRoomViewAndBackButtons()
        {
            using (var server = Harness.StartServer(true))
            {
                AccountAtHome(server);
                ToStudentRoom();
                Harness.Tap("DormitoryRoomTopScreen(Clone)/infoButtonGroup/infoButton");
                Harness.WaitFor("Care for the resident, give gifts and pat them");
                Harness.Frames(30);
                Harness.Tap("PopupBaseParts(Clone)/closeButtonGroup/closeButton");
                // The help popup must close within the limit after its close button is tapped.
                Assert.True(Harness.RunUntil(() => !Harness.Exists("PopupBaseParts(Clone)"), 300));

                // Tapping the tab that is already current opens its menu again.
                Harness.Tap("menuTab/buttonsGroup/buttons[0]");
                Harness.WaitForObject("DormitoryCareParts(Clone)");
                Harness.Frames(30);

                // Shows the room alone on the Hud; InterceptOnceParts takes the next tap and
                // removes that view.
                Harness.Tap("showRoomButton");
                Harness.WaitForObject("ScreenManager/Hud/BackgroundParts(Clone)");
                Harness.Frames(30);
                Harness.Tap("InterceptOnceParts(Clone)");
                Assert.True(Harness.RunUntil(() => !Harness.Exists("ScreenManager/Hud/BackgroundParts(Clone)"), 60));
                Harness.Frames(30);

                // The room's back button leads to the room list, and the list's back button to the
                // dormitory top.
                Harness.Tap("DormitoryRoomTopScreen(Clone)/backButtonGroup/backButton");
                Harness.WaitForObject("DormitoryRoomListScreen(Clone)");
                Harness.Frames(30);
                Harness.Tap("DormitoryRoomListScreen(Clone)/backButtonGroup/backButton");
                Harness.WaitForObject("DormitoryTopScreen(Clone)");
                Assert.DoesNotContain(Harness.Log(), l => l.StartsWith("[Exception]"));
            }
        }

        /// <summary>Opens the care menu (the room opens on it: another tab, then back).</summary>
        static void OpenCareMenu()
        {
            // The room opens on the care tab, so the gift tab is chosen first and the care tab
            // after it. The test then waits for the care menu that appears.
            Harness.Tap("menuTab/buttonsGroup/buttons[1]");
            Harness.Frames(30);
            Harness.Tap("menuTab/buttonsGroup/buttons[0]");
            Harness.WaitForObject("DormitoryCareParts(Clone)");
            Harness.Frames(60);
        }

        /// <summary>Job 3: care in a fever hour (level up, its reward voice, the care voice), then a care
        /// ticket ends the wait and the next care adds points again; the server's points and items match.</summary>
        [Fact]
        public void CareLevelsUpAndATicketEndsTheWait()
        {
            using (var server = Harness.StartServer(true))
            {
                SetAppTime(server, 12, 30);
                // Item 10 is the care ticket these tests count: two are given, and the menu reads
                // "Tickets: 2".
                var id = AccountAtHome(server, a => Inventory.Give(server.World, a, 10, 2, null));
                ToStudentRoom();
                OpenCareMenu();
                Assert.Equal("\"Tickets: 2\"", Harness.Describe("careTicketText"));

                Harness.Tap("DormitoryCareParts(Clone)/buttonGroup/button");
                Harness.WaitFor("Care level 2!");
                Assert.True(Harness.Shows("New voice: Thanks 1"));
                Assert.Contains("[Sound] Play dormitory_care_1_001", Harness.Log());
                // A fever care adds 50 points: from no care info to 50, which is level 2. The care
                // after the ticket brings it to 100.
                Assert.Equal(50, server.World.FindAccount(id).CareInfos[1].Point);
                Assert.Equal("\"Lv.2\"", Harness.Describe("CarePointGaugeParts(Clone)/lvTextGroup/lvText"));
                Harness.Frames(30);
                Harness.Tap("PopupBaseParts(Clone)/closeButtonGroup/closeButton");
                Assert.True(Harness.RunUntil(() => !Harness.Exists("PopupBaseParts(Clone)"), 300));
                // After a care, the next-care time shows until a ticket ends the wait.
                Assert.True(Harness.Exists("nextAtDialogObj"));

                Harness.Tap("useTicketButton");
                Harness.WaitFor("Use a care ticket to care again now?");
                Harness.Frames(30);
                // buttons[1] confirms the ticket popup, and one ticket is taken on the server.
                Harness.Tap("PopupContentBaseParts(Clone)/buttonRootGroup/buttonRoot/buttonsGroup/buttons[1]");
                Harness.WaitFor("Tickets: 1");
                Assert.Equal(1, server.World.FindAccount(id).Items[10].Amount);
                Harness.Frames(30);

                Harness.Tap("DormitoryCareParts(Clone)/buttonGroup/button");
                // Waits until the server holds the second fever care's 50 points.
                Assert.True(Harness.RunUntil(() => server.World.FindAccount(id).CareInfos[1].Point == 100, 300));
                Assert.DoesNotContain(Harness.Log(), l => l.StartsWith("[Exception]"));
            }
        }

        /// <summary>Outside the fever hours a care gives DORMITORY_CARE_POINT1 (no level up, no reward
        /// popup); a care ticket while care is already possible is refused with its popup and nothing is taken.</summary>
        [Fact]
        public void CareOutsideFeverGivesTheBasePointsAndATicketIsKeptWhenNotNeeded()
        {
            using (var server = Harness.StartServer(true))
            {
                // 18:00 is outside the fever hours.
                SetAppTime(server, 18, 0);
                var id = AccountAtHome(server, a => Inventory.Give(server.World, a, 10, 1, null));
                ToStudentRoom();
                OpenCareMenu();
                Assert.False(Harness.Exists("feverPlateObj"));

                // A ticket used while care is already possible is refused, and the single ticket
                // stays.
                Harness.Tap("useTicketButton");
                Harness.WaitFor("Use a care ticket to care again now?");
                Harness.Frames(30);
                Harness.Tap("PopupContentBaseParts(Clone)/buttonRootGroup/buttonRoot/buttonsGroup/buttons[1]");
                Harness.WaitFor("You can already care.");
                Assert.Equal(1, server.World.FindAccount(id).Items[10].Amount);
                Harness.Frames(30);
                Harness.Tap("PopupBaseParts(Clone)/closeButtonGroup/closeButton");
                Assert.True(Harness.RunUntil(() => !Harness.Exists("PopupBaseParts(Clone)"), 300));

                Harness.Tap("DormitoryCareParts(Clone)/buttonGroup/button");
                Assert.True(Harness.RunUntil(() => server.World.FindAccount(id).CareInfos.ContainsKey(1), 300));
                Harness.Frames(60);
                // A care outside the fever hours adds 10 points from none, which stays level 1, so
                // no reward popup opens.
                Assert.Equal(10, server.World.FindAccount(id).CareInfos[1].Point);
                Assert.False(Harness.Exists("PopupBaseParts(Clone)"));
                Assert.Equal("\"Lv.1\"", Harness.Describe("CarePointGaugeParts(Clone)/lvTextGroup/lvText"));
            }
        }

        /// <summary>Job 3: gifts dropped on the character (points, the items taken), then pats in pat mode
        /// (press and hold until the gauge is full) until a level-up: its reward and voice; the server's points, pats and items match.</summary>
        [Fact]
        public void GiftsAndPatsUntilALevelUp()
        {
            using (var server = Harness.StartServer(true))
            {
                SetAppTime(server, 18, 0);
                var id = AccountAtHome(server, a =>
                {
                    Inventory.Give(server.World, a, 31, 1, null);
                    // The resident starts at 10 points. One item 31 adds 30 to reach 40, and each
                    // pat adds 5, so two pats reach level 2's 50.
                    a.CareInfos[1] = new CharacterCareInfo(1, 10, 0);
                });
                ToStudentRoom();
                OpenGiftMenu();

                DropGift();
                Assert.True(Harness.RunUntil(() => server.World.FindAccount(id).CareInfos[1].Point == 40, 300));
                Harness.Frames(60);
                // The only item 31 is used up, and its entry leaves Items instead of staying at
                // zero.
                Assert.False(server.World.FindAccount(id).Items.ContainsKey(31));
                Assert.Contains("[Sound] Play dormitory_gift_001", Harness.Log());
                // The gift menu closes after the gift is given.
                Assert.False(Harness.Exists("DormitoryGiftParts(Clone)"));

                Harness.Tap("patModeButton");
                Harness.Frames(30);
                // At most four holds; the loop stops as soon as the level-up text shows, which
                // here happens after two pats.
                for (int pats = 1; pats <= 4 && !Harness.Shows("Care level 2!"); pats++)
                {
                    // Each pat holds the pose button until the gauge fills, then lets the result
                    // arrive.
                    Harness.Hold("poseButton", 180);
                    Harness.Frames(60);
                }
                Harness.WaitFor("Care level 2!");
                Assert.True(Harness.Shows("New voice: Thanks 1"));
                Assert.Contains("[Sound] Play pat_last_001", Harness.Log());
                var account = server.World.FindAccount(id);
                Assert.Equal(50, account.CareInfos[1].Point);
                // The server counted exactly the two pats that led to the level-up.
                Assert.Equal(2, account.PatInfo.PatCount);
                Assert.Equal("\"Lv.2\"", Harness.Describe("CarePointGaugeParts(Clone)/lvTextGroup/lvText"));
                Assert.DoesNotContain(Harness.Log(), l => l.StartsWith("[Exception]"));
            }
        }

        /// <summary>
        /// Tab 1 is the gift menu.
        /// </summary>
        static void OpenGiftMenu()
        {
            Harness.Tap("menuTab/buttonsGroup/buttons[1]");
            Harness.WaitForObject("DormitoryGiftParts(Clone)");
            Harness.Frames(30);
        }

        /// <summary>Drags the gift under the finger from the gift menu onto the character.</summary>
        static void DropGift() { Harness.Drop("DormitoryRoomGiftMenuParts(Clone)", "giftDropArea"); }

        /// <summary>Opens the info menu of the room (a tab of its own).</summary>
        static void OpenInfoMenu()
        {
            // Tab 2 is the info menu.
            Harness.Tap("menuTab/buttonsGroup/buttons[2]");
            Harness.WaitForObject("DormitoryRoomInfoMenuParts(Clone)");
            Harness.Frames(30);
        }

        /// <summary>
        /// Info menu buttons differ only by their #n suffix: 1 profile, 2 album, 3 voices, 4
        /// stamps, 5 story.
        /// </summary>
        static string InfoButton(int n) { return "DormitoryMenuParts(Clone)#" + n + "/buttonGroup/button"; }

        /// <summary>Job 4: the info menu: the character's profile, the voices unlocked by the care level played, the character's stamps,
        /// its album and its story list.</summary>
        [Fact]
        public void InfoMenuPlaysVoicesAndShowsStampsAlbumAndStories()
        {
            using (var server = Harness.StartServer(true))
            {
                // 60 points is above level 2's 50, so the level 2 voice "Thanks 1" is already
                // unlocked.
                AccountAtHome(server, a => a.CareInfos[1] = new CharacterCareInfo(1, 60, 0));
                ToStudentRoom();
                OpenInfoMenu();
                Assert.True(Harness.Shows("Voices") && Harness.Shows("Stamps") && Harness.Shows("Album") && Harness.Shows("Story"));

                Harness.Tap(InfoButton(1));
                Harness.WaitForObject("CharacterProfileParts(Clone)");
                Harness.Frames(30);
                Assert.Equal("\"Student A\"", Harness.Describe("CharacterProfileParts(Clone)/characterNameGroup/characterName"));
                // The profile's sixth title and data rows hold the room and its number.
                Assert.Equal("\"Room\"", Harness.Describe("CharacterProfileParts(Clone)/titleGroup/title[5]"));
                Assert.Equal("\"101\"", Harness.Describe("CharacterProfileParts(Clone)/dataGroup/data[5]"));
                Harness.Tap("PopupBaseParts(Clone)/closeButtonGroup/closeButton");
                Assert.True(Harness.RunUntil(() => !Harness.Exists("CharacterProfileParts(Clone)"), 300));
                Harness.Frames(30);

                Harness.Tap(InfoButton(3));
                Harness.WaitForObject("DormitoryVoiceParts(Clone)#2");
                Harness.Frames(30);
                Assert.Equal("\"Thanks 1\"", Harness.Describe("DormitoryVoiceParts(Clone)#2/voiceNameGroup/voiceName"));
                Harness.Tap("DormitoryVoiceParts(Clone)#2/voiceButtonGroup/voiceButton");
                Harness.Frames(10);
                // The voice button's sound must be the very last line logged.
                Assert.Equal("[Sound] Play reward_002", Harness.Log().Last());
                Assert.True(Harness.Shows("Reward voice 2 of 1."));
                Harness.Tap("DormitoryRoomVoiceMenuParts(Clone)/closeButtonGroup/closeButton");
                Assert.True(Harness.RunUntil(() => !Harness.Exists("DormitoryRoomVoiceMenuParts(Clone)"), 300));
                Harness.Frames(30);

                Harness.Tap(InfoButton(4));
                Harness.WaitForObject("DormitoryStampParts(Clone)");
                Harness.Frames(30);
                Assert.Contains("n_00001", Harness.Describe("DormitoryStampParts(Clone)#1/buttonImageGroup/buttonImage"));
                Assert.Contains("n_00002", Harness.Describe("DormitoryStampParts(Clone)#2/buttonImageGroup/buttonImage"));
                Harness.Tap("DormitoryRoomStampMenuParts(Clone)/closeButtonGroup/closeButton");
                Assert.True(Harness.RunUntil(() => !Harness.Exists("DormitoryRoomStampMenuParts(Clone)"), 300));
                Harness.Frames(30);

                Harness.Tap(InfoButton(2));
                Harness.WaitForObject("AlbumScreen(Clone)/cardListGroup/cardList/AlbumGridParts(Clone)");
                Harness.Frames(60);

                // The album replaced the room screen, so the room is reached again through the
                // dormitory before the story list opens.
                ToStudentRoom();
                OpenInfoMenu();
                Harness.Tap(InfoButton(5));
                Harness.WaitForObject("StoryListScreen(Clone)");
                Harness.WaitFor("After School");
                Assert.DoesNotContain(Harness.Log(), l => l.StartsWith("[Exception]"));
            }
        }

        /// <summary>A character's gift list holds the common gifts and its own, not another character's; with
        /// the amount toggle off a drop gives one at a time, and only that one is taken.</summary>
        [Fact]
        public void GiftListHoldsTheCharactersOwnGiftsAndTheToggleGivesOne()
        {
            using (var server = Harness.StartServer(true))
            {
                var id = AccountAtHome(server, a =>
                {
                    // Three of item 32 and one of item 33 are given. Only item 32 belongs in this
                    // character's list.
                    Inventory.Give(server.World, a, 32, 3, null);
                    Inventory.Give(server.World, a, 33, 1, null);
                });
                ToStudentRoom();
                OpenGiftMenu();
                // Exactly one gift part shows, and it is item 32, so item 33 is left out.
                Assert.Single(Harness.Tree().Split('\n'), l => l.Contains("DormitoryGiftParts(Clone)"));
                Assert.Contains("item_00032", Harness.Describe("DormitoryGiftParts(Clone)/giftImageGroup/giftImage"));

                // Turns the amount toggle off, so that a drop gives a single item.
                Harness.Tap("amountToggle");
                DropGift();
                Assert.True(Harness.RunUntil(() => server.World.FindAccount(id).CareInfos.ContainsKey(1), 300));
                // One item 32 is worth 60 points from none. Only one of the three is taken, and
                // item 33 is untouched.
                Assert.Equal(60, server.World.FindAccount(id).CareInfos[1].Point);
                Assert.Equal(2, server.World.FindAccount(id).Items[32].Amount);
                Assert.Equal(1, server.World.FindAccount(id).Items[33].Amount);
            }
        }

        /// <summary>Pats are counted by the day, days changing at DORMITORY_PAT_RESET_HOUR: three pats of last
        /// night (before 4:00) leave today's three; after them a full gauge sends nothing and adds no points.</summary>
        [Fact]
        public void PatsStopAtTheDailyLimitCountedFromTheResetHour()
        {
            using (var server = Harness.StartServer(true))
            {
                // With the app's clock at 10:00, the pats placed seven hours earlier fall at
                // 03:00, before the 4:00 reset.
                SetAppTime(server, 10, 0);
                var lastNight = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + server.World.TimeOffset - 7 * 3600;
                // Three pats dated last night count for the previous day, so today's three remain.
                var id = AccountAtHome(server, a => a.PatInfo = new PatInfo(3, lastNight));
                ToDormitoryTop();
                Assert.Equal("\"3/3\"", Harness.Describe("patRemainCount"));
                ToStudentRoom();
                Harness.Tap("patModeButton");
                Harness.Frames(30);
                // Four holds are made against a daily limit of three.
                for (int i = 0; i < 4; i++)
                {
                    Harness.Hold("poseButton", 180);
                    Harness.Frames(90);
                }
                var account = server.World.FindAccount(id);
                Assert.Equal(3, account.PatInfo.PatCount);
                // Each pat adds 5 points, so three counted pats give 15, and the fourth adds none.
                Assert.Equal(3 * 5, account.CareInfos[1].Point);
                Assert.DoesNotContain(Harness.Log(), l => l.StartsWith("[Exception]"));
            }
        }

        /// <summary>A gift that reaches the top care level sends that level's items to the present box; at the
        /// top level a gift asks first (cancel keeps the gift, OK gives it).</summary>
        [Fact]
        public void GiftToTheTopLevelSendsItsRewardToThePresentBoxAndThenAsksFirst()
        {
            using (var server = Harness.StartServer(true))
            {
                var id = AccountAtHome(server, a =>
                {
                    Inventory.Give(server.World, a, 31, 3, null);
                    // 2240 plus one item 31 (30 points) gives 2270, which reaches level 10, the
                    // top.
                    a.CareInfos[1] = new CharacterCareInfo(1, 2240, 0);
                });
                ToStudentRoom();
                OpenGiftMenu();
                // The toggle is turned off so that each drop gives one item 31.
                Harness.Tap("amountToggle");
                DropGift();
                Harness.WaitFor("Care level 10!");
                Assert.Equal(2270, server.World.FindAccount(id).CareInfos[1].Point);
                // Level 10's reward goes to the present box once, as 30 of item 1 with the care
                // level-up reason.
                Assert.Single(server.World.FindAccount(id).PresentBox, p => p.ItemMId == 1 && p.Amount == 30 && p.Reason == (int)ItemHistoryReason.DormitoryCareLvUp);
                Harness.Frames(30);
                Harness.Tap("PopupBaseParts(Clone)/closeButtonGroup/closeButton");
                Assert.True(Harness.RunUntil(() => !Harness.Exists("PopupBaseParts(Clone)"), 300));
                // At the top level the room shows the limit warning.
                Assert.True(Harness.Exists("warningLimitObj"));

                DropGift();
                Harness.WaitFor("The care level is at its top.");
                Harness.Frames(30);
                // buttons[0] cancels the gift, and item 31 stays at 2.
                Harness.Tap("PopupContentBaseParts(Clone)/buttonRootGroup/buttonRoot/buttonsGroup/buttons[0]");
                Assert.True(Harness.RunUntil(() => !Harness.Exists("PopupBaseParts(Clone)"), 300));
                Assert.Equal(2, server.World.FindAccount(id).Items[31].Amount);

                DropGift();
                Harness.WaitFor("The care level is at its top.");
                Harness.Frames(30);
                // buttons[1] gives the gift: item 31 drops to 1, and the points still rise by 30
                // to 2300, past the top.
                Harness.Tap("PopupContentBaseParts(Clone)/buttonRootGroup/buttonRoot/buttonsGroup/buttons[1]");
                Assert.True(Harness.RunUntil(() => server.World.FindAccount(id).Items[31].Amount == 1, 300));
                Assert.Equal(2300, server.World.FindAccount(id).CareInfos[1].Point);
            }
        }
    }
}
