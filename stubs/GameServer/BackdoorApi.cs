// Stand-in for the game's server: the testers' backdoor (backdoor/...), which only DEBUG builds of
// the client call (BackdoorDM): money, coins, presents, stamina, level, card limits, intimacy, the
// server clock, taking over a user and filling a guild with members.
using System.Linq;
using Product.DM;
using Product.DM.Private;

namespace GameServer
{
    public static class BackdoorApi
    {
        public static void Register(Api api)
        {
            api.Add<BackdoorAddMoneyRequest>((req, s) => { s.Account.FreeMoney += req.Money; return new BackdoorAddMoneyResponse(s.Account.Status()); });
            api.Add<BackdoorAddCoinRequest>((req, s) => { s.Account.Coin += req.Coin; return new BackdoorAddCoinResponse(s.Account.Status()); });
            api.Add<BackdoorAddPresentTestRequest>(AddPresent);
            api.Add<BackdoorUpdateStaminaRequest>(UpdateStamina);
            api.Add<BackdoorUpdateDebugTimeRequest>(UpdateDebugTime);
            api.Add<BackdoorUpdateCardLimitByCountRequest>(UpdateCardLimit);
            api.Add<BackdoorAddIntimacyRequest>(AddIntimacy);
            api.Add<BackdoorUpdateUserLvRequest>(UpdateUserLv);
            api.Add<BackdoorTakeOverUserRequest>(TakeOverUser);
            api.Add<BackdoorDirectJoinFullMemberRequest>(FillGuild);
        }

        /// <summary>Puts each item (paired with its amount by index) in the box, for the reason given.</summary>
        static ApiResponseData AddPresent(BackdoorAddPresentTestRequest req, Session s)
        {
            var ids = req.ItemMIds ?? new int[0];
            var amounts = req.ItemAmounts ?? new int[0];
            if (ids.Length != amounts.Length || ids.Any(id => s.Master.Item(id) == null))
            {
                throw new ApiException(ApplicationError.InvalidInputData);
            }
            for (var i = 0; i < ids.Length; i++)
            {
                s.World.AddPresent(s.Account, ids[i], amounts[i], req.Reason);
            }
            return new BackdoorAddPresentTestResponse(ids);
        }

        /// <summary>Sets stamina to rate percent of the level's maximum, counted from now.</summary>
        static ApiResponseData UpdateStamina(BackdoorUpdateStaminaRequest req, Session s)
        {
            var a = s.Account;
            a.Stamina = s.Master.MaxStamina(a.Level) * req.Rate / 100;
            a.StaminaUpdatedAt = s.Now;
            return new BackdoorUpdateStaminaResponse(a.Status());
        }

        /// <summary>Moves the server clock by offset seconds from the real time; null puts it back.</summary>
        static ApiResponseData UpdateDebugTime(BackdoorUpdateDebugTimeRequest req, Session s)
        {
            s.World.TimeOffset = req.Offset ?? 0;
            s.Now = s.World.Now;
            return new BackdoorUpdateDebugTimeResponse();
        }

        static ApiResponseData UpdateCardLimit(BackdoorUpdateCardLimitByCountRequest req, Session s)
        {
            if (req.Count < 0) { throw new ApiException(ApplicationError.InvalidInputData); }
            if (req.IsStudent) { s.Account.StudentCardLimitByCount = req.Count; }
            else { s.Account.YokaiCardLimitByCount = req.Count; }
            return new BackdoorUpdateCardLimitByCountResponse(s.Account.Status());
        }

        /// <summary>Adds intimacy to the card's character album (the card's master id).</summary>
        static ApiResponseData AddIntimacy(BackdoorAddIntimacyRequest req, Session s)
        {
            var card = s.Account.Students.FirstOrDefault(c => c.Id == req.StudentCardId) ?? throw new ApiException(ApplicationError.InvalidInputData);
            if (!s.Account.StudentAlbums.TryGetValue(card.StudentCardMId, out var album))
            {
                album = new StudentCardAlbum(card.StudentCardMId, 0);
                s.Account.StudentAlbums[card.StudentCardMId] = album;
            }
            album.Intimacy += req.AddIntimacy;
            return new BackdoorAddIntimacyResponse(card, album);
        }

        /// <summary>Raises the level to one the master knows, with that level's exp and full stamina.</summary>
        static ApiResponseData UpdateUserLv(BackdoorUpdateUserLvRequest req, Session s)
        {
            var a = s.Account;
            var row = s.Master.UserLevel(req.UserLv);
            if (row == null || req.UserLv < a.Level) { throw new ApiException(ApplicationError.InvalidInputData); }
            a.Level = req.UserLv;
            a.LevelExp = System.Math.Max(a.LevelExp, row.Int("exp"));
            a.Stamina = System.Math.Max(a.CurrentStamina(s.Master, s.Now), s.Master.MaxStamina(a.Level));
            a.StaminaUpdatedAt = s.Now;
            return new BackdoorUpdateUserLvResponse(a.Status());
        }

        /// <summary>The id and secret of the user to take over (this device then logs in as them).</summary>
        static ApiResponseData TakeOverUser(BackdoorTakeOverUserRequest req, Session s)
        {
            var target = s.World.FindAccount(req.UserId) ?? throw new ApiException(ApplicationError.InvalidInputData);
            return new BackdoorTakeOverUserResponse(target.UserId, target.Secret);
        }

        /// <summary>Fills the guild up to GUILD_MAX_MEMBER with new tester accounts.</summary>
        static ApiResponseData FillGuild(BackdoorDirectJoinFullMemberRequest req, Session s)
        {
            var w = s.World;
            if (!w.GuildRecords.TryGetValue(req.GuildId, out var g)) { throw new ApiException(ApplicationError.GuildNotFound); }
            var max = s.Master.IntParam("GUILD_MAX_MEMBER", 30);
            // Each member shows the first student card, and its character as the favourite, as a new account does.
            var card = s.Master.IntParams("FIRST_GAIN_STUDENT_CARD_M_ID").First();
            while (g.Members.Count < max)
            {
                var a = new Account
                {
                    UserId = w.NewUserId(),
                    Secret = System.Guid.NewGuid().ToString("N"),
                    CreatedAt = s.Now,
                    LastLoginAt = s.Now,
                    Name = "Tester" + g.Members.Count,
                    IsEndTutorial = true,
                    Stamina = s.Master.MaxStamina(1),
                    StaminaUpdatedAt = s.Now,
                    GuildId = g.Id,
                    ProfileCharacterType = CharacterType.Student,
                    ProfileCardMId = card,
                    FavoriteCharacterMId = s.Master.StudentCard(card).Int("character_m_id"),
                };
                w.Add(a);
                g.Applicants.Remove(a.UserId);
                g.Members[a.UserId] = s.Now;
            }
            g.View(w);
            return new BackdoorDirectJoinFullMemberResponse();
        }
    }
}
