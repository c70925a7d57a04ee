// Stand-in for the game's server: one player's state, kept in memory. The collections hold the
// client's own classes (src/DM/Private), so what the login and the other answers carry is exactly
// what is stored.
using System.Collections.Generic;
using System.Linq;
using Product.DM;
using Product.DM.Private;

namespace GameServer
{
    public sealed class Account
    {
        // ---- identity ----
        public int UserId;
        public string Secret;
        public string AccessToken;
        public long CreatedAt;
        public long LastLoginAt;
        /// <summary>Days (login bonus days) the account has logged in on, and the last one.</summary>
        public int LoginDays;
        public long LastLoginDay = -1;
        public bool IsEndTutorial;
        /// <summary>The code account/create_device_link_code issued last and no device has used (null when none).</summary>
        public string DeviceLinkCode;

        // ---- profile (UserProfile) ----
        public string Name;
        public string NameAfterAt = "";
        public string Message = "";
        public int? TagItemMId;
        public string StoryFirstName;
        public string StoryLastName;
        public int FavoriteCharacterMId;
        public int? HomeCharacterMId1;
        public int? HomeCharacterMId2;
        public BackgroundType BackgroundType = BackgroundType.Normal;
        public int BackgroundMId;
        public CharacterType ProfileCharacterType = CharacterType.Student;
        public int ProfileCardMId;

        // ---- status (UserStatus) ----
        public int Level = 1;
        public int LevelExp;
        /// <summary>Stamina as of StaminaUpdatedAt; the client adds one per STAMINA_REPAIR_TIME up to the level's maximum.</summary>
        public int Stamina;
        public long StaminaUpdatedAt;
        public int FreeMoney;
        public int AppleMoney;
        public int GoogleMoney;
        public int Coin;
        public int StudentCardLimitByCount;
        public int YokaiCardLimitByCount;

        // ---- what the login carries ----
        public readonly Dictionary<int, UserItem> Items = new Dictionary<int, UserItem>();
        public readonly Dictionary<int, Quest> Quests = new Dictionary<int, Quest>();
        public readonly List<QuestEventTutorialInfo> QuestEventTutorialInfos = new List<QuestEventTutorialInfo>();
        public readonly List<StudentCard> Students = new List<StudentCard>();
        public readonly Dictionary<int, StudentCardAlbum> StudentAlbums = new Dictionary<int, StudentCardAlbum>();
        public readonly List<YokaiCard> Yokais = new List<YokaiCard>();
        public readonly Dictionary<int, YokaiCardAlbum> YokaiAlbums = new Dictionary<int, YokaiCardAlbum>();
        public readonly List<Deck> Decks = new List<Deck>();
        public readonly HashSet<EasyTutorialType> EasyTutorials = new HashSet<EasyTutorialType>();
        public readonly List<UserMainStory> MainStories = new List<UserMainStory>();
        public readonly List<UserCharacterStory> CharacterStories = new List<UserCharacterStory>();
        public readonly List<UserLetterStory> LetterStories = new List<UserLetterStory>();
        public readonly List<UserEventStory> EventStories = new List<UserEventStory>();
        public readonly Dictionary<int, CharacterCareInfo> CareInfos = new Dictionary<int, CharacterCareInfo>();
        public PatInfo PatInfo = new PatInfo(0, 0);
        /// <summary>Characters whose dormitory entry the player has seen (the client's "new" marks).</summary>
        public readonly Dictionary<int, Character> Characters = new Dictionary<int, Character>();
        public UserPurchasedInfo PurchaseInfo = new UserPurchasedInfo(0, 0);
        public readonly Dictionary<int, UserShopItemSummary> ShopItemSummaries = new Dictionary<int, UserShopItemSummary>();
        public readonly Dictionary<int, UserShopMoneySummary> ShopMoneySummaries = new Dictionary<int, UserShopMoneySummary>();
        /// <summary>Developer payloads shop_money/pre_purchase handed out and no purchase used yet, to their money product id.</summary>
        public readonly Dictionary<string, int> PurchasePayloads = new Dictionary<string, int>();
        public readonly List<int> BlockUserIds = new List<int>();
        /// <summary>The guild the player belongs to, if any (World.Guilds).</summary>
        public long? GuildId;
        /// <summary>The guild the player has applied to and waits on (World.GuildRecords), if any.</summary>
        public long? AppliedGuildId;
        /// <summary>The guild markers the client sends (guild/read_member) and the applicants' one.</summary>
        public long ReadMembersAt;
        public long ReadApplicantsAt;
        /// <summary>Greetings left on this player's page (newest last).</summary>
        public readonly List<Greet> Greets = new List<Greet>();
        public readonly Dictionary<int, MissionStatistic> MissionStatistics = new Dictionary<int, MissionStatistic>();
        public int TagLastReadAt;

