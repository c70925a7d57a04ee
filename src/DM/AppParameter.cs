/*
 * Reads a fixed set of named values from Private.ParameterMaster, converts most of them to int and
 * keeps a few as raw strings, then serves them through static read-only properties. A private
 * constructor does every lookup at once. The static Reset method builds a new instance and stores
 * it in one shared static field, and every public getter reads through that field. Reset therefore
 * has to run before any property is read, and each later Reset replaces all values together. Only
 * the constructor assigns the instance fields, so each instance is a fixed snapshot of the
 * parameter master as it stood when Reset ran.
 */
namespace Product.DM
{
    /// <summary>
    /// Holds one snapshot of parameter values. The constructor is private and no member returns the
    /// instance, so outside code never holds an AppParameter object. It reaches the values only
    /// through the static properties, and it creates a snapshot only through Reset.
    /// </summary>
    public class AppParameter
    {
        /// <summary>
        /// The single shared snapshot. It is null until Reset first runs, and until then every
        /// static getter below dereferences null and throws NullReferenceException. Reset assigns
        /// it only after the constructor has finished all lookups, so the previous reference stays
        /// in place for the whole time a new snapshot is being built.
        /// </summary>
        private static AppParameter instance;

        /// <summary>
        /// First of the int fields. Every int field is set from int.Parse of its key's Param
        /// string, so it holds exactly the parsed integer. Nothing here scales, converts units or
        /// checks ranges; any meaning such as seconds or minutes is left to the code that reads the
        /// property.
        /// </summary>
        private int staminaRepairTime;
        /// <summary>
        /// This field and the two story-name fields just below are copied straight from Param with
        /// no parsing. They cannot fail the way the int fields can, and they may hold any text,
        /// including empty text, because nothing here checks them.
        /// </summary>
        private string firstUserName;
        private string firstStoryFirstName;
        private string firstStoryLastName;
        /// <summary>
        /// These id-like values are separate numbered scalars rather than arrays: two home
        /// character ids, one background id, three student card ids and five yokai card ids. Each
        /// has its own key, field and property, so adding another one means adding all three.
        /// </summary>
        private int firstHomeCharacterMId1;
        private int firstHomeCharacterMId2;
        private int firstBackgroundMId;
        private int firstGainStudentCardMId1;
        private int firstGainStudentCardMId2;
        private int firstGainStudentCardMId3;
        private int firstGainYokaiCardMId1;
        private int firstGainYokaiCardMId2;
        private int firstGainYokaiCardMId3;
        private int firstGainYokaiCardMId4;
        private int firstGainYokaiCardMId5;
        /// <summary>
        /// These two are loaded independently of each other. This class derives no combined figure
        /// from them; any product or comparison of the two is computed by whoever reads them.
        /// </summary>
        private int maxLimitBreakCount;
        private int lvPerLimitBreak;
        /// <summary>
        /// The per-deck counts are not checked against deckAmount or against each other. Any set of
        /// non-throwing integers in the master is accepted here as is.
        /// </summary>
        private int studentNumInDeck;
        private int yokaiNumInDeck;
        /// <summary>
        /// From here through battleResurrectionCost, most fields come from BATTLE_-prefixed keys.
        /// maxSkillLv and maxIntimacy sit inside the run but use unprefixed keys. The constructor
        /// loads them in the same order as they are declared here.
        /// </summary>
        private int battleStudentOffenseWeight;
        private int battleStudentDefenceWeight;
        private int battleRepairSpSelectSkill;
        private int battleRepairSpAllSelectSkill;
        private int battleRepairSpSelectPower;
        private int battleRepairSpSelectLuck;
        /// <summary>
        /// Only rarities 3, 4 and 5 have an initial-SP field. Code that picks one of these by
        /// rarity gets no value from this class for rarities 1 or 2 and has to handle those cases
        /// itself.
        /// </summary>
        private int battleInitialSpRare3;
        private int battleInitialSpRare4;
        private int battleInitialSpRare5;
        /// <summary>
        /// Min and max are separate keys with no check between them. A master in which the min
        /// value exceeds the max value loads without error, and the two numbers are stored exactly
        /// as given.
        /// </summary>
        private int battleFluctuateDamageMin;
        private int battleFluctuateDamageMax;
        /// <summary>
        /// These rate fields are whole ints. If a master value is written with a decimal point,
        /// such as "1.5", int.Parse throws FormatException and the entire load is abandoned. Any
        /// fractional meaning therefore has to be encoded as an integer in the master.
        /// </summary>
        private int battleMinDamageRate;
        private int battleIntimacyEffectRate;
        private int battleMaxSp;
        private int maxSkillLv;
        private int battleCriticalPower;
        private int battleCriticalRate;
        /// <summary>
        /// Both caps are plain ints read as given. Zero or negative values parse successfully and
        /// are stored unchanged; this class applies no lower bound.
        /// </summary>
        private int battleMaxAdditionalDropAmount;
        private int battleMaxAdditionalLotteryCount;
        private int maxIntimacy;
        /// <summary>
        /// The luck-up rate and the luck-up count are independent keys. Nothing here multiplies one
        /// by the other or limits one by the other.
        /// </summary>
        private int battleLuckUpRatePer;
        private int battleMaxLuckUpCount;
        private int battleAttackTypeRate;
        private int battleResurrectionCost;
        private int mainStudentNum;
        /// <summary>
        /// An integer offset loaded from APP_TZ_OFFSET. A leading minus sign is accepted by
        /// int.Parse, so a Param of "-5" is stored as -5. No unit or time-zone object is built from
        /// it here.
        /// </summary>
        private int appTzOffset;
        /// <summary>
        /// Tutorial references: one quest id, one chapter id and three numbered story index fields.
        /// Each is looked up separately by its own key.
        /// </summary>
        private int tutorialQuestMId;
        private int tutorialStoryChapterMId;
        private int tutorialStory1MIndex;
        private int tutorialStory2MIndex;
        private int tutorialStory3MIndex;
        /// <summary>
        /// A whole number loaded from MAX_PRESENT_RECEIVABLE_DAY. No date arithmetic happens in
        /// this class.
        /// </summary>
        private int maxPresentReceivableDay;
        /// <summary>
        /// Eleven dormitory fields are declared together from here through
        /// dormitoryPatModeReturnSec, and they are loaded together in the constructor. They include
        /// three numbered care-point values plus separate time and count values. None is compared
        /// with another at load time.
        /// </summary>
        private int dormitoryCareCoolDownTime;
        private int dormitoryCarePoint1;
        private int dormitoryCarePoint2;
        private int dormitoryCarePoint3;
        private int dormitoryNextCareInterval;
        private int dormitoryFeverCarePoint;
        private int dormitoryMaxPatSec;
        private int dormitoryPatPoint;
        private int dormitoryPatCount;
        private int dormitoryPatResetHour;
        private int dormitoryPatModeReturnSec;
        /// <summary>
        /// The default, add and max card limits are three independent keys. Nothing enforces
        /// default ≤ max, and nothing checks that default plus some number of adds reaches max.
        /// Those relations hold only if the master data keeps them.
        /// </summary>
        private int deckAmount;
        private int defaultCardLimit;
        private int addCardLimit;
        private int maxCardLimit;
        /// <summary>
        /// Loaded as plain ints. Neither one is checked or combined at load time.
        /// </summary>
        private int crossPointLimit;
        private int battleAdditionalIntimacy;
        /// <summary>
        /// Three count caps for the strengthen and sell flows. They are stored exactly as parsed,
        /// so a value of 0 is kept as 0 and is not replaced by any default.
        /// </summary>
        private int maxStrengthenFeedCardCount;
        private int maxSellCardCount;
        private int maxStrengthenFeedItemCount;
        /// <summary>
        /// Four rarity thresholds, one each for student and yokai in strengthen and in sell. They
        /// are kept as separate keys, so changing one leaves the others untouched.
        /// </summary>
        private int studentHighRareForStrengthen;
        private int yokaiHighRareForStrengthen;
        private int studentHighRareForSell;
        private int yokaiHighRareForSell;
        /// <summary>
        /// Student sell bases exist only for rarities 3 to 5, while the yokai sell bases below
        /// cover rarities 1 to 5. The two sets are therefore not symmetric.
        /// </summary>
        private int studentSellBaseRarity3;
        private int studentSellBaseRarity4;
        private int studentSellBaseRarity5;
        private int yokaiSellBaseRarity1;
        private int yokaiSellBaseRarity2;
        private int yokaiSellBaseRarity3;
        private int yokaiSellBaseRarity4;
        private int yokaiSellBaseRarity5;
        /// <summary>
        /// Three general sell factors loaded next to the per-rarity bases. This class does no
        /// sell-price arithmetic with them.
        /// </summary>
        private int sellBaseCost;
        private int sellBaseLevel;
        private int sellRatioLevel;
        /// <summary>
        /// Evolution costs run from rarity 1 to 4 for both students and yokai, with no rarity 5 key
        /// in either set. Each value is read on its own.
        /// </summary>
        private int evolutionStudentCostRarity1;
        private int evolutionStudentCostRarity2;
        private int evolutionStudentCostRarity3;
        private int evolutionStudentCostRarity4;
        private int evolutionYokaiCostRarity1;
        private int evolutionYokaiCostRarity2;
        private int evolutionYokaiCostRarity3;
        private int evolutionYokaiCostRarity4;
        private int maxAp;
        /// <summary>
        /// Three numbered targeting rates. Nothing here checks that they sum to any total, so for
        /// example 50, 30 and 30 would load without complaint.
        /// </summary>
        private int enemyTargetingRate1;
        private int enemyTargetingRate2;
        private int enemyTargetingRate3;
        /// <summary>
        /// The three terms fields are raw strings taken from Param. They are not parsed or
        /// validated as URIs, so whatever text the master holds is returned as is.
        /// </summary>
        private string termsPrivacyUrl;
        private string termsTradeUrl;
        private string termsRamdomItemUrl;
        /// <summary>
        /// Consumption amounts for three actions. Like every other int field, these are stored
        /// unvalidated.
        /// </summary>
        private int repairStaminaMoneyConsumeAmount;
        private int repairStaminaItemConsumeAmount;
        private int addCardLimitConsumeAmount;
        /// <summary>
        /// The student strengthen block runs in order: coin values for rarities 1 to 5, then a coin
        /// cost rate and a coin level rate; skill-coin values for rarities 1 to 5 and a skill-coin
        /// cost rate, with no level rate; exp values for rarities 1 to 5; and limit-break costs for
        /// rarities 1 to 5.
        /// </summary>
        private int strengthenStudentCoinRare1;
        private int strengthenStudentCoinRare2;
        private int strengthenStudentCoinRare3;
        private int strengthenStudentCoinRare4;
        private int strengthenStudentCoinRare5;
        private int strengthenStudentCoinCostRate;
        private int strengthenStudentCoinLvRate;
        private int strengthenStudentSkillCoinRare1;
        private int strengthenStudentSkillCoinRare2;
        private int strengthenStudentSkillCoinRare3;
        private int strengthenStudentSkillCoinRare4;
        private int strengthenStudentSkillCoinRare5;
        private int strengthenStudentSkillCoinCostRate;
        private int strengthenStudentExpRare1;
        private int strengthenStudentExpRare2;
        private int strengthenStudentExpRare3;
        private int strengthenStudentExpRare4;
        private int strengthenStudentExpRare5;
        private int limitBreakStudentCostRare1;
        private int limitBreakStudentCostRare2;
        private int limitBreakStudentCostRare3;
        private int limitBreakStudentCostRare4;
        private int limitBreakStudentCostRare5;
        /// <summary>
        /// The yokai strengthen block matches the student block above field for field. Each key has
        /// YOKAI where the student keys have STUDENT, including the missing skill-coin level rate.
        /// </summary>
        private int strengthenYokaiCoinRare1;
        private int strengthenYokaiCoinRare2;
        private int strengthenYokaiCoinRare3;
        private int strengthenYokaiCoinRare4;
        private int strengthenYokaiCoinRare5;
        private int strengthenYokaiCoinCostRate;
        private int strengthenYokaiCoinLvRate;
        private int strengthenYokaiSkillCoinRare1;
        private int strengthenYokaiSkillCoinRare2;
        private int strengthenYokaiSkillCoinRare3;
        private int strengthenYokaiSkillCoinRare4;
        private int strengthenYokaiSkillCoinRare5;
        private int strengthenYokaiSkillCoinCostRate;
        private int strengthenYokaiExpRare1;
        private int strengthenYokaiExpRare2;
        private int strengthenYokaiExpRare3;
        private int strengthenYokaiExpRare4;
        private int strengthenYokaiExpRare5;
        private int limitBreakYokaiCostRare1;
        private int limitBreakYokaiCostRare2;
        private int limitBreakYokaiCostRare3;
        private int limitBreakYokaiCostRare4;
        private int limitBreakYokaiCostRare5;
        /// <summary>
        /// A count limit read as a plain int. No list is trimmed in this class.
        /// </summary>
        private int gachaHistoryLimit;
        /// <summary>
        /// Intimacy points exist only for rarities 3, 4 and 5, the same rarity range as the
        /// initial-SP fields.
        /// </summary>
        private int rare3IntimacyPoint;
        private int rare4IntimacyPoint;
        private int rare5IntimacyPoint;
        /// <summary>
        /// An hour value stored as parsed. No 0 to 23 range check happens here, so 24 or -1 would
        /// load without error.
        /// </summary>
        private int missionResetHour;
        private int greetListLimit;
        /// <summary>
        /// Twelve guild fields run from here through guildAutoDissolveDay. They mix a rank
        /// threshold, bonus values, a polling interval, list and member caps, and day counts, and
        /// each is loaded independently.
        /// </summary>
        private int guildOpenRank;
        private int guildBonusTime;
        private int guildBonusAtOne;
        private int guildBonusMaxRate;
        private int guildChatPollingInterval;
        private int guildChatMaxCount;
        private int guildSearchLimit;
        private int guildMaxMember;
        private int guildMaxApplicantNum;
        private int guildMaxBlockNum;
        private int guildAutoLeaveDay;
        private int guildAutoDissolveDay;
        /// <summary>
        /// A raw string, stored without parsing, just like the terms strings.
        /// </summary>
        private string lobiUrl;
        private int questDangerPer;
        private int homeLeftPeriod;
        private int dormitoryLeftPeriod;
        /// <summary>
        /// The on and off amounts are independent keys. Nothing requires one to be larger than the
        /// other.
        /// </summary>
        private int giftOnAmount;
        private int giftOffAmount;
        /// <summary>
        /// Three interval values, each stored as a bare int. The unit is decided by the code that
        /// reads the property.
        /// </summary>
        private int presentBoxUpdateInterval;
        private int footerChatPollingInterval;
        private int storyAutoModeInterval;
        /// <summary>
        /// The last field. Its lookup is also the last step of the constructor.
        /// </summary>
        private int favoriteStampMaxCount;

