// Stand-in for the game's server: guilds (World.GuildRecords; World.Guilds holds the client's view,
// which login carries). Create, search, join or apply, cancel, leave; the leader's tools (board,
// settings, sub-leader, transfer, kick, applicants, dissolve). Refusals carry the guild as it is now
// (error_option_obj), so the client can catch up.
using System.Collections.Generic;
using System.Linq;
using Product.DM;
using Product.DM.Private;

namespace GameServer
{
    public static class GuildApi
    {
        public static void Register(Api api)
        {
            api.Add<GuildCreateRequest>(Create);
            api.Add<GetMyGuildRequest>(GetMyGuild);
            api.Add<GuildSearchByIdRequest>((req, s) => new GuildSearchByIdResponse(s.World.GuildRecords.TryGetValue(req.GuildId, out var g) ? g.View(s.World) : null));
            api.Add<GuildSearchByInfoRequest>(SearchByInfo);
            api.Add<GuildSearchRecommendRequest>(SearchRecommend);
            api.Add<GuildDirectJoinRequest>(DirectJoin);
            api.Add<GuildApplyRequest>(Apply);
            api.Add<GuildCancelApplyRequest>(CancelApply);
            api.Add<GuildLeaveRequest>(Leave);
            api.Add<GuildReadMemberRequest>((req, s) => { s.Account.ReadMembersAt = req.ReadMembersAt; return new GuildReadMemberResponse(); });
            api.Add<GuildGetApplicantsRequest>((req, s) => new GuildGetApplicantsResponse(Applicants(s, Leaders(s)), null));
            api.Add<GuildApproveRequest>((req, s) => Process(req.UserId, true, s));
            api.Add<GuildRejectRequest>((req, s) => Process(req.UserId, false, s));
            api.Add<GuildKickRequest>(Kick);
            api.Add<GuildDissolveRequest>(Dissolve);
            api.Add<GuildTransferLeaderRequest>((req, s) => new GuildTransferLeaderResponse(Appoint(req.UserId, true, s), null));
            api.Add<GuildSetSubLeaderRequest>((req, s) => new GuildSetSubLeaderResponse(Appoint(req.UserId, false, s), null));
            api.Add<GuildUpdateBbsRequest>(UpdateBbs);
            api.Add<GuildUpdateSettingRequest>(UpdateSetting);
        }

        // ------------------------------------------------------------------ lookups

        /// <summary>The caller's guild, or null.</summary>
        public static GuildRecord MyGuild(Session s)
        {
            var a = s.Account;
            return a.GuildId.HasValue && s.World.GuildRecords.TryGetValue(a.GuildId.Value, out var g) ? g : null;
        }

        /// <summary>The caller's guild; GuildNotFound when the caller has none.</summary>
        public static GuildRecord Joined(Session s)
        {
            return MyGuild(s) ?? throw new ApiException(ApplicationError.GuildNotFound);
        }

        /// <summary>The caller's guild when the caller leads it (or is its sub-leader); GuildPermissionDenied else.</summary>
        static GuildRecord Leaders(Session s, bool leaderOnly = false)
        {
            var g = Joined(s);
            if (leaderOnly ? g.LeaderId != s.Account.UserId : !g.HasPermission(s.Account.UserId))
            {
                throw new ApiException(ApplicationError.GuildPermissionDenied, new GuildShouldUpdateError(g.View(s.World)));
            }
            return g;
        }

        static GuildRecord Found(Session s, long guildId)
        {
            return s.World.GuildRecords.TryGetValue(guildId, out var g) ? g : throw new ApiException(ApplicationError.GuildNotFound);
        }

        static int MaxMember(Session s) => s.Master.IntParam("GUILD_MAX_MEMBER", 30);

        static ApplicantUser[] Applicants(Session s, GuildRecord g) => g.ApplicantViews(s.World);

        static void CheckText(Session s, string text, bool required)
        {
            if ((required && string.IsNullOrWhiteSpace(text)) || AccountApi.HasNgWord(s.Master, text ?? ""))
            {
                throw new ApiException(ApplicationError.InvalidInputData);
            }
        }

