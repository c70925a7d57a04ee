// Stand-in for the game's server: the whole server state, in memory, and the hooks tests use to
// look at it and change it. Handlers run under Lock; every hook takes it too.
using System;
using System.Collections.Generic;
using System.Linq;
using Product.DM;
using Product.DM.Private;

namespace GameServer
{
    public sealed class World
    {
        public readonly object Lock = new object();
        public MasterData Master { get; }

        readonly Dictionary<int, Account> accounts = new Dictionary<int, Account>();
        int nextUserId = 100001;
        long nextCardId = 1;
        long nextPresentId = 1;
        int nextNotificationId = 1;

        public World(MasterData master)
        {
            Master = master;
            // The operator's content at start: one Home banner, opening a notice when tapped.
            var welcome = new Notification(0, NotificationType.Event, "Welcome", "Thank you for playing. New stories and events are on their way.",
                "banner|home_banner_001", BannerTransitionType.None, 0, Now - 60, 4102444800);
            HomeBanners.Add(new HomeBanner(1, 1, "banner|home_banner_001", welcome, HomeBannerConditionType.None, "", Now - 60, 4102444800));
        }

        // ---------------------------------------------------------------- settings (hooks)

        /// <summary>Seconds added to the wall clock: the server's "now" (unix seconds) is UtcNow + TimeOffset.</summary>
        public long TimeOffset;
        public long Now => DateTimeOffset.UtcNow.ToUnixTimeSeconds() + TimeOffset;

        /// <summary>While set, every API call answers ConnectError.Maintenance with this message.</summary>
        public string MaintenanceMessage;

        /// <summary>The app version the server requires: an older client gets ConnectError.ForceUpdate.
        /// Sent as MasterVersionResponse.app_version.</summary>
        public string AppVersion = AppConst.AppVersion;
        public string AndroidStoreUrl = "https://play.google.com/store/apps/details?id=com.example.game";
        public string IosStoreUrl = "https://apps.apple.com/app/id000000000";

        /// <summary>Whether account/startup creates an account whose tutorial is over (its tutorial
        /// stories read, its tutorial quest cleared), so login goes on to Home. False: the client
        /// goes into the tutorial.</summary>
        public bool NewAccountsEndTutorial = false;

        /// <summary>Easy tutorials that new accounts have ended already (a test's setting; none by default).</summary>
        public readonly HashSet<EasyTutorialType> NewAccountsEndedEasyTutorials = new HashSet<EasyTutorialType>();

        /// <summary>Store orders (Google orderId) whose money was granted: each is granted once.</summary>
        public readonly HashSet<string> GrantedOrders = new HashSet<string>();

        /// <summary>Every API path handled, in order ("account/login", ...); read by tests while the server answers.</summary>
        public readonly System.Collections.Concurrent.ConcurrentQueue<string> RequestLog = new System.Collections.Concurrent.ConcurrentQueue<string>();

        /// <summary>The gacha's draws (gacha/execute): a test may replace it with a seeded one.</summary>
        public Random GachaRandom = new Random();

        // ---------------------------------------------------------------- notices

        /// <summary>Notices (notification/get), newest first.</summary>
        public readonly List<Notification> Notifications = new List<Notification>();
        public readonly List<HomeBanner> HomeBanners = new List<HomeBanner>();

        public Notification AddNotification(string title, string description, NotificationType type = NotificationType.Important,
            string bannerAssetPath = "", long? startAt = null, long endAt = 4102444800, BannerTransitionType transition = BannerTransitionType.None)
        {
            lock (Lock)
            {
                // The banner's move stays open as long as the notice.
                var n = new Notification(nextNotificationId++, type, title, description, bannerAssetPath ?? "", transition, endAt, startAt ?? Now - 1, endAt);
                Notifications.Insert(0, n);
                return n;
            }
        }

        // ---------------------------------------------------------------- guilds

        /// <summary>Guilds by id (Account.GuildId points here), and each guild's chat, oldest first.</summary>
        public readonly Dictionary<long, Guild> Guilds = new Dictionary<long, Guild>();
        public readonly Dictionary<long, List<ChatMessage>> GuildChats = new Dictionary<long, List<ChatMessage>>();
        /// <summary>What the server keeps of each guild (Guilds holds the client's view of it, rebuilt after each change).</summary>
        public readonly Dictionary<long, GuildRecord> GuildRecords = new Dictionary<long, GuildRecord>();
        public long NextGuildId = 1001;
        public long NextChatId = 1;
        public long NextGreetId = 1;

        // ---------------------------------------------------------------- accounts

        public Account FindAccount(int userId)
        {
            lock (Lock) { return accounts.TryGetValue(userId, out var a) ? a : null; }
        }

        public List<Account> Accounts
        {
            get { lock (Lock) { return accounts.Values.OrderBy(a => a.UserId).ToList(); } }
        }

        /// <summary>The account account/startup made last (null before any).</summary>
        public Account LastAccount
        {
            get { lock (Lock) { return accounts.Values.OrderByDescending(a => a.UserId).FirstOrDefault(); } }
        }

        /// <summary>Changes an account under the lock, e.g. <c>Edit(id, a => a.IsEndTutorial = false)</c>.</summary>
        public void Edit(int userId, Action<Account> edit)
        {
            lock (Lock) { edit(accounts[userId]); }
        }

        public void Add(Account account)
        {
            lock (Lock) { accounts.Add(account.UserId, account); }
        }

        public int NewUserId() { lock (Lock) { return nextUserId++; } }
        public long NewCardId() { lock (Lock) { return nextCardId++; } }
        /// <summary>Ids of quest battles (BattleSaveData.id), and the rolls of enemy patterns, drops and luck.</summary>
        public long NextBattleId = 1;
        public Random BattleRandom = new Random();

        /// <summary>Puts a present in the player's box (what operators, login bonuses and rewards do).</summary>
        public PresentItem AddPresent(Account account, int itemMId, int amount, ItemHistoryReason reason, long reasonId = 0, long reasonSubId = 0, string description = "")
        {
            lock (Lock)
            {
                var p = new PresentItem(nextPresentId++, itemMId, amount, (int)reason, reasonId, reasonSubId, description ?? "", Now, null);
                account.Presents.Add(p);
                return p;
            }
        }

        public PresentItem AddPresent(int userId, int itemMId, int amount, ItemHistoryReason reason = ItemHistoryReason.Compensation, string description = "")
        {
            return AddPresent(FindAccount(userId), itemMId, amount, reason, 0, 0, description);
        }

        // ---------------------------------------------------------------- days

        /// <summary>The login bonus day of <paramref name="time"/>: days change at
        /// AppConst.LoginBonusUpdateHour in the app's time zone (AppConst.AppTzOffset).</summary>
        public static long BonusDay(long time) => FloorDiv(time + (AppConst.AppTzOffset - AppConst.LoginBonusUpdateHour) * 3600L, 86400);

        /// <summary>When login bonus day <paramref name="day"/> begins (unix seconds).</summary>
        public static long BonusDayStart(long day) => day * 86400 - (AppConst.AppTzOffset - AppConst.LoginBonusUpdateHour) * 3600L;

        static long FloorDiv(long a, long b) => a >= 0 ? a / b : -((-a + b - 1) / b);
    }
}