        /// <summary>
        /// Runs one Private.ParameterMaster.Get lookup for each field in declaration order and
        /// stores the result. If any lookup or parse throws, construction stops at that key, the
        /// partial object is discarded and the exception reaches Reset's caller. Every key string
        /// has to match the master's key text exactly; no trimming or case folding happens here.
        /// </summary>
        private AppParameter()
        {
            // int.Parse uses the Integer number style, so surrounding white space and a leading
            // sign are allowed. For example, "300" and " 300 " both give 300. "300.0" or "3e2"
            // throw FormatException, "2147483648" throws OverflowException because int.MaxValue is
            // 2147483647, and a null Param throws ArgumentNullException.
            staminaRepairTime = int.Parse(Private.ParameterMaster.Get("STAMINA_REPAIR_TIME").Param);
            // String keys skip int.Parse, so any text, including non-numeric text, is accepted as
            // is.
            firstUserName = Private.ParameterMaster.Get("FIRST_USER_NAME").Param;
            firstStoryFirstName = Private.ParameterMaster.Get("FIRST_STORY_FIRST_NAME").Param;
            firstStoryLastName = Private.ParameterMaster.Get("FIRST_STORY_LAST_NAME").Param;
            firstHomeCharacterMId1 = int.Parse(Private.ParameterMaster.Get("FIRST_HOME_CHARACTER_M_ID1").Param);
            firstHomeCharacterMId2 = int.Parse(Private.ParameterMaster.Get("FIRST_HOME_CHARACTER_M_ID2").Param);
            firstBackgroundMId = int.Parse(Private.ParameterMaster.Get("FIRST_BACKGROUND_M_ID").Param);
            // The three student ids and then the five yokai ids are read one by one. A bad value
            // in any of them stops the load before the fields after it.
            firstGainStudentCardMId1 = int.Parse(Private.ParameterMaster.Get("FIRST_GAIN_STUDENT_CARD_M_ID1").Param);
            firstGainStudentCardMId2 = int.Parse(Private.ParameterMaster.Get("FIRST_GAIN_STUDENT_CARD_M_ID2").Param);
            firstGainStudentCardMId3 = int.Parse(Private.ParameterMaster.Get("FIRST_GAIN_STUDENT_CARD_M_ID3").Param);
            firstGainYokaiCardMId1 = int.Parse(Private.ParameterMaster.Get("FIRST_GAIN_YOKAI_CARD_M_ID1").Param);
            firstGainYokaiCardMId2 = int.Parse(Private.ParameterMaster.Get("FIRST_GAIN_YOKAI_CARD_M_ID2").Param);
            firstGainYokaiCardMId3 = int.Parse(Private.ParameterMaster.Get("FIRST_GAIN_YOKAI_CARD_M_ID3").Param);
            firstGainYokaiCardMId4 = int.Parse(Private.ParameterMaster.Get("FIRST_GAIN_YOKAI_CARD_M_ID4").Param);
            firstGainYokaiCardMId5 = int.Parse(Private.ParameterMaster.Get("FIRST_GAIN_YOKAI_CARD_M_ID5").Param);
            // The loads from here through the deck counts fill the limit-break and deck fields,
            // one key each.
            maxLimitBreakCount = int.Parse(Private.ParameterMaster.Get("MAX_LIMIT_BREAK_COUNT").Param);
            lvPerLimitBreak = int.Parse(Private.ParameterMaster.Get("LV_PER_LIMIT_BREAK").Param);
            studentNumInDeck = int.Parse(Private.ParameterMaster.Get("STUDENT_NUM_IN_DECK").Param);
            yokaiNumInDeck = int.Parse(Private.ParameterMaster.Get("YOKAI_NUM_IN_DECK").Param);
            // Start of the battle lookups. Like the field declarations, this run includes
            // MAX_SKILL_LV and MAX_INTIMACY among the BATTLE_ keys.
            battleStudentOffenseWeight = int.Parse(Private.ParameterMaster.Get("BATTLE_STUDENT_OFFENSE_WEIGHT").Param);
            battleStudentDefenceWeight = int.Parse(Private.ParameterMaster.Get("BATTLE_STUDENT_DEFENCE_WEIGHT").Param);
            battleRepairSpSelectSkill = int.Parse(Private.ParameterMaster.Get("BATTLE_REPAIR_SP_SELECT_SKILL").Param);
            battleRepairSpAllSelectSkill = int.Parse(Private.ParameterMaster.Get("BATTLE_REPAIR_SP_ALL_SELECT_SKILL").Param);
            battleRepairSpSelectPower = int.Parse(Private.ParameterMaster.Get("BATTLE_REPAIR_SP_SELECT_POWER").Param);
            battleRepairSpSelectLuck = int.Parse(Private.ParameterMaster.Get("BATTLE_REPAIR_SP_SELECT_LUCK").Param);
            // Only RARE_3 to RARE_5 keys are read for initial SP.
            battleInitialSpRare3 = int.Parse(Private.ParameterMaster.Get("BATTLE_INITIAL_SP_RARE_3").Param);
            battleInitialSpRare4 = int.Parse(Private.ParameterMaster.Get("BATTLE_INITIAL_SP_RARE_4").Param);
            battleInitialSpRare5 = int.Parse(Private.ParameterMaster.Get("BATTLE_INITIAL_SP_RARE_5").Param);
            // The fluctuation min and max are parsed independently, with no ordering check between
            // them.
            battleFluctuateDamageMin = int.Parse(Private.ParameterMaster.Get("BATTLE_FLUCTUATE_DAMAGE_MIN").Param);
            battleFluctuateDamageMax = int.Parse(Private.ParameterMaster.Get("BATTLE_FLUCTUATE_DAMAGE_MAX").Param);
            battleMinDamageRate = int.Parse(Private.ParameterMaster.Get("BATTLE_MIN_DAMAGE_RATE").Param);
            battleIntimacyEffectRate = int.Parse(Private.ParameterMaster.Get("BATTLE_INTIMACY_EFFECT_RATE").Param);
            battleMaxSp = int.Parse(Private.ParameterMaster.Get("BATTLE_MAX_SP").Param);
            maxSkillLv = int.Parse(Private.ParameterMaster.Get("MAX_SKILL_LV").Param);
            battleCriticalPower = int.Parse(Private.ParameterMaster.Get("BATTLE_CRITICAL_POWER").Param);
            battleCriticalRate = int.Parse(Private.ParameterMaster.Get("BATTLE_CRITICAL_RATE").Param);
            battleMaxAdditionalDropAmount = int.Parse(Private.ParameterMaster.Get("BATTLE_MAX_ADDITIONAL_DROP_AMOUNT").Param);
            battleMaxAdditionalLotteryCount = int.Parse(Private.ParameterMaster.Get("BATTLE_MAX_ADDITIONAL_LOTTERY_COUNT").Param);
            maxIntimacy = int.Parse(Private.ParameterMaster.Get("MAX_INTIMACY").Param);
            battleLuckUpRatePer = int.Parse(Private.ParameterMaster.Get("BATTLE_LUCK_UP_RATE_PER").Param);
            battleMaxLuckUpCount = int.Parse(Private.ParameterMaster.Get("BATTLE_MAX_LUCK_UP_COUNT").Param);
            battleAttackTypeRate = int.Parse(Private.ParameterMaster.Get("BATTLE_ATTACK_TYPE_RATE").Param);
            battleResurrectionCost = int.Parse(Private.ParameterMaster.Get("BATTLE_RESURRECTION_COST").Param);
            mainStudentNum = int.Parse(Private.ParameterMaster.Get("MAIN_STUDENT_NUM").Param);
            // Negative text such as "-9" parses to -9 and is stored unchanged.
            appTzOffset = int.Parse(Private.ParameterMaster.Get("APP_TZ_OFFSET").Param);
            // The tutorial ids and indexes are read one by one; each is a separate key.
            tutorialQuestMId = int.Parse(Private.ParameterMaster.Get("TUTORIAL_QUEST_M_ID").Param);
            tutorialStoryChapterMId = int.Parse(Private.ParameterMaster.Get("TUTORIAL_STORY_CHAPTER_M_ID").Param);
            tutorialStory1MIndex = int.Parse(Private.ParameterMaster.Get("TUTORIAL_STORY1_M_INDEX").Param);
            tutorialStory2MIndex = int.Parse(Private.ParameterMaster.Get("TUTORIAL_STORY2_M_INDEX").Param);
            tutorialStory3MIndex = int.Parse(Private.ParameterMaster.Get("TUTORIAL_STORY3_M_INDEX").Param);
            maxPresentReceivableDay = int.Parse(Private.ParameterMaster.Get("MAX_PRESENT_RECEIVABLE_DAY").Param);
            // The dormitory lookups run from here to the pat-mode key, one per field.
            dormitoryCareCoolDownTime = int.Parse(Private.ParameterMaster.Get("DORMITORY_CARE_COOL_DOWN_TIME").Param);
            dormitoryCarePoint1 = int.Parse(Private.ParameterMaster.Get("DORMITORY_CARE_POINT1").Param);
            dormitoryCarePoint2 = int.Parse(Private.ParameterMaster.Get("DORMITORY_CARE_POINT2").Param);
            dormitoryCarePoint3 = int.Parse(Private.ParameterMaster.Get("DORMITORY_CARE_POINT3").Param);
            dormitoryNextCareInterval = int.Parse(Private.ParameterMaster.Get("DORMITORY_NEXT_CARE_INTERVAL").Param);
            dormitoryFeverCarePoint = int.Parse(Private.ParameterMaster.Get("DORMITORY_FEVER_CARE_POINT").Param);
            dormitoryMaxPatSec = int.Parse(Private.ParameterMaster.Get("DORMITORY_MAX_PAT_SEC").Param);
            dormitoryPatPoint = int.Parse(Private.ParameterMaster.Get("DORMITORY_PAT_POINT").Param);
            dormitoryPatCount = int.Parse(Private.ParameterMaster.Get("DORMITORY_PAT_COUNT").Param);
            dormitoryPatResetHour = int.Parse(Private.ParameterMaster.Get("DORMITORY_PAT_RESET_HOUR").Param);
            dormitoryPatModeReturnSec = int.Parse(Private.ParameterMaster.Get("DORMITORY_PAT_MODE_RETURN_SEC").Param);
            deckAmount = int.Parse(Private.ParameterMaster.Get("DECK_AMOUNT").Param);
            // The three card-limit keys are parsed with no relation checks between them.
            defaultCardLimit = int.Parse(Private.ParameterMaster.Get("DEFAULT_CARD_LIMIT").Param);
            addCardLimit = int.Parse(Private.ParameterMaster.Get("ADD_CARD_LIMIT").Param);
            maxCardLimit = int.Parse(Private.ParameterMaster.Get("MAX_CARD_LIMIT").Param);
            crossPointLimit = int.Parse(Private.ParameterMaster.Get("CROSS_POINT_LIMIT").Param);
            battleAdditionalIntimacy = int.Parse(Private.ParameterMaster.Get("BATTLE_ADDITIONAL_INTIMACY").Param);
            maxStrengthenFeedCardCount = int.Parse(Private.ParameterMaster.Get("MAX_STRENGTHEN_FEED_CARD_COUNT").Param);
            maxSellCardCount = int.Parse(Private.ParameterMaster.Get("MAX_SELL_CARD_COUNT").Param);
            maxStrengthenFeedItemCount = int.Parse(Private.ParameterMaster.Get("MAX_STRENGTHEN_FEED_ITEM_COUNT").Param);
            // The four rarity thresholds are read in the order strengthen student, strengthen
            // yokai, sell student, sell yokai.
            studentHighRareForStrengthen = int.Parse(Private.ParameterMaster.Get("STUDENT_HIGH_RARE_FOR_STRENGTHEN").Param);
            yokaiHighRareForStrengthen = int.Parse(Private.ParameterMaster.Get("YOKAI_HIGH_RARE_FOR_STRENGTHEN").Param);
            studentHighRareForSell = int.Parse(Private.ParameterMaster.Get("STUDENT_HIGH_RARE_FOR_SELL").Param);
            yokaiHighRareForSell = int.Parse(Private.ParameterMaster.Get("YOKAI_HIGH_RARE_FOR_SELL").Param);
            // Student sell bases are read for rarity keys 3 to 5 only, and yokai sell bases for 1
            // to 5.
            studentSellBaseRarity3 = int.Parse(Private.ParameterMaster.Get("STUDENT_SELL_BASE_RARITY3").Param);
            studentSellBaseRarity4 = int.Parse(Private.ParameterMaster.Get("STUDENT_SELL_BASE_RARITY4").Param);
            studentSellBaseRarity5 = int.Parse(Private.ParameterMaster.Get("STUDENT_SELL_BASE_RARITY5").Param);
            yokaiSellBaseRarity1 = int.Parse(Private.ParameterMaster.Get("YOKAI_SELL_BASE_RARITY1").Param);
            yokaiSellBaseRarity2 = int.Parse(Private.ParameterMaster.Get("YOKAI_SELL_BASE_RARITY2").Param);
            yokaiSellBaseRarity3 = int.Parse(Private.ParameterMaster.Get("YOKAI_SELL_BASE_RARITY3").Param);
            yokaiSellBaseRarity4 = int.Parse(Private.ParameterMaster.Get("YOKAI_SELL_BASE_RARITY4").Param);
            yokaiSellBaseRarity5 = int.Parse(Private.ParameterMaster.Get("YOKAI_SELL_BASE_RARITY5").Param);
            sellBaseCost = int.Parse(Private.ParameterMaster.Get("SELL_BASE_COST").Param);
            sellBaseLevel = int.Parse(Private.ParameterMaster.Get("SELL_BASE_LEVEL").Param);
            sellRatioLevel = int.Parse(Private.ParameterMaster.Get("SELL_RATIO_LEVEL").Param);
            // Evolution costs are read for rarities 1 to 4 only.
            evolutionStudentCostRarity1 = int.Parse(Private.ParameterMaster.Get("EVOLUTION_STUDENT_COST_RARITY1").Param);
            evolutionStudentCostRarity2 = int.Parse(Private.ParameterMaster.Get("EVOLUTION_STUDENT_COST_RARITY2").Param);
            evolutionStudentCostRarity3 = int.Parse(Private.ParameterMaster.Get("EVOLUTION_STUDENT_COST_RARITY3").Param);
            evolutionStudentCostRarity4 = int.Parse(Private.ParameterMaster.Get("EVOLUTION_STUDENT_COST_RARITY4").Param);
            evolutionYokaiCostRarity1 = int.Parse(Private.ParameterMaster.Get("EVOLUTION_YOKAI_COST_RARITY1").Param);
            evolutionYokaiCostRarity2 = int.Parse(Private.ParameterMaster.Get("EVOLUTION_YOKAI_COST_RARITY2").Param);
            evolutionYokaiCostRarity3 = int.Parse(Private.ParameterMaster.Get("EVOLUTION_YOKAI_COST_RARITY3").Param);
            evolutionYokaiCostRarity4 = int.Parse(Private.ParameterMaster.Get("EVOLUTION_YOKAI_COST_RARITY4").Param);
            maxAp = int.Parse(Private.ParameterMaster.Get("MAX_AP").Param);
            // The enemy targeting keys use an underscore before the digit (RATE_1). Many other
            // numbered keys do not, so each key has to be copied exactly rather than assumed from
            // a pattern.
            enemyTargetingRate1 = int.Parse(Private.ParameterMaster.Get("ENEMY_TARGETING_RATE_1").Param);
            enemyTargetingRate2 = int.Parse(Private.ParameterMaster.Get("ENEMY_TARGETING_RATE_2").Param);
            enemyTargetingRate3 = int.Parse(Private.ParameterMaster.Get("ENEMY_TARGETING_RATE_3").Param);
            // Three strings copied from Param as they are, with no URI parsing.
            termsPrivacyUrl = Private.ParameterMaster.Get("TERMS_PRIVACY_URL").Param;
            termsTradeUrl = Private.ParameterMaster.Get("TERMS_TRADE_URL").Param;
            termsRamdomItemUrl = Private.ParameterMaster.Get("TERMS_RAMDOM_ITEM_URL").Param;
            repairStaminaMoneyConsumeAmount = int.Parse(Private.ParameterMaster.Get("REPAIR_STAMINA_MONEY_CONSUME_AMOUNT").Param);
            repairStaminaItemConsumeAmount = int.Parse(Private.ParameterMaster.Get("REPAIR_STAMINA_ITEM_CONSUME_AMOUNT").Param);
            addCardLimitConsumeAmount = int.Parse(Private.ParameterMaster.Get("ADD_CARD_LIMIT_CONSUME_AMOUNT").Param);
            // The student strengthen lookups start here, in the same order as their fields are
            // declared.
            strengthenStudentCoinRare1 = int.Parse(Private.ParameterMaster.Get("STRENGTHEN_STUDENT_COIN_RARE1").Param);
            strengthenStudentCoinRare2 = int.Parse(Private.ParameterMaster.Get("STRENGTHEN_STUDENT_COIN_RARE2").Param);
            strengthenStudentCoinRare3 = int.Parse(Private.ParameterMaster.Get("STRENGTHEN_STUDENT_COIN_RARE3").Param);
            strengthenStudentCoinRare4 = int.Parse(Private.ParameterMaster.Get("STRENGTHEN_STUDENT_COIN_RARE4").Param);
            strengthenStudentCoinRare5 = int.Parse(Private.ParameterMaster.Get("STRENGTHEN_STUDENT_COIN_RARE5").Param);
            strengthenStudentCoinCostRate = int.Parse(Private.ParameterMaster.Get("STRENGTHEN_STUDENT_COIN_COST_RATE").Param);
            strengthenStudentCoinLvRate = int.Parse(Private.ParameterMaster.Get("STRENGTHEN_STUDENT_COIN_LV_RATE").Param);
            strengthenStudentSkillCoinRare1 = int.Parse(Private.ParameterMaster.Get("STRENGTHEN_STUDENT_SKILL_COIN_RARE1").Param);
            strengthenStudentSkillCoinRare2 = int.Parse(Private.ParameterMaster.Get("STRENGTHEN_STUDENT_SKILL_COIN_RARE2").Param);
            strengthenStudentSkillCoinRare3 = int.Parse(Private.ParameterMaster.Get("STRENGTHEN_STUDENT_SKILL_COIN_RARE3").Param);
            strengthenStudentSkillCoinRare4 = int.Parse(Private.ParameterMaster.Get("STRENGTHEN_STUDENT_SKILL_COIN_RARE4").Param);
            strengthenStudentSkillCoinRare5 = int.Parse(Private.ParameterMaster.Get("STRENGTHEN_STUDENT_SKILL_COIN_RARE5").Param);
            strengthenStudentSkillCoinCostRate = int.Parse(Private.ParameterMaster.Get("STRENGTHEN_STUDENT_SKILL_COIN_COST_RATE").Param);
            strengthenStudentExpRare1 = int.Parse(Private.ParameterMaster.Get("STRENGTHEN_STUDENT_EXP_RARE1").Param);
            strengthenStudentExpRare2 = int.Parse(Private.ParameterMaster.Get("STRENGTHEN_STUDENT_EXP_RARE2").Param);
            strengthenStudentExpRare3 = int.Parse(Private.ParameterMaster.Get("STRENGTHEN_STUDENT_EXP_RARE3").Param);
            strengthenStudentExpRare4 = int.Parse(Private.ParameterMaster.Get("STRENGTHEN_STUDENT_EXP_RARE4").Param);
            strengthenStudentExpRare5 = int.Parse(Private.ParameterMaster.Get("STRENGTHEN_STUDENT_EXP_RARE5").Param);
            limitBreakStudentCostRare1 = int.Parse(Private.ParameterMaster.Get("LIMIT_BREAK_STUDENT_COST_RARE1").Param);
            limitBreakStudentCostRare2 = int.Parse(Private.ParameterMaster.Get("LIMIT_BREAK_STUDENT_COST_RARE2").Param);
            limitBreakStudentCostRare3 = int.Parse(Private.ParameterMaster.Get("LIMIT_BREAK_STUDENT_COST_RARE3").Param);
            limitBreakStudentCostRare4 = int.Parse(Private.ParameterMaster.Get("LIMIT_BREAK_STUDENT_COST_RARE4").Param);
            limitBreakStudentCostRare5 = int.Parse(Private.ParameterMaster.Get("LIMIT_BREAK_STUDENT_COST_RARE5").Param);
            // The yokai strengthen lookups mirror the student ones, with YOKAI in each key.
            strengthenYokaiCoinRare1 = int.Parse(Private.ParameterMaster.Get("STRENGTHEN_YOKAI_COIN_RARE1").Param);
            strengthenYokaiCoinRare2 = int.Parse(Private.ParameterMaster.Get("STRENGTHEN_YOKAI_COIN_RARE2").Param);
            strengthenYokaiCoinRare3 = int.Parse(Private.ParameterMaster.Get("STRENGTHEN_YOKAI_COIN_RARE3").Param);
            strengthenYokaiCoinRare4 = int.Parse(Private.ParameterMaster.Get("STRENGTHEN_YOKAI_COIN_RARE4").Param);
            strengthenYokaiCoinRare5 = int.Parse(Private.ParameterMaster.Get("STRENGTHEN_YOKAI_COIN_RARE5").Param);
            strengthenYokaiCoinCostRate = int.Parse(Private.ParameterMaster.Get("STRENGTHEN_YOKAI_COIN_COST_RATE").Param);
            strengthenYokaiCoinLvRate = int.Parse(Private.ParameterMaster.Get("STRENGTHEN_YOKAI_COIN_LV_RATE").Param);
            strengthenYokaiSkillCoinRare1 = int.Parse(Private.ParameterMaster.Get("STRENGTHEN_YOKAI_SKILL_COIN_RARE1").Param);
            strengthenYokaiSkillCoinRare2 = int.Parse(Private.ParameterMaster.Get("STRENGTHEN_YOKAI_SKILL_COIN_RARE2").Param);
            strengthenYokaiSkillCoinRare3 = int.Parse(Private.ParameterMaster.Get("STRENGTHEN_YOKAI_SKILL_COIN_RARE3").Param);
            strengthenYokaiSkillCoinRare4 = int.Parse(Private.ParameterMaster.Get("STRENGTHEN_YOKAI_SKILL_COIN_RARE4").Param);
            strengthenYokaiSkillCoinRare5 = int.Parse(Private.ParameterMaster.Get("STRENGTHEN_YOKAI_SKILL_COIN_RARE5").Param);
            strengthenYokaiSkillCoinCostRate = int.Parse(Private.ParameterMaster.Get("STRENGTHEN_YOKAI_SKILL_COIN_COST_RATE").Param);
            strengthenYokaiExpRare1 = int.Parse(Private.ParameterMaster.Get("STRENGTHEN_YOKAI_EXP_RARE1").Param);
            strengthenYokaiExpRare2 = int.Parse(Private.ParameterMaster.Get("STRENGTHEN_YOKAI_EXP_RARE2").Param);
            strengthenYokaiExpRare3 = int.Parse(Private.ParameterMaster.Get("STRENGTHEN_YOKAI_EXP_RARE3").Param);
            strengthenYokaiExpRare4 = int.Parse(Private.ParameterMaster.Get("STRENGTHEN_YOKAI_EXP_RARE4").Param);
            strengthenYokaiExpRare5 = int.Parse(Private.ParameterMaster.Get("STRENGTHEN_YOKAI_EXP_RARE5").Param);
            limitBreakYokaiCostRare1 = int.Parse(Private.ParameterMaster.Get("LIMIT_BREAK_YOKAI_COST_RARE1").Param);
            limitBreakYokaiCostRare2 = int.Parse(Private.ParameterMaster.Get("LIMIT_BREAK_YOKAI_COST_RARE2").Param);
            limitBreakYokaiCostRare3 = int.Parse(Private.ParameterMaster.Get("LIMIT_BREAK_YOKAI_COST_RARE3").Param);
            limitBreakYokaiCostRare4 = int.Parse(Private.ParameterMaster.Get("LIMIT_BREAK_YOKAI_COST_RARE4").Param);
            limitBreakYokaiCostRare5 = int.Parse(Private.ParameterMaster.Get("LIMIT_BREAK_YOKAI_COST_RARE5").Param);
            // After the strengthen blocks, single keys follow for gacha history, intimacy points
            // and the mission hour.
            gachaHistoryLimit = int.Parse(Private.ParameterMaster.Get("GACHA_HISTORY_LIMIT").Param);
            rare3IntimacyPoint = int.Parse(Private.ParameterMaster.Get("RARE3_INTIMACY_POINT").Param);
            rare4IntimacyPoint = int.Parse(Private.ParameterMaster.Get("RARE4_INTIMACY_POINT").Param);
            rare5IntimacyPoint = int.Parse(Private.ParameterMaster.Get("RARE5_INTIMACY_POINT").Param);
            missionResetHour = int.Parse(Private.ParameterMaster.Get("MISSION_RESET_HOUR").Param);
            greetListLimit = int.Parse(Private.ParameterMaster.Get("GREET_LIST_LIMIT").Param);
            // The guild lookups run from here to GUILD_AUTO_DISSOLVE_DAY, one key each.
            guildOpenRank = int.Parse(Private.ParameterMaster.Get("GUILD_OPEN_RANK").Param);
            guildBonusTime = int.Parse(Private.ParameterMaster.Get("GUILD_BONUS_TIME").Param);
            guildBonusAtOne = int.Parse(Private.ParameterMaster.Get("GUILD_BONUS_AT_ONE").Param);
            guildBonusMaxRate = int.Parse(Private.ParameterMaster.Get("GUILD_BONUS_MAX_RATE").Param);
            guildChatPollingInterval = int.Parse(Private.ParameterMaster.Get("GUILD_CHAT_POLLING_INTERVAL").Param);
            guildChatMaxCount = int.Parse(Private.ParameterMaster.Get("GUILD_CHAT_MAX_COUNT").Param);
            guildSearchLimit = int.Parse(Private.ParameterMaster.Get("GUILD_SEARCH_LIMIT").Param);
            guildMaxMember = int.Parse(Private.ParameterMaster.Get("GUILD_MAX_MEMBER").Param);
            guildMaxApplicantNum = int.Parse(Private.ParameterMaster.Get("GUILD_MAX_APPLICANT_NUM").Param);
            guildMaxBlockNum = int.Parse(Private.ParameterMaster.Get("GUILD_MAX_BLOCK_NUM").Param);
            guildAutoLeaveDay = int.Parse(Private.ParameterMaster.Get("GUILD_AUTO_LEAVE_DAY").Param);
            guildAutoDissolveDay = int.Parse(Private.ParameterMaster.Get("GUILD_AUTO_DISSOLVE_DAY").Param);
            // A raw string that skips int.Parse like the other URL fields.
            lobiUrl = Private.ParameterMaster.Get("LOBI_URL").Param;
            // The remaining int keys are parsed in declaration order.
            questDangerPer = int.Parse(Private.ParameterMaster.Get("QUEST_DANGER_PER").Param);
            homeLeftPeriod = int.Parse(Private.ParameterMaster.Get("HOME_LEFT_PERIOD").Param);
            dormitoryLeftPeriod = int.Parse(Private.ParameterMaster.Get("DORMITORY_LEFT_PERIOD").Param);
            giftOnAmount = int.Parse(Private.ParameterMaster.Get("GIFT_ON_AMOUNT").Param);
            giftOffAmount = int.Parse(Private.ParameterMaster.Get("GIFT_OFF_AMOUNT").Param);
            presentBoxUpdateInterval = int.Parse(Private.ParameterMaster.Get("PRESENT_BOX_UPDATE_INTERVAL").Param);
            footerChatPollingInterval = int.Parse(Private.ParameterMaster.Get("FOOTER_CHAT_POLLING_INTERVAL").Param);
            storyAutoModeInterval = int.Parse(Private.ParameterMaster.Get("STORY_AUTO_MODE_INTERVAL").Param);
            // The final lookup. Only after this line returns does Reset store the new instance, so
            // a failure on any key, including this last one, leaves the previous snapshot in
            // place.
            favoriteStampMaxCount = int.Parse(Private.ParameterMaster.Get("FAVORITE_STAMP_MAX_COUNT").Param);
        }

