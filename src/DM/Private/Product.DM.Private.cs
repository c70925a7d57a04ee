/*
 * Defines the request and response bodies for an account API and a set of debug endpoints. Each
 * request names its endpoint path and may override whether authentication is required. Each
 * response holds the values decoded from the reply. Every constructor sets the inherited
 * thisIsNotNull flag to true, and every getter that returns a nested object or an array of them
 * reads that flag and reports objects whose flag is false as null. Unity's serializer does not
 * keep null for fields of serializable class type, so this flag is how callers tell real data from
 * filled-in empty objects.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    /// <summary>
    /// [Serializable] together with the [SerializeField] private fields makes Unity's serializer
    /// read and write these fields by name. Renaming a snake_case field therefore changes which key
    /// it is read from or written to, while the PascalCase properties can be renamed freely.
    /// </summary>
    [Serializable]
    public class StartupRequest : ApiRequestData
    {
        /// <summary>
        /// Holds no fields of its own, so the body carries only what the base type adds. Setting
        /// the flag marks the instance as a real object, so flag-checking code does not treat it as
        /// an empty default.
        /// </summary>
        public StartupRequest()
        {
            thisIsNotNull = true;
        }
        /// <summary>
        /// Endpoint path for this request, relative and without a leading slash. IsRequireAuth is
        /// not overridden here, so the base type's setting applies.
        /// </summary>
        public override string Path
        {
            get { return @"account/startup"; }
        }
    }

    /// <summary>
    /// Reply to the startup call: a numeric user id and a secret string. LoginRequest,
    /// LinkDeviceResponse and BackdoorTakeOverUserResponse use the same pair of fields.
    /// </summary>
    [Serializable]
    public class StartupResponse : ApiResponseData
    {
        [SerializeField]
        private int user_id;
        [SerializeField]
        private string secret;


        /// <summary>
        /// Stores both arguments as given, with no validation, so a zero id or a null secret passes
        /// straight through to the getters.
        /// </summary>
        public StartupResponse(int user_id, string secret)
        {
            thisIsNotNull = true;
            this.user_id = user_id;
            this.secret = secret;
        }
        /// <summary>
        /// Plain accessors over value and string fields. Only fields of class type go through the
        /// flag check, so these return exactly what is stored.
        /// </summary>
        public int UserId
        {
            get { return user_id; }
            set { user_id = value; }
        }
        public string Secret
        {
            get { return secret; }
            set { secret = value; }
        }
    }

    /// <summary>
    /// Body for the login call: the user id and secret pair plus a platform value. IsRequireAuth is
    /// not overridden, unlike EndTutorialRequest and most debug requests, which force it to true.
    /// </summary>
    [Serializable]
    public class LoginRequest : ApiRequestData
    {
        [SerializeField]
        private int user_id;
        [SerializeField]
        private string secret;
        [SerializeField]
        private Platform platform;

        /// <summary>
        /// Copies the three arguments unchanged; nothing checks that the id and secret belong
        /// together.
        /// </summary>
        public LoginRequest(int user_id,string secret,Platform platform)
        {
            thisIsNotNull = true;
            this.user_id = user_id;
            this.secret = secret;
            this.platform = platform;
        }

        /// <summary>
        /// Endpoint path, under the same account prefix as startup, master version, end tutorial
        /// and the device-link calls.
        /// </summary>
        public override string Path
        {
            get { return @"account/login"; }
        }

        public int UserId {
            get { return user_id; }
            set { user_id = value; }
        }
        public string Secret {
            get { return secret; }
            set { secret = value; }
        }
        public Platform Platform {
            get { return platform; }
            set { platform = value; }
        }
    }

    /// <summary>
    /// Reply to the login call: an access token, a tutorial flag, and many single objects and
    /// arrays of user state. Single objects are returned as null when their flag is false. Arrays
    /// are scrubbed in place on each read so that entries which are null or flagged false come back
    /// as null.
    /// </summary>
    [Serializable]
    public class LoginResponse : ApiResponseData
    {
        /// <summary>
        /// The only access token among these types; it is returned as stored, with no flag check.
        /// </summary>
        [SerializeField]
        private string access_token;
        [SerializeField]
        private bool is_end_tutorial;
        [SerializeField]
        private UserStatus user_status;
        [SerializeField]
        private UserProfile user_profile;
        [SerializeField]
        private UserItem[] items;
        [SerializeField]
        private Quest[] quests;
        [SerializeField]
        private QuestEventTutorialInfo[] quest_event_tutorial_info;
        [SerializeField]
        private StudentCard[] students;
        [SerializeField]
        private StudentCardAlbum[] student_albums;
        [SerializeField]
        private YokaiCard[] yokais;
        [SerializeField]
        private YokaiCardAlbum[] yokai_albums;
        [SerializeField]
        private Deck[] decks;
        [SerializeField]
        private EasyTutorialProgress[] easy_tutorial_progresses;
        [SerializeField]
        private UserMainStory[] stories;
        [SerializeField]
        private UserCharacterStory[] character_stories;
        [SerializeField]
        private UserLetterStory[] letter_stories;
        [SerializeField]
        private UserEventStory[] event_stories;
        [SerializeField]
        private CharacterCareInfo[] character_care_infos;
        [SerializeField]
        private PatInfo pat_info;
        [SerializeField]
        private Character[] characters;
        [SerializeField]
        private UserPurchasedInfo purchase_info;
        [SerializeField]
        private UserShopItemSummary[] shop_item_summaries;
        [SerializeField]
        private UserShopMoneySummary[] shop_money_summaries;
        [SerializeField]
        private int[] block_user_ids;
        [SerializeField]
        private Guild guild;
        [SerializeField]
        private MissionStatistic[] mission_statistics;
        /// <summary>
        /// A plain int, not a nullable wrapper like the Long used for the debug time offset, so a
        /// missing value reads the same as zero.
        /// </summary>
        [SerializeField]
        private int tag_last_read_at;


        /// <summary>
        /// Takes every field in declaration order and stores the references as given. The arrays
        /// passed in are the same arrays the getters later scrub in place, so any caller still
        /// holding them sees those changes.
        /// </summary>
        public LoginResponse(string access_token, bool is_end_tutorial, UserStatus user_status, UserProfile user_profile, UserItem[] items, Quest[] quests, QuestEventTutorialInfo[] quest_event_tutorial_info, StudentCard[] students, StudentCardAlbum[] student_albums, YokaiCard[] yokais, YokaiCardAlbum[] yokai_albums, Deck[] decks, EasyTutorialProgress[] easy_tutorial_progresses, UserMainStory[] stories, UserCharacterStory[] character_stories, UserLetterStory[] letter_stories, UserEventStory[] event_stories, CharacterCareInfo[] character_care_infos, PatInfo pat_info, Character[] characters, UserPurchasedInfo purchase_info, UserShopItemSummary[] shop_item_summaries, UserShopMoneySummary[] shop_money_summaries, int[] block_user_ids, Guild guild, MissionStatistic[] mission_statistics, int tag_last_read_at)
        {
            // Marks the response itself as real, so a containing object that checks this flag
            // keeps it instead of reporting null.
            thisIsNotNull = true;
            this.access_token = access_token;
            this.is_end_tutorial = is_end_tutorial;
            this.user_status = user_status;
            this.user_profile = user_profile;
            this.items = items;
            this.quests = quests;
            this.quest_event_tutorial_info = quest_event_tutorial_info;
            this.students = students;
            this.student_albums = student_albums;
            this.yokais = yokais;
            this.yokai_albums = yokai_albums;
            this.decks = decks;
            this.easy_tutorial_progresses = easy_tutorial_progresses;
            this.stories = stories;
            this.character_stories = character_stories;
            this.letter_stories = letter_stories;
            this.event_stories = event_stories;
            this.character_care_infos = character_care_infos;
            this.pat_info = pat_info;
            this.characters = characters;
            this.purchase_info = purchase_info;
            this.shop_item_summaries = shop_item_summaries;
            this.shop_money_summaries = shop_money_summaries;
            this.block_user_ids = block_user_ids;
            this.guild = guild;
            this.mission_statistics = mission_statistics;
            this.tag_last_read_at = tag_last_read_at;
        }
        public string AccessToken
        {
            get { return access_token; }
            set { access_token = value; }
        }
        public bool IsEndTutorial
        {
            get { return is_end_tutorial; }
            set { is_end_tutorial = value; }
        }
        /// <summary>
        /// Returns null when the stored status has its flag false. The field itself must not be
        /// null: its flag is read with no null check, so assigning null through the setter makes
        /// this getter throw NullReferenceException.
        /// </summary>
        public UserStatus UserStatus
        {
            get { return user_status.ThisIsNotNull ? user_status : null; }
            set { user_status = value; }
        }
        public UserProfile UserProfile
        {
            // Same single-object rule as UserStatus: null is reported only for a present object
            // whose flag is false, never for a null field.
            get { return user_profile.ThisIsNotNull ? user_profile : null; }
            set { user_profile = value; }
        }
        /// <summary>
        /// Walks the stored array and replaces each entry that is null or has its flag false with
        /// null, then returns that same array. Example: an array holding a (flag true), b (flag
        /// false) and a null becomes a, null, null. A second read finds nothing to change. The
        /// length never shrinks, so callers must still skip null entries.
        /// </summary>
        public UserItem[] Items
        {
            get
            {
                // The array field must be non-null, since Length is read directly. An empty array
                // passes through unchanged, and the loop does not run.
                for (var i = 0; i < items.Length; i++)
                {
                    if (items[i] == null || !items[i].ThisIsNotNull)
                    {
                        // The write goes into the stored array itself, not a copy, so the
                        // replacement persists and later reads return the cleaned entries.
                        items[i] = null;
                    }
                }
                return items;
            }
            set { items = value; }
        }
        /// <summary>
        /// Same in-place scrub as Items, applied to the quest array. A null array field throws on
        /// the Length read.
        /// </summary>
        public Quest[] Quests
        {
            get
            {
                for (var i = 0; i < quests.Length; i++)
                {
                    if (quests[i] == null || !quests[i].ThisIsNotNull)
                    {
                        quests[i] = null;
                    }
                }
                return quests;
            }
            set { quests = value; }
        }
        /// <summary>
        /// Same in-place scrub; the property returns the array, even though its name matches the
        /// element type.
        /// </summary>
        public QuestEventTutorialInfo[] QuestEventTutorialInfo
        {
            get
            {
                for (var i = 0; i < quest_event_tutorial_info.Length; i++)
                {
                    if (quest_event_tutorial_info[i] == null || !quest_event_tutorial_info[i].ThisIsNotNull)
                    {
                        quest_event_tutorial_info[i] = null;
                    }
                }
                return quest_event_tutorial_info;
            }
            set { quest_event_tutorial_info = value; }
        }
        /// <summary>
        /// Same scrub for student cards. Entries whose flag is false come back as null slots rather
        /// than being removed, so indexes stay aligned with the stored array.
        /// </summary>
        public StudentCard[] Students
        {
            get
            {
                for (var i = 0; i < students.Length; i++)
                {
                    if (students[i] == null || !students[i].ThisIsNotNull)
                    {
                        students[i] = null;
                    }
                }
                return students;
            }
            set { students = value; }
        }
        /// <summary>
        /// Same scrub for student albums. It is independent of Students: nothing here pairs or
        /// cross-checks the two arrays.
        /// </summary>
        public StudentCardAlbum[] StudentAlbums
        {
            get
            {
                for (var i = 0; i < student_albums.Length; i++)
                {
                    if (student_albums[i] == null || !student_albums[i].ThisIsNotNull)
                    {
                        student_albums[i] = null;
                    }
                }
                return student_albums;
            }
            set { student_albums = value; }
        }
        /// <summary>
        /// Same scrub for yokai cards, in place and keeping the array length.
        /// </summary>
        public YokaiCard[] Yokais
        {
            get
            {
                for (var i = 0; i < yokais.Length; i++)
                {
                    if (yokais[i] == null || !yokais[i].ThisIsNotNull)
                    {
                        yokais[i] = null;
                    }
                }
                return yokais;
            }
            set { yokais = value; }
        }
        /// <summary>
        /// Same scrub for yokai albums, independent of Yokais.
        /// </summary>
        public YokaiCardAlbum[] YokaiAlbums
        {
            get
            {
                for (var i = 0; i < yokai_albums.Length; i++)
                {
                    if (yokai_albums[i] == null || !yokai_albums[i].ThisIsNotNull)
                    {
                        yokai_albums[i] = null;
                    }
                }
                return yokai_albums;
            }
            set { yokai_albums = value; }
        }
        /// <summary>
        /// Same scrub for decks; a deck whose flag is false is left as a null slot.
        /// </summary>
        public Deck[] Decks
        {
            get
            {
                for (var i = 0; i < decks.Length; i++)
                {
                    if (decks[i] == null || !decks[i].ThisIsNotNull)
                    {
                        decks[i] = null;
                    }
                }
                return decks;
            }
            set { decks = value; }
        }
        /// <summary>
        /// Same scrub as EndTutorialResponse.EasyTutorialProgresses, which carries an array of the
        /// same element type.
        /// </summary>
        public EasyTutorialProgress[] EasyTutorialProgresses
        {
            get
            {
                for (var i = 0; i < easy_tutorial_progresses.Length; i++)
                {
                    if (easy_tutorial_progresses[i] == null || !easy_tutorial_progresses[i].ThisIsNotNull)
                    {
                        easy_tutorial_progresses[i] = null;
                    }
                }
                return easy_tutorial_progresses;
            }
            set { easy_tutorial_progresses = value; }
        }
        /// <summary>
        /// Same scrub for main stories; the character, letter and event story arrays below are
        /// separate fields, each scrubbed on its own.
        /// </summary>
        public UserMainStory[] Stories
        {
            get
            {
                for (var i = 0; i < stories.Length; i++)
                {
                    if (stories[i] == null || !stories[i].ThisIsNotNull)
                    {
                        stories[i] = null;
                    }
                }
                return stories;
            }
            set { stories = value; }
        }
        /// <summary>
        /// Same scrub for character stories.
        /// </summary>
        public UserCharacterStory[] CharacterStories
        {
            get
            {
                for (var i = 0; i < character_stories.Length; i++)
                {
                    if (character_stories[i] == null || !character_stories[i].ThisIsNotNull)
                    {
                        character_stories[i] = null;
                    }
                }
                return character_stories;
            }
            set { character_stories = value; }
        }
        /// <summary>
        /// Same scrub for letter stories.
        /// </summary>
        public UserLetterStory[] LetterStories
        {
            get
            {
                for (var i = 0; i < letter_stories.Length; i++)
                {
                    if (letter_stories[i] == null || !letter_stories[i].ThisIsNotNull)
                    {
                        letter_stories[i] = null;
                    }
                }
                return letter_stories;
            }
            set { letter_stories = value; }
        }
        /// <summary>
        /// Same scrub for event stories.
        /// </summary>
        public UserEventStory[] EventStories
        {
            get
            {
                for (var i = 0; i < event_stories.Length; i++)
                {
                    if (event_stories[i] == null || !event_stories[i].ThisIsNotNull)
                    {
                        event_stories[i] = null;
                    }
                }
                return event_stories;
            }
            set { event_stories = value; }
        }
        /// <summary>
        /// Same scrub for character care entries.
        /// </summary>
        public CharacterCareInfo[] CharacterCareInfos
        {
            get
            {
                for (var i = 0; i < character_care_infos.Length; i++)
                {
                    if (character_care_infos[i] == null || !character_care_infos[i].ThisIsNotNull)
                    {
                        character_care_infos[i] = null;
                    }
                }
                return character_care_infos;
            }
            set { character_care_infos = value; }
        }
        /// <summary>
        /// Single object, checked the same way as UserStatus: null when the flag is false, and the
        /// field must not itself be null.
        /// </summary>
        public PatInfo PatInfo
        {
            get { return pat_info.ThisIsNotNull ? pat_info : null; }
            set { pat_info = value; }
        }
        /// <summary>
        /// Same scrub for characters, in place.
        /// </summary>
        public Character[] Characters
        {
            get
            {
                for (var i = 0; i < characters.Length; i++)
                {
                    if (characters[i] == null || !characters[i].ThisIsNotNull)
                    {
                        characters[i] = null;
                    }
                }
                return characters;
            }
            set { characters = value; }
        }
        /// <summary>
        /// Single object, reported as null when its flag is false. A null field makes the getter
        /// throw, because the flag is read directly.
        /// </summary>
        public UserPurchasedInfo PurchaseInfo
        {
            get { return purchase_info.ThisIsNotNull ? purchase_info : null; }
            set { purchase_info = value; }
        }
        /// <summary>
        /// Same scrub for the shop item summaries; the money summaries below are a separate array.
        /// </summary>
        public UserShopItemSummary[] ShopItemSummaries
        {
            get
            {
                for (var i = 0; i < shop_item_summaries.Length; i++)
                {
                    if (shop_item_summaries[i] == null || !shop_item_summaries[i].ThisIsNotNull)
                    {
                        shop_item_summaries[i] = null;
                    }
                }
                return shop_item_summaries;
            }
            set { shop_item_summaries = value; }
        }
        /// <summary>
        /// Same scrub. BackdoorDebugPurchaseResponse returns an updated array of the same element
        /// type in its own field.
        /// </summary>
        public UserShopMoneySummary[] ShopMoneySummaries
        {
            get
            {
                for (var i = 0; i < shop_money_summaries.Length; i++)
                {
                    if (shop_money_summaries[i] == null || !shop_money_summaries[i].ThisIsNotNull)
                    {
                        shop_money_summaries[i] = null;
                    }
                }
                return shop_money_summaries;
            }
            set { shop_money_summaries = value; }
        }
        /// <summary>
        /// An array of ints needs no scrub, since ints carry no flag. It is returned as stored,
        /// including null if the setter was given null.
        /// </summary>
        public int[] BlockUserIds
        {
            get { return block_user_ids; }
            set { block_user_ids = value; }
        }
        /// <summary>
        /// Single object, reported as null when its flag is false; this is how a default-filled
        /// guild object reads as absent.
        /// </summary>
        public Guild Guild
        {
            get { return guild.ThisIsNotNull ? guild : null; }
            set { guild = value; }
        }
        /// <summary>
        /// Same scrub as the other arrays. CreateDeviceLinkCodeResponse carries an updated array of
        /// the same element type.
        /// </summary>
        public MissionStatistic[] MissionStatistics
        {
            get
            {
                for (var i = 0; i < mission_statistics.Length; i++)
                {
                    if (mission_statistics[i] == null || !mission_statistics[i].ThisIsNotNull)
                    {
                        mission_statistics[i] = null;
                    }
                }
                return mission_statistics;
            }
            set { mission_statistics = value; }
        }
        /// <summary>
        /// Returned as stored; zero cannot be told apart from a missing value here.
        /// </summary>
        public int TagLastReadAt
        {
            get { return tag_last_read_at; }
            set { tag_last_read_at = value; }
        }
    }

    /// <summary>
    /// Body with no fields for the master version call. It has no auth override, so it can be built
    /// before any login reply exists.
    /// </summary>
    [Serializable]
    public class MasterVersionRequest : ApiRequestData
    {
        public MasterVersionRequest()
        {
            thisIsNotNull = true;
        }
        public override string Path
        {
            get { return @"account/master_version"; }
        }
    }

    /// <summary>
    /// Reply carrying an int version and a string app version. Both are plain fields with no flag
    /// handling.
    /// </summary>
    [Serializable]
    public class MasterVersionResponse : ApiResponseData
    {
        [SerializeField]
        private int version;
        [SerializeField]
        private string app_version;


        /// <summary>
        /// Stores both values unchanged.
        /// </summary>
        public MasterVersionResponse(int version, string app_version)
        {
            thisIsNotNull = true;
            this.version = version;
            this.app_version = app_version;
        }
        public int Version
        {
            get { return version; }
            set { version = value; }
        }
        public string AppVersion
        {
            get { return app_version; }
            set { app_version = value; }
        }
    }

    /// <summary>
    /// Body for ending the tutorial: a user name and a first and last story name. It overrides
    /// IsRequireAuth to true.
    /// </summary>
    [Serializable]
    public class EndTutorialRequest : ApiRequestData
    {
        [SerializeField]
        private string user_name;
        [SerializeField]
        private string story_first_name;
        [SerializeField]
        private string story_last_name;

        /// <summary>
        /// Stores the three strings as given; null or empty names are not rejected here.
        /// </summary>
        public EndTutorialRequest(string user_name,string story_first_name,string story_last_name)
        {
            thisIsNotNull = true;
            this.user_name = user_name;
            this.story_first_name = story_first_name;
            this.story_last_name = story_last_name;
        }

        public override string Path
        {
            get { return @"account/end_tutorial"; }
        }
        /// <summary>
        /// Forces authentication for this call regardless of the base type's default.
        /// </summary>
        public override bool IsRequireAuth
        {
            get { return true; }
        }

        public string UserName {
            get { return user_name; }
            set { user_name = value; }
        }
        public string StoryFirstName {
            get { return story_first_name; }
            set { story_first_name = value; }
        }
        public string StoryLastName {
            get { return story_last_name; }
            set { story_last_name = value; }
        }
    }

    /// <summary>
    /// Reply to the end-tutorial call, holding the updated tutorial progress array.
    /// </summary>
    [Serializable]
    public class EndTutorialResponse : ApiResponseData
    {
        [SerializeField]
        private EasyTutorialProgress[] easy_tutorial_progresses;


        public EndTutorialResponse( EasyTutorialProgress[] easy_tutorial_progresses)
        {
            thisIsNotNull = true;
            this.easy_tutorial_progresses = easy_tutorial_progresses;
        }
        /// <summary>
        /// Same in-place scrub as LoginResponse.EasyTutorialProgresses. The array field must be
        /// non-null before reading.
        /// </summary>
        public EasyTutorialProgress[] EasyTutorialProgresses
        {
            get
            {
                for (var i = 0; i < easy_tutorial_progresses.Length; i++)
                {
                    if (easy_tutorial_progresses[i] == null || !easy_tutorial_progresses[i].ThisIsNotNull)
                    {
                        easy_tutorial_progresses[i] = null;
                    }
                }
                return easy_tutorial_progresses;
            }
            set { easy_tutorial_progresses = value; }
        }
    }

    /// <summary>
    /// Body with no fields asking for a device link code. Authentication is required, so the code
    /// is tied to the caller's credentials rather than to anything in the body.
    /// </summary>
    [Serializable]
    public class CreateDeviceLinkCodeRequest : ApiRequestData
    {
        public CreateDeviceLinkCodeRequest()
        {
            thisIsNotNull = true;
        }
        public override string Path
        {
            get { return @"account/create_device_link_code"; }
        }
        public override bool IsRequireAuth
        {
            get { return true; }
        }
    }

    /// <summary>
    /// Reply with the new device link code and the mission statistics it updated.
    /// </summary>
    [Serializable]
    public class CreateDeviceLinkCodeResponse : ApiResponseData
    {
        [SerializeField]
        private string device_link_code;
        [SerializeField]
        private MissionStatistic[] updated_mission_statistics;


        public CreateDeviceLinkCodeResponse(string device_link_code, MissionStatistic[] updated_mission_statistics)
        {
            thisIsNotNull = true;
            this.device_link_code = device_link_code;
            this.updated_mission_statistics = updated_mission_statistics;
        }
        /// <summary>
        /// The code string, returned as stored. LinkDeviceRequest sends a field of the same name.
        /// </summary>
        public string DeviceLinkCode
        {
            get { return device_link_code; }
            set { device_link_code = value; }
        }
        /// <summary>
        /// Same in-place scrub as LoginResponse.MissionStatistics, applied to the updated entries
        /// only.
        /// </summary>
        public MissionStatistic[] UpdatedMissionStatistics
        {
            get
            {
                for (var i = 0; i < updated_mission_statistics.Length; i++)
                {
                    if (updated_mission_statistics[i] == null || !updated_mission_statistics[i].ThisIsNotNull)
                    {
                        updated_mission_statistics[i] = null;
                    }
                }
                return updated_mission_statistics;
            }
            set { updated_mission_statistics = value; }
        }
    }

    /// <summary>
    /// Body for linking a device: from and to user ids plus a link code. It has no auth override,
    /// so the ids and code in the body are what identify the accounts.
    /// </summary>
    [Serializable]
    public class LinkDeviceRequest : ApiRequestData
    {
        [SerializeField]
        private int from_user_id;
        [SerializeField]
        private int to_user_id;
        [SerializeField]
        private string device_link_code;

        /// <summary>
        /// Stores both ids and the code unchanged; nothing checks that the ids differ or that the
        /// code is non-empty.
        /// </summary>
        public LinkDeviceRequest(int from_user_id,int to_user_id,string device_link_code)
        {
            thisIsNotNull = true;
            this.from_user_id = from_user_id;
            this.to_user_id = to_user_id;
            this.device_link_code = device_link_code;
        }

        public override string Path
        {
            get { return @"account/link_device"; }
        }

        public int FromUserId {
            get { return from_user_id; }
            set { from_user_id = value; }
        }
        public int ToUserId {
            get { return to_user_id; }
            set { to_user_id = value; }
        }
        public string DeviceLinkCode {
            get { return device_link_code; }
            set { device_link_code = value; }
        }
    }

    /// <summary>
    /// Reply with a user id and secret, the same shape as StartupResponse.
    /// </summary>
    [Serializable]
    public class LinkDeviceResponse : ApiResponseData
    {
        [SerializeField]
        private int user_id;
        [SerializeField]
        private string secret;


        public LinkDeviceResponse(int user_id, string secret)
        {
            thisIsNotNull = true;
            this.user_id = user_id;
            this.secret = secret;
        }
        public int UserId
        {
            get { return user_id; }
            set { user_id = value; }
        }
        public string Secret
        {
            get { return secret; }
            set { secret = value; }
        }
    }

    /// <summary>
    /// Debug request with no body fields and no auth override.
    /// </summary>
    [Serializable]
    public class BackdoorResetDbRequest : ApiRequestData
    {
        public BackdoorResetDbRequest()
        {
            thisIsNotNull = true;
        }
        public override string Path
        {
            get { return @"backdoor/reset_db"; }
        }
    }

    /// <summary>
    /// Empty reply: only the flag is set, so success shows up only as a non-null response object.
    /// </summary>
    [Serializable]
    public class BackdoorResetDbResponse : ApiResponseData
    {
        public BackdoorResetDbResponse()
        {
            thisIsNotNull = true;
        }
    }

    /// <summary>
    /// Debug body with an int amount and a payload string, sent with authentication.
    /// </summary>
    [Serializable]
    public class BackdoorAddMoneyRequest : ApiRequestData
    {
        [SerializeField]
        private int money;
        [SerializeField]
        private string payload;

        /// <summary>
        /// Stores both values unchanged. A negative or zero amount is not rejected here.
        /// </summary>
        public BackdoorAddMoneyRequest(int money,string payload)
        {
            thisIsNotNull = true;
            this.money = money;
            this.payload = payload;
        }

        public override string Path
        {
            get { return @"backdoor/add_money"; }
        }
        public override bool IsRequireAuth
        {
            get { return true; }
        }

        public int Money {
            get { return money; }
            set { money = value; }
        }
        public string Payload {
            get { return payload; }
            set { payload = value; }
        }
    }

    /// <summary>
    /// Reply carrying only the user status after the change.
    /// </summary>
    [Serializable]
    public class BackdoorAddMoneyResponse : ApiResponseData
    {
        [SerializeField]
        private UserStatus updated_user_status;


        public BackdoorAddMoneyResponse(UserStatus updated_user_status)
        {
            thisIsNotNull = true;
            this.updated_user_status = updated_user_status;
        }
        /// <summary>
        /// Null when the returned status has its flag false. The field must be non-null, because
        /// its flag is read directly. The same rule holds for the other UpdatedUserStatus getters
        /// below.
        /// </summary>
        public UserStatus UpdatedUserStatus
        {
            get { return updated_user_status.ThisIsNotNull ? updated_user_status : null; }
            set { updated_user_status = value; }
        }
    }

    /// <summary>
    /// Debug body with a single int coin amount, sent with authentication.
    /// </summary>
    [Serializable]
    public class BackdoorAddCoinRequest : ApiRequestData
    {
        [SerializeField]
        private int coin;

        public BackdoorAddCoinRequest(int coin)
        {
            thisIsNotNull = true;
            this.coin = coin;
        }

        public override string Path
        {
            get { return @"backdoor/add_coin"; }
        }
        public override bool IsRequireAuth
        {
            get { return true; }
        }

        public int Coin {
            get { return coin; }
            set { coin = value; }
        }
    }

    /// <summary>
    /// Same shape as BackdoorAddMoneyResponse: only the updated status.
    /// </summary>
    [Serializable]
    public class BackdoorAddCoinResponse : ApiResponseData
    {
        [SerializeField]
        private UserStatus updated_user_status;


        public BackdoorAddCoinResponse(UserStatus updated_user_status)
        {
            thisIsNotNull = true;
            this.updated_user_status = updated_user_status;
        }
        public UserStatus UpdatedUserStatus
        {
            get { return updated_user_status.ThisIsNotNull ? updated_user_status : null; }
            set { updated_user_status = value; }
        }
    }

    /// <summary>
    /// Debug body with two int arrays and a reason value. The arrays are stored separately, and
    /// nothing here checks that their lengths match.
    /// </summary>
    [Serializable]
    public class BackdoorAddPresentTestRequest : ApiRequestData
    {
        [SerializeField]
        private int[] item_m_ids;
        [SerializeField]
        private int[] item_amounts;
        [SerializeField]
        private ItemHistoryReason reason;

        public BackdoorAddPresentTestRequest(int[] item_m_ids,int[] item_amounts,ItemHistoryReason reason)
        {
            thisIsNotNull = true;
            this.item_m_ids = item_m_ids;
            this.item_amounts = item_amounts;
            this.reason = reason;
        }

        public override string Path
        {
            get { return @"backdoor/add_present_test"; }
        }
        public override bool IsRequireAuth
        {
            get { return true; }
        }

        public int[] ItemMIds {
            get { return item_m_ids; }
            set { item_m_ids = value; }
        }
        public int[] ItemAmounts {
            get { return item_amounts; }
            set { item_amounts = value; }
        }
        public ItemHistoryReason Reason {
            get { return reason; }
            set { reason = value; }
        }
    }

    /// <summary>
    /// Reply echoing an int array. Being an int array, it is returned as stored, with no scrub.
    /// </summary>
    [Serializable]
    public class BackdoorAddPresentTestResponse : ApiResponseData
    {
        [SerializeField]
        private int[] item_m_ids;


        public BackdoorAddPresentTestResponse(int[] item_m_ids)
        {
            thisIsNotNull = true;
            this.item_m_ids = item_m_ids;
        }
        public int[] ItemMIds
        {
            get { return item_m_ids; }
            set { item_m_ids = value; }
        }
    }

    /// <summary>
    /// Debug body with only item ids: no amounts and no reason, unlike
    /// BackdoorAddPresentTestRequest.
    /// </summary>
    [Serializable]
    public class BackdoorAddCompensationPresentTestRequest : ApiRequestData
    {
        [SerializeField]
        private int[] item_m_ids;

        public BackdoorAddCompensationPresentTestRequest(int[] item_m_ids)
        {
            thisIsNotNull = true;
            this.item_m_ids = item_m_ids;
        }

        public override string Path
        {
            get { return @"backdoor/add_compensation_present_test"; }
        }
        public override bool IsRequireAuth
        {
            get { return true; }
        }

        public int[] ItemMIds {
            get { return item_m_ids; }
            set { item_m_ids = value; }
        }
    }

    /// <summary>
    /// Reply with an int array, returned as stored.
    /// </summary>
    [Serializable]
    public class BackdoorAddCompensationPresentTestResponse : ApiResponseData
    {
        [SerializeField]
        private int[] item_m_ids;


        public BackdoorAddCompensationPresentTestResponse(int[] item_m_ids)
        {
            thisIsNotNull = true;
            this.item_m_ids = item_m_ids;
        }
        public int[] ItemMIds
        {
            get { return item_m_ids; }
            set { item_m_ids = value; }
        }
    }

    /// <summary>
    /// Debug body with a single int rate, sent with authentication.
    /// </summary>
    [Serializable]
    public class BackdoorUpdateStaminaRequest : ApiRequestData
    {
        [SerializeField]
        private int rate;

        public BackdoorUpdateStaminaRequest(int rate)
        {
            thisIsNotNull = true;
            this.rate = rate;
        }

        public override string Path
        {
            get { return @"backdoor/update_stamina"; }
        }
        public override bool IsRequireAuth
        {
            get { return true; }
        }

        public int Rate {
            get { return rate; }
            set { rate = value; }
        }
    }

    /// <summary>
    /// Reply carrying only the updated status, with the same flag rule as the other status replies.
    /// </summary>
    [Serializable]
    public class BackdoorUpdateStaminaResponse : ApiResponseData
    {
        [SerializeField]
        private UserStatus updated_user_status;


        public BackdoorUpdateStaminaResponse(UserStatus updated_user_status)
        {
            thisIsNotNull = true;
            this.updated_user_status = updated_user_status;
        }
        public UserStatus UpdatedUserStatus
        {
            get { return updated_user_status.ThisIsNotNull ? updated_user_status : null; }
            set { updated_user_status = value; }
        }
    }

    /// <summary>
    /// Debug body whose offset may be absent. Unity's serializer does not handle
    /// Nullable&lt;long&gt;, so the value is kept in a Long wrapper object.
    /// </summary>
    [Serializable]
    public class BackdoorUpdateDebugTimeRequest : ApiRequestData
    {
        [SerializeField]
        private Long offset;

        /// <summary>
        /// Always builds a new wrapper, even when the offset is null, so the field itself is
        /// non-null after construction.
        /// </summary>
        public BackdoorUpdateDebugTimeRequest(long? offset)
        {
            thisIsNotNull = true;
            this.offset = new Long(offset);
        }

        public override string Path
        {
            get { return @"backdoor/update_debug_time"; }
        }
        public override bool IsRequireAuth
        {
            get { return true; }
        }

        /// <summary>
        /// Reading maps a null wrapper, or one whose flag is false, back to null; otherwise it
        /// returns the wrapped value. Writing replaces the wrapper instead of changing it in place.
        /// Example: setting 3600 stores a new wrapper, and reading then returns 3600 provided that
        /// wrapper's flag is true.
        /// </summary>
        public long? Offset {
            get { return offset == null || !offset.ThisIsNotNull ? null : (long?)offset.Value; }
            set { offset = new Long(value); }
        }
    }

    /// <summary>
    /// Empty reply; only the flag is set.
    /// </summary>
    [Serializable]
    public class BackdoorUpdateDebugTimeResponse : ApiResponseData
    {
        public BackdoorUpdateDebugTimeResponse()
        {
            thisIsNotNull = true;
        }
    }

    /// <summary>
    /// Debug body with a bool and an int count, sent with authentication.
    /// </summary>
    [Serializable]
    public class BackdoorUpdateCardLimitByCountRequest : ApiRequestData
    {
        [SerializeField]
        private bool is_student;
        [SerializeField]
        private int count;

        public BackdoorUpdateCardLimitByCountRequest(bool is_student,int count)
        {
            thisIsNotNull = true;
            this.is_student = is_student;
            this.count = count;
        }

        public override string Path
        {
            get { return @"backdoor/update_card_limit_by_count"; }
        }
        public override bool IsRequireAuth
        {
            get { return true; }
        }

        public bool IsStudent {
            get { return is_student; }
            set { is_student = value; }
        }
        public int Count {
            get { return count; }
            set { count = value; }
        }
    }

    /// <summary>
    /// Reply carrying only the updated status.
    /// </summary>
    [Serializable]
    public class BackdoorUpdateCardLimitByCountResponse : ApiResponseData
    {
        [SerializeField]
        private UserStatus updated_user_status;


        public BackdoorUpdateCardLimitByCountResponse(UserStatus updated_user_status)
        {
            thisIsNotNull = true;
            this.updated_user_status = updated_user_status;
        }
        public UserStatus UpdatedUserStatus
        {
            get { return updated_user_status.ThisIsNotNull ? updated_user_status : null; }
            set { updated_user_status = value; }
        }
    }

    /// <summary>
    /// Debug body with a long card id, wider than the int user ids elsewhere in this file, and an
    /// int amount to add.
    /// </summary>
    [Serializable]
    public class BackdoorAddIntimacyRequest : ApiRequestData
    {
        [SerializeField]
        private long student_card_id;
        [SerializeField]
        private int add_intimacy;

        public BackdoorAddIntimacyRequest(long student_card_id,int add_intimacy)
        {
            thisIsNotNull = true;
            this.student_card_id = student_card_id;
            this.add_intimacy = add_intimacy;
        }

        public override string Path
        {
            get { return @"backdoor/add_intimacy"; }
        }
        public override bool IsRequireAuth
        {
            get { return true; }
        }

        public long StudentCardId {
            get { return student_card_id; }
            set { student_card_id = value; }
        }
        public int AddIntimacy {
            get { return add_intimacy; }
            set { add_intimacy = value; }
        }
    }

    /// <summary>
    /// Reply carrying two single objects, an updated card and an updated album, each flag-checked
    /// on read.
    /// </summary>
    [Serializable]
    public class BackdoorAddIntimacyResponse : ApiResponseData
    {
        [SerializeField]
        private StudentCard updated_student;
        [SerializeField]
        private StudentCardAlbum updated_student_album;


        public BackdoorAddIntimacyResponse(StudentCard updated_student, StudentCardAlbum updated_student_album)
        {
            thisIsNotNull = true;
            this.updated_student = updated_student;
            this.updated_student_album = updated_student_album;
        }
        /// <summary>
        /// Null when the card's flag is false. The field must be non-null, since its flag is read
        /// with no null check.
        /// </summary>
        public StudentCard UpdatedStudent
        {
            get { return updated_student.ThisIsNotNull ? updated_student : null; }
            set { updated_student = value; }
        }
        /// <summary>
        /// Checked independently of UpdatedStudent, so one can read as null while the other does
        /// not.
        /// </summary>
        public StudentCardAlbum UpdatedStudentAlbum
        {
            get { return updated_student_album.ThisIsNotNull ? updated_student_album : null; }
            set { updated_student_album = value; }
        }
    }

    /// <summary>
    /// Debug body with a single int level, sent with authentication.
    /// </summary>
    [Serializable]
    public class BackdoorUpdateUserLvRequest : ApiRequestData
    {
        [SerializeField]
        private int user_lv;

        public BackdoorUpdateUserLvRequest(int user_lv)
        {
            thisIsNotNull = true;
            this.user_lv = user_lv;
        }

        public override string Path
        {
            get { return @"backdoor/update_user_lv"; }
        }
        public override bool IsRequireAuth
        {
            get { return true; }
        }

        public int UserLv {
            get { return user_lv; }
            set { user_lv = value; }
        }
    }

    /// <summary>
    /// Reply carrying only the updated status.
    /// </summary>
    [Serializable]
    public class BackdoorUpdateUserLvResponse : ApiResponseData
    {
        [SerializeField]
        private UserStatus updated_user_status;


        public BackdoorUpdateUserLvResponse(UserStatus updated_user_status)
        {
            thisIsNotNull = true;
            this.updated_user_status = updated_user_status;
        }
        public UserStatus UpdatedUserStatus
        {
            get { return updated_user_status.ThisIsNotNull ? updated_user_status : null; }
            set { updated_user_status = value; }
        }
    }

    /// <summary>
    /// Debug body naming a user id, with no auth override, like the login and link-device requests.
    /// </summary>
    [Serializable]
    public class BackdoorTakeOverUserRequest : ApiRequestData
    {
        [SerializeField]
        private int user_id;

        public BackdoorTakeOverUserRequest(int user_id)
        {
            thisIsNotNull = true;
            this.user_id = user_id;
        }

        public override string Path
        {
            get { return @"backdoor/take_over_user"; }
        }

        public int UserId {
            get { return user_id; }
            set { user_id = value; }
        }
    }

    /// <summary>
    /// Reply with a user id and secret, the same pair of fields as StartupResponse and
    /// LinkDeviceResponse.
    /// </summary>
    [Serializable]
    public class BackdoorTakeOverUserResponse : ApiResponseData
    {
        [SerializeField]
        private int user_id;
        [SerializeField]
        private string secret;


        public BackdoorTakeOverUserResponse(int user_id, string secret)
        {
            thisIsNotNull = true;
            this.user_id = user_id;
            this.secret = secret;
        }
        public int UserId
        {
            get { return user_id; }
            set { user_id = value; }
        }
        public string Secret
        {
            get { return secret; }
            set { secret = value; }
        }
    }

    /// <summary>
    /// Debug body with an int product id and a payload string, sent with authentication.
    /// </summary>
    [Serializable]
    public class BackdoorDebugPurchaseRequest : ApiRequestData
    {
        [SerializeField]
        private int product_m_id;
        [SerializeField]
        private string payload;

        public BackdoorDebugPurchaseRequest(int product_m_id,string payload)
        {
            thisIsNotNull = true;
            this.product_m_id = product_m_id;
            this.payload = payload;
        }

        public override string Path
        {
            get { return @"backdoor/debug_purchase"; }
        }
        public override bool IsRequireAuth
        {
            get { return true; }
        }

        public int ProductMId {
            get { return product_m_id; }
            set { product_m_id = value; }
        }
        public string Payload {
            get { return payload; }
            set { payload = value; }
        }
    }

    /// <summary>
    /// Reply carrying the updated status and an array of updated money summaries.
    /// </summary>
    [Serializable]
    public class BackdoorDebugPurchaseResponse : ApiResponseData
    {
        [SerializeField]
        private UserStatus updated_user_status;
        [SerializeField]
        private UserShopMoneySummary[] updated_shop_money_summaries;


        public BackdoorDebugPurchaseResponse(UserStatus updated_user_status, UserShopMoneySummary[] updated_shop_money_summaries)
        {
            thisIsNotNull = true;
            this.updated_user_status = updated_user_status;
            this.updated_shop_money_summaries = updated_shop_money_summaries;
        }
        /// <summary>
        /// Same single-object rule: null when the flag is false, and the field must be non-null.
        /// </summary>
        public UserStatus UpdatedUserStatus
        {
            get { return updated_user_status.ThisIsNotNull ? updated_user_status : null; }
            set { updated_user_status = value; }
        }
        /// <summary>
        /// Same in-place scrub as LoginResponse.ShopMoneySummaries. The stored array is edited and
        /// returned, and a null field throws on the Length read.
        /// </summary>
        public UserShopMoneySummary[] UpdatedShopMoneySummaries
        {
            get
            {
                for (var i = 0; i < updated_shop_money_summaries.Length; i++)
                {
                    if (updated_shop_money_summaries[i] == null || !updated_shop_money_summaries[i].ThisIsNotNull)
                    {
                        updated_shop_money_summaries[i] = null;
                    }
                }
                return updated_shop_money_summaries;
            }
            set { updated_shop_money_summaries = value; }
        }
    }
}