        /// <summary>Puts the player in the guild: the application, wherever it was, ends.</summary>
        static void AddMember(World w, GuildRecord g, Account a, long now)
        {
            WithdrawApplication(w, a);
            g.Members[a.UserId] = now;
            a.GuildId = g.Id;
        }

        static void WithdrawApplication(World w, Account a)
        {
            if (a.AppliedGuildId.HasValue && w.GuildRecords.TryGetValue(a.AppliedGuildId.Value, out var applied))
            {
                applied.Applicants.Remove(a.UserId);
            }
            a.AppliedGuildId = null;
        }

        static void RemoveMember(World w, GuildRecord g, Account a)
        {
            g.Members.Remove(a.UserId);
            if (g.SubLeaderId == a.UserId) { g.SubLeaderId = null; }
            a.GuildId = null;
        }

        // ------------------------------------------------------------------ joining

        static ApiResponseData Create(GuildCreateRequest req, Session s)
        {
            var w = s.World;
            var a = s.Account;
            var mine = MyGuild(s);
            if (mine != null)
            {
                throw new ApiException(ApplicationError.AlreadyJoinedGuild, new GuildShouldUpdateError(mine.View(w)));
            }
            CheckText(s, req.Name, true);
            CheckText(s, req.Introduction, false);
            var g = new GuildRecord
            {
                Id = w.NextGuildId++,
                Name = req.Name.Trim(),
                Mood1 = req.Mood1,
                Mood2 = req.Mood2,
                IsAutoApproval = req.IsAutoApproval,
                Introduction = req.Introduction ?? "",
                CreatedAt = s.Now,
                LeaderId = a.UserId,
            };
            w.GuildRecords[g.Id] = g;
            w.GuildChats[g.Id] = new List<ChatMessage>();
            AddMember(w, g, a, s.Now);
            return new GuildCreateResponse(g.View(w), null);
        }

        static ApiResponseData GetMyGuild(GetMyGuildRequest req, Session s)
        {
            var w = s.World;
            var a = s.Account;
            var g = MyGuild(s);
            var applied = g == null && a.AppliedGuildId.HasValue && w.GuildRecords.TryGetValue(a.AppliedGuildId.Value, out var ap) ? ap : null;
            var applicants = g != null && g.HasPermission(a.UserId) ? Applicants(s, g) : new ApplicantUser[0];
            return new GetMyGuildResponse((g ?? applied)?.View(w), applied != null, a.ReadMembersAt, a.ReadApplicantsAt, applicants);
        }

        static ApiResponseData SearchByInfo(GuildSearchByInfoRequest req, Session s)
        {
            var w = s.World;
            var max = MaxMember(s);
            IEnumerable<GuildRecord> found = w.GuildRecords.Values.Where(g =>
                (req.Mood1 == GuildMoodType.None || g.Mood1 == req.Mood1 || g.Mood2 == req.Mood1)
                && (req.Mood2 == GuildMoodType.None || g.Mood1 == req.Mood2 || g.Mood2 == req.Mood2)
                && g.IsAutoApproval == req.IsAutoApproval
                && (req.IncludeFullMember || g.Members.Count < max)
                && (req.FavoriteCharacterMId == null
                    || g.Members.Keys.Any(id => w.FindAccount(id).FavoriteCharacterMId == req.FavoriteCharacterMId.Value) == req.FavoriteCharacterIsExist));
            switch (req.GuildSearchSortType)
            {
                case GuildSearchSortType.Oldly: found = found.OrderBy(g => g.CreatedAt).ThenBy(g => g.Id); break;
                case GuildSearchSortType.RankAvgAsc: found = found.OrderBy(g => g.Members.Keys.Average(id => w.FindAccount(id).Level)); break;
                case GuildSearchSortType.RankAvgDesc: found = found.OrderByDescending(g => g.Members.Keys.Average(id => w.FindAccount(id).Level)); break;
                case GuildSearchSortType.MemberCountAsc: found = found.OrderBy(g => g.Members.Count); break;
                case GuildSearchSortType.MemberCountDesc: found = found.OrderByDescending(g => g.Members.Count); break;
                default: found = found.OrderByDescending(g => g.CreatedAt).ThenByDescending(g => g.Id); break;
            }
            return new GuildSearchByInfoResponse(found.Take(s.Master.IntParam("GUILD_SEARCH_LIMIT", 20)).Select(g => g.View(w)).ToArray());
        }

