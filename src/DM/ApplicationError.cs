/*
 * Server error codes, grouped by feature in blocks of a hundred: quest and stamina checks in the
 * 100s, dormitory in the 200s, purchase in the 300s, guild in the 900s and greetings in the 1000s,
 * with a few codes outside these blocks.
 */
namespace Product.DM
{
    /// <summary>
    /// アプリケーションエラー
    /// </summary>
    /// <remarks>
    /// サーバーから返されるエラーコードはすべてここに一覧形式でかく
    /// </remarks>
    public enum ApplicationError
    {
        /// <summary>
        /// None = 0 is the enum's default value, so an unset code reads as no error.
        /// </summary>
        None                            = 0,
        NotEnoughResource               = 1,

        NotEnoughMaxStamina             = 101,
        QuestNotOpen                    = 102,
        QuestIsLocking                  = 103,
        BattleVerifyError               = 104,

        AlreadyCanCare                  = 201,
        DormitoryPatCountLimit          = 202,

        PurchaseVerify                  = 301,
        
        GachaNotOpen                    = 401,

        ShopItemOutOfTerm               = 501,
        ShopMoneyInvalidProduct         = 502,

        AlreadyMaxStamina               = 601,

        InvalidInputData                = 701,

        LoginBonusOutOfTerm             = 801,

        AlreadyJoinedGuild              = 901,
        GuildExistMember                = 902,
        ChangeGuildSetting              = 903,
        GuildMaxApplicants              = 904,
        GuildApplyAlreadyProcessed      = 905,
        GuildMemberAlreadyLeaved        = 906,
        GuildPermissionDenied           = 907,
        GuildMaxMember                  = 908,
        GuildNotFound                   = 909,
        GuildAlreadyApply               = 910,
        GuildBecameLeader               = 911,

        GreetAlreadyDeleted             = 1001,
        GreetMaxBlockNum                = 1002,

        MissionCanNotGain               = 1101,

        /// <summary>
        /// InvalidUser has the value 100100, the same as ConnectError.Fatal, which puts it in the
        /// connection-error range rather than a feature block.
        /// </summary>
        InvalidUser                     = 100100,
        
        Sample                          = 1000000000,
    }
}