        /// <summary>
        /// Each static getter reads the instance field on every call and caches nothing. Two reads
        /// with a Reset between them can return values from different snapshots, so related values
        /// are consistent only when read without a Reset in between.
        /// </summary>
        public static int StaminaRepairTime { get { return instance.staminaRepairTime; } }
        /// <summary>
        /// String getters return the reference stored at load. Strings are immutable, so callers
        /// cannot change the snapshot through these properties.
        /// </summary>
        public static string FirstUserName { get { return instance.firstUserName; } }
        public static string FirstStoryFirstName { get { return instance.firstStoryFirstName; } }
        public static string FirstStoryLastName { get { return instance.firstStoryLastName; } }
        public static int FirstHomeCharacterMId1 { get { return instance.firstHomeCharacterMId1; } }
        public static int FirstHomeCharacterMId2 { get { return instance.firstHomeCharacterMId2; } }
        public static int FirstBackgroundMId { get { return instance.firstBackgroundMId; } }
        /// <summary>
        /// The numbered id properties mirror the numbered fields one to one. There is no indexed
        /// accessor, so callers choose a property by name.
        /// </summary>
        public static int FirstGainStudentCardMId1 { get { return instance.firstGainStudentCardMId1; } }
        public static int FirstGainStudentCardMId2 { get { return instance.firstGainStudentCardMId2; } }
        public static int FirstGainStudentCardMId3 { get { return instance.firstGainStudentCardMId3; } }
        public static int FirstGainYokaiCardMId1 { get { return instance.firstGainYokaiCardMId1; } }
        public static int FirstGainYokaiCardMId2 { get { return instance.firstGainYokaiCardMId2; } }
        public static int FirstGainYokaiCardMId3 { get { return instance.firstGainYokaiCardMId3; } }
        public static int FirstGainYokaiCardMId4 { get { return instance.firstGainYokaiCardMId4; } }
        public static int FirstGainYokaiCardMId5 { get { return instance.firstGainYokaiCardMId5; } }
        public static int MaxLimitBreakCount { get { return instance.maxLimitBreakCount; } }
        public static int LvPerLimitBreak { get { return instance.lvPerLimitBreak; } }
        public static int StudentNumInDeck { get { return instance.studentNumInDeck; } }
        public static int YokaiNumInDeck { get { return instance.yokaiNumInDeck; } }
        public static int BattleStudentOffenseWeight { get { return instance.battleStudentOffenseWeight; } }
        public static int BattleStudentDefenceWeight { get { return instance.battleStudentDefenceWeight; } }
        public static int BattleRepairSpSelectSkill { get { return instance.battleRepairSpSelectSkill; } }
        public static int BattleRepairSpAllSelectSkill { get { return instance.battleRepairSpAllSelectSkill; } }
        public static int BattleRepairSpSelectPower { get { return instance.battleRepairSpSelectPower; } }
        public static int BattleRepairSpSelectLuck { get { return instance.battleRepairSpSelectLuck; } }
        /// <summary>
        /// Only Rare3 to Rare5 properties exist. Callers with a rarity below 3 have no property to
        /// read.
        /// </summary>
        public static int BattleInitialSpRare3 { get { return instance.battleInitialSpRare3; } }
        public static int BattleInitialSpRare4 { get { return instance.battleInitialSpRare4; } }
        public static int BattleInitialSpRare5 { get { return instance.battleInitialSpRare5; } }
        public static int BattleFluctuateDamageMin { get { return instance.battleFluctuateDamageMin; } }
        public static int BattleFluctuateDamageMax { get { return instance.battleFluctuateDamageMax; } }
        public static int BattleMinDamageRate { get { return instance.battleMinDamageRate; } }
        public static int BattleIntimacyEffectRate { get { return instance.battleIntimacyEffectRate; } }
        public static int BattleMaxSp { get { return instance.battleMaxSp; } }
        public static int MaxSkillLv { get { return instance.maxSkillLv; } }
        public static int BattleCriticalPower { get { return instance.battleCriticalPower; } }
        public static int BattleCriticalRate { get { return instance.battleCriticalRate; } }
        public static int BattleMaxAdditionalDropAmount { get { return instance.battleMaxAdditionalDropAmount; } }
        public static int BattleMaxAdditionalLotteryCount { get { return instance.battleMaxAdditionalLotteryCount; } }
        public static int MaxIntimacy { get { return instance.maxIntimacy; } }
        public static int BattleLuckUpRatePer { get { return instance.battleLuckUpRatePer; } }
        public static int BattleMaxLuckUpCount { get { return instance.battleMaxLuckUpCount; } }
        public static int BattleAttackTypeRate { get { return instance.battleAttackTypeRate; } }
        public static int BattleResurrectionCost { get { return instance.battleResurrectionCost; } }
        public static int MainStudentNum { get { return instance.mainStudentNum; } }
        public static int AppTzOffset { get { return instance.appTzOffset; } }
        public static int TutorialQuestMId { get { return instance.tutorialQuestMId; } }
        public static int TutorialStoryChapterMId { get { return instance.tutorialStoryChapterMId; } }
        public static int TutorialStory1MIndex { get { return instance.tutorialStory1MIndex; } }
        public static int TutorialStory2MIndex { get { return instance.tutorialStory2MIndex; } }
        public static int TutorialStory3MIndex { get { return instance.tutorialStory3MIndex; } }
        public static int MaxPresentReceivableDay { get { return instance.maxPresentReceivableDay; } }
        public static int DormitoryCareCoolDownTime { get { return instance.dormitoryCareCoolDownTime; } }
        public static int DormitoryCarePoint1 { get { return instance.dormitoryCarePoint1; } }
        public static int DormitoryCarePoint2 { get { return instance.dormitoryCarePoint2; } }
        public static int DormitoryCarePoint3 { get { return instance.dormitoryCarePoint3; } }
        public static int DormitoryNextCareInterval { get { return instance.dormitoryNextCareInterval; } }
        public static int DormitoryFeverCarePoint { get { return instance.dormitoryFeverCarePoint; } }
        public static int DormitoryMaxPatSec { get { return instance.dormitoryMaxPatSec; } }
        public static int DormitoryPatPoint { get { return instance.dormitoryPatPoint; } }
        public static int DormitoryPatCount { get { return instance.dormitoryPatCount; } }
        public static int DormitoryPatResetHour { get { return instance.dormitoryPatResetHour; } }
        public static int DormitoryPatModeReturnSec { get { return instance.dormitoryPatModeReturnSec; } }
        /// <summary>
        /// The deck and card-limit properties return the raw parsed values. Any clamp, such as
        /// keeping a limit at or below MaxCardLimit, has to be applied by the caller.
        /// </summary>
        public static int DeckAmount { get { return instance.deckAmount; } }
        public static int DefaultCardLimit { get { return instance.defaultCardLimit; } }
        public static int AddCardLimit { get { return instance.addCardLimit; } }
        public static int MaxCardLimit { get { return instance.maxCardLimit; } }
        public static int CrossPointLimit { get { return instance.crossPointLimit; } }
        public static int BattleAdditionalIntimacy { get { return instance.battleAdditionalIntimacy; } }
        public static int MaxStrengthenFeedCardCount { get { return instance.maxStrengthenFeedCardCount; } }
        public static int MaxSellCardCount { get { return instance.maxSellCardCount; } }
        public static int MaxStrengthenFeedItemCount { get { return instance.maxStrengthenFeedItemCount; } }
        public static int StudentHighRareForStrengthen { get { return instance.studentHighRareForStrengthen; } }
        public static int YokaiHighRareForStrengthen { get { return instance.yokaiHighRareForStrengthen; } }
        public static int StudentHighRareForSell { get { return instance.studentHighRareForSell; } }
        public static int YokaiHighRareForSell { get { return instance.yokaiHighRareForSell; } }
        /// <summary>
        /// The student sell properties start at rarity 3, while the yokai ones that follow start at
        /// rarity 1.
        /// </summary>
        public static int StudentSellBaseRarity3 { get { return instance.studentSellBaseRarity3; } }
        public static int StudentSellBaseRarity4 { get { return instance.studentSellBaseRarity4; } }
        public static int StudentSellBaseRarity5 { get { return instance.studentSellBaseRarity5; } }
        public static int YokaiSellBaseRarity1 { get { return instance.yokaiSellBaseRarity1; } }
        public static int YokaiSellBaseRarity2 { get { return instance.yokaiSellBaseRarity2; } }
        public static int YokaiSellBaseRarity3 { get { return instance.yokaiSellBaseRarity3; } }
        public static int YokaiSellBaseRarity4 { get { return instance.yokaiSellBaseRarity4; } }
        public static int YokaiSellBaseRarity5 { get { return instance.yokaiSellBaseRarity5; } }
        public static int SellBaseCost { get { return instance.sellBaseCost; } }
        public static int SellBaseLevel { get { return instance.sellBaseLevel; } }
        public static int SellRatioLevel { get { return instance.sellRatioLevel; } }
        /// <summary>
        /// The evolution cost properties stop at rarity 4 for both students and yokai.
        /// </summary>
        public static int EvolutionStudentCostRarity1 { get { return instance.evolutionStudentCostRarity1; } }
        public static int EvolutionStudentCostRarity2 { get { return instance.evolutionStudentCostRarity2; } }
        public static int EvolutionStudentCostRarity3 { get { return instance.evolutionStudentCostRarity3; } }
        public static int EvolutionStudentCostRarity4 { get { return instance.evolutionStudentCostRarity4; } }
        public static int EvolutionYokaiCostRarity1 { get { return instance.evolutionYokaiCostRarity1; } }
        public static int EvolutionYokaiCostRarity2 { get { return instance.evolutionYokaiCostRarity2; } }
        public static int EvolutionYokaiCostRarity3 { get { return instance.evolutionYokaiCostRarity3; } }
        public static int EvolutionYokaiCostRarity4 { get { return instance.evolutionYokaiCostRarity4; } }
        public static int MaxAp { get { return instance.maxAp; } }
        public static int EnemyTargetingRate1 { get { return instance.enemyTargetingRate1; } }
        public static int EnemyTargetingRate2 { get { return instance.enemyTargetingRate2; } }
        public static int EnemyTargetingRate3 { get { return instance.enemyTargetingRate3; } }
        /// <summary>
        /// These properties return exactly the stored text. An empty string in the master comes
        /// back empty, with no fallback value.
        /// </summary>
        public static string TermsPrivacyUrl { get { return instance.termsPrivacyUrl; } }
        public static string TermsTradeUrl { get { return instance.termsTradeUrl; } }
        public static string TermsRamdomItemUrl { get { return instance.termsRamdomItemUrl; } }
        public static int RepairStaminaMoneyConsumeAmount { get { return instance.repairStaminaMoneyConsumeAmount; } }
        public static int RepairStaminaItemConsumeAmount { get { return instance.repairStaminaItemConsumeAmount; } }
        public static int AddCardLimitConsumeAmount { get { return instance.addCardLimitConsumeAmount; } }
        /// <summary>
        /// The student strengthen properties follow the same order and gaps as their fields,
        /// including the absence of a skill-coin level-rate property.
        /// </summary>
        public static int StrengthenStudentCoinRare1 { get { return instance.strengthenStudentCoinRare1; } }
        public static int StrengthenStudentCoinRare2 { get { return instance.strengthenStudentCoinRare2; } }
        public static int StrengthenStudentCoinRare3 { get { return instance.strengthenStudentCoinRare3; } }
        public static int StrengthenStudentCoinRare4 { get { return instance.strengthenStudentCoinRare4; } }
        public static int StrengthenStudentCoinRare5 { get { return instance.strengthenStudentCoinRare5; } }
        public static int StrengthenStudentCoinCostRate { get { return instance.strengthenStudentCoinCostRate; } }
        public static int StrengthenStudentCoinLvRate { get { return instance.strengthenStudentCoinLvRate; } }
        public static int StrengthenStudentSkillCoinRare1 { get { return instance.strengthenStudentSkillCoinRare1; } }
        public static int StrengthenStudentSkillCoinRare2 { get { return instance.strengthenStudentSkillCoinRare2; } }
        public static int StrengthenStudentSkillCoinRare3 { get { return instance.strengthenStudentSkillCoinRare3; } }
        public static int StrengthenStudentSkillCoinRare4 { get { return instance.strengthenStudentSkillCoinRare4; } }
        public static int StrengthenStudentSkillCoinRare5 { get { return instance.strengthenStudentSkillCoinRare5; } }
        public static int StrengthenStudentSkillCoinCostRate { get { return instance.strengthenStudentSkillCoinCostRate; } }
        public static int StrengthenStudentExpRare1 { get { return instance.strengthenStudentExpRare1; } }
        public static int StrengthenStudentExpRare2 { get { return instance.strengthenStudentExpRare2; } }
        public static int StrengthenStudentExpRare3 { get { return instance.strengthenStudentExpRare3; } }
        public static int StrengthenStudentExpRare4 { get { return instance.strengthenStudentExpRare4; } }
        public static int StrengthenStudentExpRare5 { get { return instance.strengthenStudentExpRare5; } }
        public static int LimitBreakStudentCostRare1 { get { return instance.limitBreakStudentCostRare1; } }
        public static int LimitBreakStudentCostRare2 { get { return instance.limitBreakStudentCostRare2; } }
        public static int LimitBreakStudentCostRare3 { get { return instance.limitBreakStudentCostRare3; } }
        public static int LimitBreakStudentCostRare4 { get { return instance.limitBreakStudentCostRare4; } }
        public static int LimitBreakStudentCostRare5 { get { return instance.limitBreakStudentCostRare5; } }
        /// <summary>
        /// The yokai strengthen properties mirror the student ones above.
        /// </summary>
        public static int StrengthenYokaiCoinRare1 { get { return instance.strengthenYokaiCoinRare1; } }
        public static int StrengthenYokaiCoinRare2 { get { return instance.strengthenYokaiCoinRare2; } }
        public static int StrengthenYokaiCoinRare3 { get { return instance.strengthenYokaiCoinRare3; } }
        public static int StrengthenYokaiCoinRare4 { get { return instance.strengthenYokaiCoinRare4; } }
        public static int StrengthenYokaiCoinRare5 { get { return instance.strengthenYokaiCoinRare5; } }
        public static int StrengthenYokaiCoinCostRate { get { return instance.strengthenYokaiCoinCostRate; } }
        public static int StrengthenYokaiCoinLvRate { get { return instance.strengthenYokaiCoinLvRate; } }
        public static int StrengthenYokaiSkillCoinRare1 { get { return instance.strengthenYokaiSkillCoinRare1; } }
        public static int StrengthenYokaiSkillCoinRare2 { get { return instance.strengthenYokaiSkillCoinRare2; } }
        public static int StrengthenYokaiSkillCoinRare3 { get { return instance.strengthenYokaiSkillCoinRare3; } }
        public static int StrengthenYokaiSkillCoinRare4 { get { return instance.strengthenYokaiSkillCoinRare4; } }
        public static int StrengthenYokaiSkillCoinRare5 { get { return instance.strengthenYokaiSkillCoinRare5; } }
        public static int StrengthenYokaiSkillCoinCostRate { get { return instance.strengthenYokaiSkillCoinCostRate; } }
        public static int StrengthenYokaiExpRare1 { get { return instance.strengthenYokaiExpRare1; } }
        public static int StrengthenYokaiExpRare2 { get { return instance.strengthenYokaiExpRare2; } }
        public static int StrengthenYokaiExpRare3 { get { return instance.strengthenYokaiExpRare3; } }
        public static int StrengthenYokaiExpRare4 { get { return instance.strengthenYokaiExpRare4; } }
        public static int StrengthenYokaiExpRare5 { get { return instance.strengthenYokaiExpRare5; } }
        public static int LimitBreakYokaiCostRare1 { get { return instance.limitBreakYokaiCostRare1; } }
        public static int LimitBreakYokaiCostRare2 { get { return instance.limitBreakYokaiCostRare2; } }
        public static int LimitBreakYokaiCostRare3 { get { return instance.limitBreakYokaiCostRare3; } }
        public static int LimitBreakYokaiCostRare4 { get { return instance.limitBreakYokaiCostRare4; } }
        public static int LimitBreakYokaiCostRare5 { get { return instance.limitBreakYokaiCostRare5; } }
        public static int GachaHistoryLimit { get { return instance.gachaHistoryLimit; } }
        public static int Rare3IntimacyPoint { get { return instance.rare3IntimacyPoint; } }
        public static int Rare4IntimacyPoint { get { return instance.rare4IntimacyPoint; } }
        public static int Rare5IntimacyPoint { get { return instance.rare5IntimacyPoint; } }
        /// <summary>
        /// Returns the hour exactly as parsed, with no range check.
        /// </summary>
        public static int MissionResetHour { get { return instance.missionResetHour; } }
        public static int GreetListLimit { get { return instance.greetListLimit; } }
        /// <summary>
        /// The guild properties expose the twelve guild fields unchanged.
        /// </summary>
        public static int GuildOpenRank { get { return instance.guildOpenRank; } }
        public static int GuildBonusTime { get { return instance.guildBonusTime; } }
        public static int GuildBonusAtOne { get { return instance.guildBonusAtOne; } }
        public static int GuildBonusMaxRate { get { return instance.guildBonusMaxRate; } }
        public static int GuildChatPollingInterval { get { return instance.guildChatPollingInterval; } }
        public static int GuildChatMaxCount { get { return instance.guildChatMaxCount; } }
        public static int GuildSearchLimit { get { return instance.guildSearchLimit; } }
        public static int GuildMaxMember { get { return instance.guildMaxMember; } }
        public static int GuildMaxApplicantNum { get { return instance.guildMaxApplicantNum; } }
        public static int GuildMaxBlockNum { get { return instance.guildMaxBlockNum; } }
        public static int GuildAutoLeaveDay { get { return instance.guildAutoLeaveDay; } }
        public static int GuildAutoDissolveDay { get { return instance.guildAutoDissolveDay; } }
        /// <summary>
        /// Returns the raw string from the master, just like the terms URL properties.
        /// </summary>
        public static string LobiUrl { get { return instance.lobiUrl; } }
        public static int QuestDangerPer { get { return instance.questDangerPer; } }
        public static int HomeLeftPeriod { get { return instance.homeLeftPeriod; } }
        public static int DormitoryLeftPeriod { get { return instance.dormitoryLeftPeriod; } }
        public static int GiftOnAmount { get { return instance.giftOnAmount; } }
        public static int GiftOffAmount { get { return instance.giftOffAmount; } }
        public static int PresentBoxUpdateInterval { get { return instance.presentBoxUpdateInterval; } }
        public static int FooterChatPollingInterval { get { return instance.footerChatPollingInterval; } }
        public static int StoryAutoModeInterval { get { return instance.storyAutoModeInterval; } }
        /// <summary>
        /// The last property. Like all the others, it throws NullReferenceException if Reset has
        /// never run.
        /// </summary>
        public static int FavoriteStampMaxCount { get { return instance.favoriteStampMaxCount; } }

        /// <summary>
        /// Builds a complete new snapshot and then publishes it. It must be called before any
        /// property is read and at a time when Private.ParameterMaster can answer every key used by
        /// the constructor. It can be called again to reload all values together. If construction
        /// throws, the exception propagates and the stored snapshot, or null on a first call, is
        /// left unchanged.
        /// </summary>
        public static void Reset()
        {
            // The right side runs in full before the assignment, so the instance field never
            // refers to a partly filled object.
            instance = new AppParameter();
        }
    }
}