        /// <summary>A guild with room the caller is not in: the one with the most members, then the newest.</summary>
        static ApiResponseData SearchRecommend(GuildSearchRecommendRequest req, Session s)
        {
            var max = MaxMember(s);
            var g = s.World.GuildRecords.Values.Where(x => !x.IsMember(s.Account.UserId) && x.Members.Count < max)
                .OrderByDescending(x => x.Members.Count).ThenByDescending(x => x.CreatedAt).ThenByDescending(x => x.Id).FirstOrDefault();
            return new GuildSearchRecommendResponse(g?.View(s.World));
        }

        static ApiResponseData DirectJoin(GuildDirectJoinRequest req, Session s)
        {
            var w = s.World;
            var a = s.Account;
            var g = Found(s, req.GuildId);
            var mine = MyGuild(s);
            if (mine != null) { throw new ApiException(ApplicationError.AlreadyJoinedGuild, new GuildShouldUpdateError(mine.View(w))); }
            if (!g.IsAutoApproval) { throw new ApiException(ApplicationError.ChangeGuildSetting, new GuildShouldUpdateError(g.View(w))); }
            if (g.Members.Count >= MaxMember(s)) { throw new ApiException(ApplicationError.GuildMaxMember, new GuildShouldUpdateError(g.View(w))); }
            AddMember(w, g, a, s.Now);
            return new GuildDirectJoinResponse(g.View(w), null);
        }

        static ApiResponseData Apply(GuildApplyRequest req, Session s)
        {
            var w = s.World;
            var a = s.Account;
            var g = Found(s, req.GuildId);
            var mine = MyGuild(s);
            if (mine != null) { throw new ApiException(ApplicationError.AlreadyJoinedGuild, new GuildShouldUpdateError(mine.View(w))); }
            if (g.IsAutoApproval) { throw new ApiException(ApplicationError.ChangeGuildSetting, new GuildShouldUpdateError(g.View(w))); }
            if (g.Applicants.Count >= s.Master.IntParam("GUILD_MAX_APPLICANT_NUM", 10) && !g.Applicants.ContainsKey(a.UserId))
            {
                throw new ApiException(ApplicationError.GuildMaxApplicants, new GuildShouldUpdateError(g.View(w)));
            }
            WithdrawApplication(w, a);
            g.Applicants[a.UserId] = s.Now;
            a.AppliedGuildId = g.Id;
            return new GuildApplyResponse(g.View(w), null);
        }

        static ApiResponseData CancelApply(GuildCancelApplyRequest req, Session s)
        {
            var a = s.Account;
            if (a.AppliedGuildId == null)
            {
                // Approved or rejected meanwhile: the guild the player is in now, if any.
                throw new ApiException(ApplicationError.GuildApplyAlreadyProcessed, new GuildShouldUpdateError(MyGuild(s)?.View(s.World)));
            }
            WithdrawApplication(s.World, a);
            return new GuildCancelApplyResponse(null);
        }

        static ApiResponseData Leave(GuildLeaveRequest req, Session s)
        {
            var g = Joined(s);
            if (g.LeaderId == s.Account.UserId)
            {
                // The leader hands the guild over or dissolves it instead.
                throw new ApiException(ApplicationError.GuildBecameLeader, new GuildShouldUpdateError(g.View(s.World)));
            }
            RemoveMember(s.World, g, s.Account);
            g.View(s.World);
            return new GuildLeaveResponse(null);
        }