        // ---- kept beside it ----
        /// <summary>The present box and its history: ReceivedAt null while in the box.</summary>
        public readonly List<PresentItem> Presents = new List<PresentItem>();
        /// <summary>Login bonus id to progress.</summary>
        public readonly Dictionary<int, LoginBonusProgress> LoginBonuses = new Dictionary<int, LoginBonusProgress>();
        /// <summary>The quest battle under way (battle_quest/start .. save/give_up), as last started or saved; null when none.</summary>
        public BattleSaveData Battle;
        /// <summary>When the player last started a quest battle (the guild bonus counts recent players).</summary>
        public long LastPlayQuestAt;
        /// <summary>Every card drawn from a gacha, oldest first (gacha/get_history).</summary>
        public readonly List<GachaHistory> GachaHistories = new List<GachaHistory>();
        /// <summary>Every gain and spending of gems, oldest first (shop_money/money_history).</summary>
        public readonly List<UserMoneyHistory> MoneyHistories = new List<UserMoneyHistory>();

        public UserStatus Status()
        {
            return new UserStatus(Level, LevelExp, Stamina, StaminaUpdatedAt, FreeMoney, AppleMoney, GoogleMoney, Coin,
                StudentCardLimitByCount, YokaiCardLimitByCount, CreatedAt);
        }

        public UserProfile Profile()
        {
            return new UserProfile(Name, NameAfterAt, Message, TagItemMId, StoryFirstName, StoryLastName, FavoriteCharacterMId,
                HomeCharacterMId1, HomeCharacterMId2, BackgroundType, BackgroundMId, ProfileCharacterType, ProfileCardMId);
        }

        public int Money => FreeMoney + AppleMoney + GoogleMoney;

        /// <summary>Stamina now: the stored value plus what has come back since, as the client counts it.</summary>
        public int CurrentStamina(MasterData master, long now)
        {
            var repair = master.IntParam("STAMINA_REPAIR_TIME", 180);
            var max = master.MaxStamina(Level);
            var regained = repair <= 0 ? 0 : (now - StaminaUpdatedAt) / repair;
            return (int)System.Math.Min(Stamina + regained, System.Math.Max(max, Stamina));
        }

        public bool HasReadMainStory(int chapter, int index) => MainStories.Any(s => s.StoryChapterMId == chapter && s.StoryIndex == index);

        public IEnumerable<PresentItem> PresentBox => Presents.Where(p => p.ReceivedAt == null);

        public MissionStatistic MissionStatistic(int missionMId, long now)
        {
            if (!MissionStatistics.TryGetValue(missionMId, out var stat))
            {
                stat = new MissionStatistic(missionMId, 0, false, false, now);
                MissionStatistics[missionMId] = stat;
            }
            return stat;
        }
    }

    public sealed class LoginBonusProgress
    {
        public int TotalReceivedDay;
        /// <summary>The login bonus day (World.BonusDay) of the last receipt.</summary>
        public long LastReceivedDay = -1;
    }
}