        // ------------------------------------------------------------------ leader tools

        static ApiResponseData Process(int userId, bool approve, Session s)
        {
            var w = s.World;
            var g = Leaders(s);
            var applicant = w.FindAccount(userId);
            if (applicant == null || !g.Applicants.ContainsKey(userId))
            {
                throw new ApiException(ApplicationError.GuildApplyAlreadyProcessed, new GuildApplicantsError(g.View(w), Applicants(s, g)));
            }
            if (approve)
            {
                if (g.Members.Count >= MaxMember(s)) { throw new ApiException(ApplicationError.GuildMaxMember, new GuildShouldUpdateError(g.View(w))); }
                AddMember(w, g, applicant, s.Now);
            }
            else
            {
                WithdrawApplication(w, applicant);
            }
            s.Account.ReadApplicantsAt = s.Now;
            var view = g.View(w);
            return approve ? (ApiResponseData)new GuildApproveResponse(view, Applicants(s, g), null) : new GuildRejectResponse(view, Applicants(s, g), null);
        }

        static ApiResponseData Kick(GuildKickRequest req, Session s)
        {
            var w = s.World;
            var g = Leaders(s);
            var me = s.Account.UserId;
            if (req.UserId == me || req.UserId == g.LeaderId || (g.SubLeaderId == req.UserId && g.LeaderId != me))
            {
                throw new ApiException(ApplicationError.GuildPermissionDenied, new GuildShouldUpdateError(g.View(w)));
            }
            if (!g.IsMember(req.UserId))
            {
                throw new ApiException(ApplicationError.GuildMemberAlreadyLeaved, new GuildShouldUpdateError(g.View(w)));
            }
            RemoveMember(w, g, w.FindAccount(req.UserId));
            return new GuildKickResponse(g.View(w), null);
        }

        static ApiResponseData Dissolve(GuildDissolveRequest req, Session s)
        {
            var w = s.World;
            var g = Leaders(s, true);
            if (g.Members.Count > 1)
            {
                throw new ApiException(ApplicationError.GuildExistMember, new GuildExistMemberError(g.View(w)));
            }
            foreach (var id in g.Applicants.Keys.ToList()) { WithdrawApplication(w, w.FindAccount(id)); }
            RemoveMember(w, g, s.Account);
            w.GuildRecords.Remove(g.Id);
            w.Guilds.Remove(g.Id);
            w.GuildChats.Remove(g.Id);
            return new GuildDissolveResponse(null);
        }

        /// <summary>Hands the leadership to a member (the old leader stays a member), or names the sub-leader.</summary>
        static Guild Appoint(int userId, bool leader, Session s)
        {
            var w = s.World;
            var g = Leaders(s, true);
            if (!g.IsMember(userId) || userId == s.Account.UserId)
            {
                throw new ApiException(ApplicationError.GuildMemberAlreadyLeaved, new GuildShouldUpdateError(g.View(w)));
            }
            if (leader)
            {
                if (g.SubLeaderId == userId) { g.SubLeaderId = null; }
                g.LeaderId = userId;
            }
            else
            {
                g.SubLeaderId = userId;
            }
            return g.View(w);
        }

        static ApiResponseData UpdateBbs(GuildUpdateBbsRequest req, Session s)
        {
            var g = Leaders(s);
            CheckText(s, req.Bbs, false);
            g.Bbs = req.Bbs ?? "";
            return new GuildUpdateBbsResponse(g.View(s.World), null);
        }

        static ApiResponseData UpdateSetting(GuildUpdateSettingRequest req, Session s)
        {
            var g = Leaders(s);
            CheckText(s, req.Name, true);
            CheckText(s, req.Introduction, false);
            g.Name = req.Name.Trim();
            g.Mood1 = req.Mood1;
            g.Mood2 = req.Mood2;
            g.IsAutoApproval = req.AutoApproval;
            g.Introduction = req.Introduction ?? "";
            return new GuildUpdateSettingResponse(g.View(s.World), null);
        }
    }
}
