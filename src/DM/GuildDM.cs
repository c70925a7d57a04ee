/*
 * Wraps the guild server API and keeps the client's cached guild state in
 * DataStore.Instance.GuildData in step with each reply. Actions that send free text first run it
 * through NgWordDM and report failing fields as UserInputType flags without contacting the server.
 * Each request goes through ProductServerConnection.ApiCall with a success lambda and, for most, a
 * map from ApplicationError to handlers. Handlers write the server's snapshot into the store with
 * Update(joined, applying) before invoking the caller's callback. Read timestamps (ReadMembersAt,
 * ReadApplicantsAt) are compared with join and apply times to drive IsNewMember and
 * IsNewApplicant; ReadNewMember and the applicant calls advance them.
 */
using System;
using System.Collections.Generic;
using Product.DM.Private;

namespace Product.DM
{
    /// <summary>
    /// ギルドのデータマネージャー.
    /// </summary>
    public static class GuildDM
    {
        /// <summary>
        /// ギルドが開放済みのものかどうか.
        /// </summary>
        public static bool IsOpen
        {
            // Open once the user's level reaches the configured rank: with rank 10, level 10 gives
            // true and level 9 gives false.
            get
            {
                return OpenRank <= UserDM.Level;
            }
        }
        
        /// <summary>
        /// ギルドに参加しているかどうか.
        /// </summary>
        public static bool IsJoinGuild
        {
            // Joined status depends only on whether the store holds a joined guild, so every
            // handler here that calls Update(null, ...) makes this false.
            get
            {
                return DataStore.Instance.GuildData.MyGuild != null;
            }
        }
        
        /// <summary>
        /// 開放ランク.
        /// </summary>
        public static int OpenRank
        {
            // Read from AppParameter on every access rather than cached here, so IsOpen follows
            // any change to that value.
            get
            {
                return AppParameter.GuildOpenRank;
            }
        }

        /// <summary>
        /// 新しいメンバーがいる可能性があるかどうか.
        /// </summary>
        public static bool IsNewMember
        {
            // Answers whether any member joined after the later of the user's last read of the
            // member list and the user's own join time.
            get
            {
                // No joined guild means there is nothing to check, so the answer is false.
                var guild = DataStore.Instance.GuildData.MyGuild;
                if (guild == null)
                {
                    return false;
                }
                // Finds the current user's own entry so their join time can bound what counts as
                // new.
                var member = guild.Members.FirstOrDefault(m => m.Id == DataStore.Instance.UserData.UserId);
                // Taking the later time means members who joined before this user never count as
                // new; with ReadMembersAt 100 and own join 150, readAt is 150, so a member who
                // joined at 160 counts and one at 120 does not.
                var readAt = Math.Max(DataStore.Instance.GuildData.ReadMembersAt, member.GuildJoinedAt);
                // The comparison is strict, so a member whose join time equals readAt is not new.
                return guild != null && guild.Members.Any(m => readAt < m.GuildJoinedAt);
            }
        }

        /// <summary>
        /// 新しい申請がある可能性があるかどうか.
        /// </summary>
        public static bool IsNewApplicant
        {
            // Only leaders and sub-leaders can see applicants, so anyone else always gets false.
            get
            {
                // HasPermission is true only when a joined guild exists, so passing this check
                // also guarantees the guild read below is non-null.
                if (!HasPermission)
                {
                    // 権限がないのでfalse固定
                    return false;
                }
                // Safe to dereference because the permission check above already required a joined
                // guild.
                var guild = DataStore.Instance.GuildData.MyGuild;
                // The user's own member entry supplies the join time used as a lower bound, the
                // same way as in IsNewMember.
                var member = guild.Members.FirstOrDefault(m => m.Id == DataStore.Instance.UserData.UserId);
                // Applications sent before this user joined are ignored: with ReadApplicantsAt 300
                // and own join 200, readAt is 300, so only applications after 300 count.
                var readAt = Math.Max(DataStore.Instance.GuildData.ReadApplicantsAt, member.GuildJoinedAt);
                // Uses the cached applicant list, which GetMyGuild, GetApplicants, Approve and
                // Reject refresh; it is not fetched here.
                return DataStore.Instance.GuildData.Applicants.Any(a => readAt < a.ApplyAt);
            }
        }

        /// <summary>
        /// サブリーダーかリーダーかどうか.
        /// </summary>
        public static bool HasPermission
        {
            // Permission is decided from the cached guild, so it reflects the last snapshot stored
            // by any call in this class.
            get
            {
                // The user id is compared against the leader and sub-leader ids in the stored
                // guild.
                var userId = DataStore.Instance.UserData.UserId;
                var guild = DataStore.Instance.GuildData.MyGuild;
                // The sub-leader slot can be empty, so it is null-checked before its id is
                // compared.
                return guild != null && (guild.LeaderUser.Id == userId || (guild.SubLeaderUser != null && guild.SubLeaderUser.Id == userId));
            }
        }

        /// <summary>
        /// ギルドの作成.
        /// </summary>
        /// <param name="name">ギルド名.</param>
        /// <param name="mood1">雰囲気.</param>
        /// <param name="mood2">雰囲気.</param>
        /// <param name="autoInproval">自動承認するかどうか</param>
        /// <param name="introduction">紹介文</param>
        /// <param name="onSuccess">ギルド作成成功時のコールバック.</param>
        /// <param name="onNgWordErrorCallback">不適切な単語が含まれる時のコールバック.</param>
        public static void Create(string name, GuildMoodType mood1, GuildMoodType mood2, bool autoInproval, string introduction, System.Action onSuccess, Action<UserInputType> onNgWordErrorCallback, System.Action alreadyJoinedGuild)
        {
            // Starts with no flags and ORs in one per failing field, so a single callback can
            // report both fields; if both fail the caller receives GuildName and GuildIntroduction
            // together.
            UserInputType errorType = 0;
            // Checks the guild name for disallowed words before anything is sent.
            if (!NgWordDM.Validate(name))
            {
                errorType |= UserInputType.GuildName;
            }
            // The introduction is checked even when the name already failed, so both problems are
            // reported at once.
            if (!NgWordDM.Validate(introduction))
            {
                errorType |= UserInputType.GuildIntroduction;
            }
            // Any flag set stops the request entirely; nothing is sent to the server.
            if (errorType != 0)
            {
                // The accumulated flags let the caller mark each offending input field.
                onNgWordErrorCallback.SafeInvoke(errorType);
                return;
            }
            // The request carries the same settings that were validated above.
            ProductServerConnection.ApiCall(
                new GuildCreateRequest(name, mood1, mood2, autoInproval, introduction),
                (res) =>
                {
                    // The created guild becomes the joined guild and the applying slot is cleared,
                    // so IsJoinGuild turns true before onSuccess runs.
                    DataStore.Instance.GuildData.Update(res.Guild, null);
                    onSuccess.SafeInvoke();
                },
                errors: new Dictionary<ApplicationError, Action<GuildCreateResponse>>(){
                    {ApplicationError.AlreadyJoinedGuild, (res) => {
                        // On AlreadyJoinedGuild the server's error payload carries the guild the
                        // user is already in; storing it as joined brings the client in line with
                        // the server before the caller is told.
                        DataStore.Instance.GuildData.Update(res.ErrorOptionObj.Guild, null);
                        alreadyJoinedGuild.SafeInvoke();
                    }},
                }
            );
        }

        /// <summary>
        /// 所属しているギルドの取得・更新.
        /// </summary>
        public static void GetMyGuild(System.Action<GuildVO> callback)
        {
            // Refreshes every piece of guild state the client caches from one response: read
            // times, applicant list and the guild itself.
            ProductServerConnection.ApiCall<GetMyGuildRequest, GetMyGuildResponse>(
                new GetMyGuildRequest(),
                (res) =>
                {
                    // The member read time is assigned directly, while the applicant read time
                    // goes through UpdateReadApplicantsAt.
                    DataStore.Instance.GuildData.ReadMembersAt = res.ReadMembersAt;
                    // Refreshing the read times before the guild means IsNewMember and
                    // IsNewApplicant see matching data once the callback runs.
                    DataStore.Instance.GuildData.UpdateReadApplicantsAt(res.ReadApplicantsAt);
                    // The applicant list replaces the cached one that IsNewApplicant scans.
                    DataStore.Instance.GuildData.UpdateApplicants(res.Applicants);
                    // guildVo is null when the server reports no guild, and both branches below
                    // pass this same value.
                    var guildVo = res.Guild == null ? null : new GuildVO(res.Guild);
                    // IsApproving decides which slot the returned guild fills: the applying slot
                    // or the joined slot.
                    if (res.IsApproving)
                    {
                        // The guild is stored only as the applying guild and the joined slot stays
                        // null, so IsJoinGuild is false while approval is pending.
                        DataStore.Instance.GuildData.Update(null, res.Guild);
                        // The caller gets the same guild object in either case and must use
                        // IsJoinGuild or the store to tell pending from joined.
                        callback.SafeInvoke(guildVo);
                    }
                    else
                    {
                        // Stored as the joined guild; when res.Guild is null both slots end up
                        // cleared.
                        DataStore.Instance.GuildData.Update(res.Guild, null);
                        callback.SafeInvoke(guildVo);
                    }
                });
        }

        /// <summary>
        /// ギルド検索
        /// </summary>
        public static void SearchGuild(long guildId, System.Action<GuildVO> callback)
        {
            // Lookup by id only; the store is left untouched and the callback receives null when
            // no guild is returned.
            ProductServerConnection.ApiCall<GuildSearchByIdRequest, GuildSearchByIdResponse>(
                new GuildSearchByIdRequest(guildId),
                (res) =>
                {
                    // The server's guild is wrapped in a GuildVO only when present, otherwise null
                    // is passed.
                    callback.SafeInvoke(res.Guild == null ? null : new GuildVO(res.Guild));
                });
        }

        /// <summary>
        /// ギルド検索
        /// </summary>
        /// <param name="isIncludeFullMember"> 満室も検索に含める </param>
        public static void SearchGuilds(GuildMoodType mood1, GuildMoodType mood2, bool autoApproval, int? favoriteCaracterMId, bool isExistCharacter, GuildSearchSortType sortType, bool isIncludeFullMember ,System.Action<List<GuildVO>> callback)
        {
            // Every filter, including the sort type and whether full guilds are included, is sent
            // to the server; the results are not written to the store.
            ProductServerConnection.ApiCall<GuildSearchByInfoRequest, GuildSearchByInfoResponse>(
                new GuildSearchByInfoRequest(mood1, mood2, autoApproval, favoriteCaracterMId, isExistCharacter, sortType, isIncludeFullMember),
                (res) =>
                {
                    // Results are mapped to GuildVO in the order the server returns them.
                    callback.SafeInvoke(res.Guilds.Select(g => new GuildVO(g)).ToList());
                });
        }

        /// <summary>
        /// おすすめギルドの取得
        /// </summary>
        public static void GetRecommendGuild(System.Action<GuildVO> callback)
        {
            // Read-only like the other searches; the callback receives null when the server
            // returns no recommendation.
            ProductServerConnection.ApiCall<GuildSearchRecommendRequest, GuildSearchRecommendResponse>(
                new GuildSearchRecommendRequest(),
                (res) =>
                {
                    // Null is passed through rather than wrapped, so the caller must handle a
                    // missing recommendation.
                    callback.SafeInvoke(res.Guild == null ? null : new GuildVO(res.Guild));
                });
        }

        /// <summary>
        /// ギルドの即参加
        /// </summary>
        public static void DirectJoin(long guildId, System.Action<GuildVO> callback, System.Action guildNotFoundCallback, System.Action<GuildVO> changeSettingCallback, System.Action<GuildVO> maxMemberCallback)
        {
            // Joins a guild directly without an application and, on success, makes it the joined
            // guild.
            ProductServerConnection.ApiCall(
                new GuildDirectJoinRequest(guildId),
                (res) =>
                {
                    // The cached guild chat is cleared before the joined guild is replaced, so
                    // chat data from earlier guild state is not kept.
                    DataStore.Instance.ChatData.ClearCache(ChatRoomType.Guild);
                    // Storing the guild as joined also clears any pending application held in the
                    // applying slot.
                    DataStore.Instance.GuildData.Update(res.Guild, null);
                    // The callback runs after the store update, so listeners reading IsJoinGuild
                    // already see true.
                    callback.SafeInvoke(new GuildVO(res.Guild));
                },
                errors: new Dictionary<ApplicationError, System.Action<GuildDirectJoinResponse>>()
                {
                    {ApplicationError.GuildNotFound, (res) =>
                    {
                        // On GuildNotFound the store is not changed; only the caller is notified.
                        guildNotFoundCallback.SafeInvoke();
                    }},
                    {ApplicationError.ChangeGuildSetting, (res) =>
                    {
                        // On ChangeGuildSetting the guild's current snapshot from the error
                        // payload is handed to the caller but not stored, since the user did not
                        // join.
                        changeSettingCallback.SafeInvoke(new GuildVO(res.ErrorOptionObj.Guild));
                    }},
                    {ApplicationError.GuildMaxMember, (res) =>
                    {
                        // On GuildMaxMember the returned snapshot is likewise passed on without
                        // being stored.
                        maxMemberCallback.SafeInvoke(new GuildVO(res.ErrorOptionObj.Guild));
                    }},
                });
        }

        /// <summary>
        /// ギルドの申請
        /// </summary>
        public static void Apply(long guildId, System.Action<GuildVO> callback, System.Action guildNotFoundCallback, System.Action<GuildVO> changeSettingCallback, System.Action<GuildVO> maxApplicantCallback)
        {
            // Sends an application to join; on success the guild is held as pending rather than
            // joined.
            ProductServerConnection.ApiCall(
                new GuildApplyRequest(guildId),
                (res) =>
                {
                    // Guild chat cache is cleared here as well as in DirectJoin, so the two entry
                    // paths leave the chat cache in the same state.
                    DataStore.Instance.ChatData.ClearCache(ChatRoomType.Guild);
                    // The guild goes into the applying slot with the joined slot null, matching
                    // what GetMyGuild stores when IsApproving is true.
                    DataStore.Instance.GuildData.Update(null, res.Guild);
                    callback.SafeInvoke(new GuildVO(res.Guild));
                },
                errors: new Dictionary<ApplicationError, System.Action<GuildApplyResponse>>()
                {
                    {ApplicationError.GuildNotFound, (res) =>
                    {
                        // On GuildNotFound only the caller is notified; the store keeps its
                        // previous state.
                        guildNotFoundCallback.SafeInvoke();
                    }},
                    {ApplicationError.ChangeGuildSetting, (res) =>
                    {
                        // On ChangeGuildSetting the refreshed guild is passed to the caller and
                        // not stored.
                        changeSettingCallback.SafeInvoke(new GuildVO(res.ErrorOptionObj.Guild));
                    }},
                    {ApplicationError.GuildMaxApplicants, (res) =>
                    {
                        // On GuildMaxApplicants the returned guild is passed on without changing
                        // the store.
                        maxApplicantCallback.SafeInvoke(new GuildVO(res.ErrorOptionObj.Guild));
                    }},
                });
        }

        /// <summary>
        /// ギルドの申請の取消し
        /// </summary>
        public static void CancelApply(System.Action callback, System.Action<GuildVO> alreadyProcessedCallback)
        {
            // Withdraws the pending application; on success both store slots are emptied.
            ProductServerConnection.ApiCall(
                new GuildCancelApplyRequest(),
                (res) =>
                {
                    // Clearing both slots removes the pending guild, so IsJoinGuild stays false
                    // and no applying guild remains.
                    DataStore.Instance.GuildData.Update(null, null);
                    callback.SafeInvoke();
                },
                errors: new Dictionary<ApplicationError, System.Action<GuildCancelApplyResponse>>()
                {
                    {ApplicationError.GuildApplyAlreadyProcessed, (res) =>
                    {
                        // On GuildApplyAlreadyProcessed the presence of a guild in the error
                        // payload decides between the two outcomes below.
                        if (res.ErrorOptionObj.Guild == null)
                        {
                            // With no guild returned, both slots are cleared and the caller
                            // receives null.
                            DataStore.Instance.GuildData.Update(null, null);
                            alreadyProcessedCallback.SafeInvoke(null);
                        }
                        else
                        {
                            // With a guild returned, it is stored as the joined guild, so
                            // IsJoinGuild turns true before the caller is notified.
                            DataStore.Instance.GuildData.Update(res.ErrorOptionObj.Guild, null);
                            alreadyProcessedCallback.SafeInvoke(new GuildVO(res.ErrorOptionObj.Guild));
                        }
                    }},
                });
        }

        /// <summary>
        /// 脱退
        /// </summary>
        public static void Leave(System.Action callback, System.Action<GuildVO> leaderCallback, System.Action alreadyLeavedCallback)
        {
            // Leaves the joined guild; the error handlers cover the leader case and a guild that
            // no longer exists.
            ProductServerConnection.ApiCall(
                new GuildLeaveRequest(),
                (res) =>
                {
                    // Success clears both slots, so IsJoinGuild becomes false.
                    DataStore.Instance.GuildData.Update(null, null);
                    callback.SafeInvoke();
                },
                errors: new Dictionary<ApplicationError, System.Action<GuildLeaveResponse>>()
                {
                    {ApplicationError.GuildBecameLeader, (res) =>
                    {
                        // On GuildBecameLeader the returned guild stays in the joined slot with
                        // the server's latest snapshot, so HasPermission is evaluated against the
                        // new data.
                        DataStore.Instance.GuildData.Update(res.ErrorOptionObj.Guild, null);
                        leaderCallback.SafeInvoke(new GuildVO(res.ErrorOptionObj.Guild));
                    }},
                    {ApplicationError.GuildNotFound, (res) =>
                    {
                        // On GuildNotFound the user is treated as already out of the guild and the
                        // store is cleared.
                        DataStore.Instance.GuildData.Update(null, null);
                        alreadyLeavedCallback.SafeInvoke();
                    }},
                });
        }
        
        /// <summary>
        /// 申請者リストの取得
        /// </summary>
        public static void GetApplicants(System.Action<List<OtherUserVO>> callback, System.Action guildNotFoundCallback, System.Action<GuildVO> permissionDeniedCallback)
        {
            // Fetches the applicant list and marks everything in it as read.
            ProductServerConnection.ApiCall(
                new GuildGetApplicantsRequest(),
                (res) =>
                {
                    // Max throws on an empty sequence, so the read time is advanced only when at
                    // least one applicant exists.
                    if (0 < res.Applicants.Length)
                    {
                        // Passes the newest apply time as the read time; with apply times 100 and
                        // 250 the value is 250, which makes IsNewApplicant false for every
                        // applicant in this list.
                        DataStore.Instance.GuildData.UpdateReadApplicantsAt(res.Applicants.Max(a => a.ApplyAt));
                    }
                    // The cached list is replaced even when it is empty, so stale applicants
                    // disappear.
                    DataStore.Instance.GuildData.UpdateApplicants(res.Applicants);
                    callback.SafeInvoke(res.Applicants.Select(a => new OtherUserVO(a)).ToList());
                },
                errors: new Dictionary<ApplicationError, System.Action<GuildGetApplicantsResponse>>()
                {
                    {ApplicationError.GuildNotFound, (res) =>
                    {
                        // On GuildNotFound the guild is gone, so the store is cleared before the
                        // caller is told.
                        DataStore.Instance.GuildData.Update(null, null);
                        guildNotFoundCallback.SafeInvoke();
                    }},
                    {ApplicationError.GuildPermissionDenied, (res) =>
                    {
                        // On GuildPermissionDenied the returned guild replaces the stored one, so
                        // HasPermission follows the server's current roles.
                        DataStore.Instance.GuildData.Update(res.ErrorOptionObj.Guild, null);
                        permissionDeniedCallback.SafeInvoke(new GuildVO(res.ErrorOptionObj.Guild));
                    }},
                });
        }

        /// <summary>
        /// 承認
        /// </summary>
        public static void Approve(int userId, System.Action<GuildVO, List<OtherUserVO>> callback, System.Action guildNotFoundCallback, System.Action<GuildVO, List<OtherUserVO>> alreadyProcessedCallback, System.Action<GuildVO> alreadyMaxMemberCallback, System.Action<GuildVO> permissionDeniedCallback)
        {
            // Approves one applicant; both the success path and the already-processed path refresh
            // the applicant list and the guild.
            ProductServerConnection.ApiCall(
                new GuildApproveRequest(userId),
                (res) =>
                {
                    // Same empty guard as in GetApplicants, because Max cannot run on an empty
                    // list.
                    if (0 < res.Applicants.Length)
                    {
                        DataStore.Instance.GuildData.UpdateReadApplicantsAt(res.Applicants.Max(a => a.ApplyAt));
                    }
                    // The applicant list returned after approval replaces the cached one.
                    DataStore.Instance.GuildData.UpdateApplicants(res.Applicants);
                    // The refreshed guild is stored as joined, so its member list includes any
                    // member the approval added.
                    DataStore.Instance.GuildData.Update(res.Guild, null);
                    // The caller receives both the refreshed guild and the remaining applicants
                    // built from the same response.
                    callback.SafeInvoke(new GuildVO(res.Guild), res.Applicants.Select(a => new OtherUserVO(a)).ToList());
                },
                errors: new Dictionary<ApplicationError, System.Action<GuildApproveResponse>>()
                {
                    {ApplicationError.GuildNotFound, (res) =>
                    {
                        // On GuildNotFound the store is cleared and only the no-guild callback
                        // runs.
                        DataStore.Instance.GuildData.Update(null, null);
                        guildNotFoundCallback.SafeInvoke();
                    }},
                    {ApplicationError.GuildApplyAlreadyProcessed, (res) =>
                    {
                        // On GuildApplyAlreadyProcessed the payload still carries applicants, so
                        // the same empty guard is needed before taking the newest apply time.
                        if (0 < res.ErrorOptionObj.Applicants.Length)
                        {
                            DataStore.Instance.GuildData.UpdateReadApplicantsAt(res.ErrorOptionObj.Applicants.Max(a => a.ApplyAt));
                        }
                        // The cached applicant list is replaced with the server's current one.
                        DataStore.Instance.GuildData.UpdateApplicants(res.ErrorOptionObj.Applicants);
                        // The guild snapshot from the error payload replaces the stored joined
                        // guild.
                        DataStore.Instance.GuildData.Update(res.ErrorOptionObj.Guild, null);
                        // The caller gets the current guild and applicants, so the list can be
                        // redrawn without another request.
                        alreadyProcessedCallback.SafeInvoke(new GuildVO(res.ErrorOptionObj.Guild), res.ErrorOptionObj.Applicants.Select(a => new OtherUserVO(a)).ToList());
                    }},
                    {ApplicationError.GuildMaxMember, (res) =>
                    {
                        // On GuildMaxMember the stored guild is refreshed from the payload;
                        // applicants are left as cached.
                        DataStore.Instance.GuildData.Update(res.ErrorOptionObj.Guild, null);
                        alreadyMaxMemberCallback.SafeInvoke(new GuildVO(res.ErrorOptionObj.Guild));
                    }},
                    {ApplicationError.GuildPermissionDenied, (res) =>
                    {
                        // On GuildPermissionDenied the stored guild is refreshed so HasPermission
                        // follows the server's current roles.
                        DataStore.Instance.GuildData.Update(res.ErrorOptionObj.Guild, null);
                        permissionDeniedCallback.SafeInvoke(new GuildVO(res.ErrorOptionObj.Guild));
                    }},
                });
        }
        
        /// <summary>
        /// 却下
        /// </summary>
        public static void Reject(int userId, System.Action<GuildVO, List<OtherUserVO>> callback, System.Action guildNotFoundCallback, System.Action<GuildVO> alreadyProcessedCallback, System.Action<GuildVO> permissionDeniedCallback)
        {
            // Rejects one applicant; the success path mirrors Approve, but the already-processed
            // path only refreshes the guild.
            ProductServerConnection.ApiCall(
                new GuildRejectRequest(userId),
                (res) =>
                {
                    // Guard against Max on an empty list, as in Approve.
                    if (0 < res.Applicants.Length)
                    {
                        DataStore.Instance.GuildData.UpdateReadApplicantsAt(res.Applicants.Max(a => a.ApplyAt));
                    }
                    // The remaining applicants replace the cached list.
                    DataStore.Instance.GuildData.UpdateApplicants(res.Applicants);
                    // The guild is refreshed in the joined slot, with the applying slot cleared.
                    DataStore.Instance.GuildData.Update(res.Guild, null);
                    // Guild and remaining applicants are passed together from the same response.
                    callback.SafeInvoke(new GuildVO(res.Guild), res.Applicants.Select(a => new OtherUserVO(a)).ToList());
                },
                errors: new Dictionary<ApplicationError, System.Action<GuildRejectResponse>>()
                {
                    {ApplicationError.GuildNotFound, (res) =>
                    {
                        // On GuildNotFound the store is cleared and the no-guild callback runs.
                        DataStore.Instance.GuildData.Update(null, null);
                        guildNotFoundCallback.SafeInvoke();
                    }},
                    {ApplicationError.GuildApplyAlreadyProcessed, (res) =>
                    {
                        // Unlike Approve, the already-processed payload is used only for the
                        // guild; the applicant list and read time stay as cached.
                        DataStore.Instance.GuildData.Update(res.ErrorOptionObj.Guild, null);
                        alreadyProcessedCallback.SafeInvoke(new GuildVO(res.ErrorOptionObj.Guild));
                    }},
                    {ApplicationError.GuildPermissionDenied, (res) =>
                    {
                        // On permission denial the refreshed guild is stored before the caller is
                        // told.
                        DataStore.Instance.GuildData.Update(res.ErrorOptionObj.Guild, null);
                        permissionDeniedCallback.SafeInvoke(new GuildVO(res.ErrorOptionObj.Guild));
                    }},
                });
        }

        /// <summary>
        /// キック
        /// </summary>
        public static void Kick(int userId, System.Action<GuildVO> callback, System.Action guildNotFoundCallback, System.Action<GuildVO> notExistMemberCallback, System.Action<GuildVO> permissionDeniedCallback)
        {
            // Removes a member; every outcome except GuildNotFound stores the returned guild as
            // joined.
            ProductServerConnection.ApiCall(
                new GuildKickRequest(userId),
                (res) =>
                {
                    // The stored guild is replaced with the server's copy after the kick.
                    DataStore.Instance.GuildData.Update(res.Guild, null);
                    callback.SafeInvoke(new GuildVO(res.Guild));
                },
                errors: new Dictionary<ApplicationError, System.Action<GuildKickResponse>>()
                {
                    {ApplicationError.GuildNotFound, (res) =>
                    {
                        // On GuildNotFound the store is cleared.
                        DataStore.Instance.GuildData.Update(null, null);
                        guildNotFoundCallback.SafeInvoke();
                    }},
                    {ApplicationError.GuildMemberAlreadyLeaved, (res) =>
                    {
                        // On GuildMemberAlreadyLeaved the target is no longer a member; the
                        // refreshed guild is stored and passed to the caller.
                        DataStore.Instance.GuildData.Update(res.ErrorOptionObj.Guild, null);
                        notExistMemberCallback.SafeInvoke(new GuildVO(res.ErrorOptionObj.Guild));
                    }},
                    {ApplicationError.GuildPermissionDenied, (res) =>
                    {
                        // On permission denial the returned guild is stored so HasPermission
                        // follows the server.
                        DataStore.Instance.GuildData.Update(res.ErrorOptionObj.Guild, null);
                        permissionDeniedCallback.SafeInvoke(new GuildVO(res.ErrorOptionObj.Guild));
                    }},
                });
        }
        
        /// <summary>
        /// ギルドの解散
        /// </summary>
        public static void Dissolve(System.Action callback, System.Action<GuildVO> existMemberCallback)
        {
            // Disbands the joined guild; success empties the store.
            ProductServerConnection.ApiCall(
                new GuildDissolveRequest(),
                (res) =>
                {
                    // Clearing both slots makes IsJoinGuild false before the callback runs.
                    DataStore.Instance.GuildData.Update(null, null);
                    callback.SafeInvoke();
                },
                errors: new Dictionary<ApplicationError, System.Action<GuildDissolveResponse>>()
                {
                    {ApplicationError.GuildExistMember, (res) =>
                    {
                        // On GuildExistMember the guild stays in the joined slot with the returned
                        // snapshot, which the caller receives.
                        DataStore.Instance.GuildData.Update(res.ErrorOptionObj.Guild, null);
                        existMemberCallback.SafeInvoke(new GuildVO(res.ErrorOptionObj.Guild));
                    }},
                });
        }

        /// <summary>
        /// リーダー委譲
        /// </summary>
        public static void TransferLeader(int userId, System.Action<GuildVO> callback, System.Action<GuildVO> notExistMemberCallback)
        {
            // Hands leadership to another member; the returned guild's LeaderUser then drives
            // HasPermission.
            ProductServerConnection.ApiCall(
                new GuildTransferLeaderRequest(userId),
                (res) =>
                {
                    // After this update HasPermission is evaluated against the new leader and
                    // sub-leader ids.
                    DataStore.Instance.GuildData.Update(res.Guild, null);
                    callback.SafeInvoke(new GuildVO(res.Guild));
                },
                errors: new Dictionary<ApplicationError, System.Action<GuildTransferLeaderResponse>>()
                {
                    {ApplicationError.GuildMemberAlreadyLeaved, (res) =>
                    {
                        // On GuildMemberAlreadyLeaved the target has left; the refreshed guild is
                        // stored and passed on.
                        DataStore.Instance.GuildData.Update(res.ErrorOptionObj.Guild, null);
                        notExistMemberCallback.SafeInvoke(new GuildVO(res.ErrorOptionObj.Guild));
                    }},
                });
        }

        /// <summary>
        /// サブリーダー設定
        /// </summary>
        public static void SetSubLeader(int userId, System.Action<GuildVO> callback, System.Action<GuildVO> notExistMemberCallback)
        {
            // Assigns the sub-leader and stores the guild the server returns.
            ProductServerConnection.ApiCall(
                new GuildSetSubLeaderRequest(userId),
                (res) =>
                {
                    // The stored SubLeaderUser changes here, which changes who HasPermission
                    // returns true for.
                    DataStore.Instance.GuildData.Update(res.Guild, null);
                    callback.SafeInvoke(new GuildVO(res.Guild));
                },
                errors: new Dictionary<ApplicationError, System.Action<GuildSetSubLeaderResponse>>()
                {
                    {ApplicationError.GuildMemberAlreadyLeaved, (res) =>
                    {
                        // On GuildMemberAlreadyLeaved the current snapshot is stored and given to
                        // the caller.
                        DataStore.Instance.GuildData.Update(res.ErrorOptionObj.Guild, null);
                        notExistMemberCallback.SafeInvoke(new GuildVO(res.ErrorOptionObj.Guild));
                    }},
                });
        }

        /// <summary>
        /// 設定変更
        /// </summary>
        public static void UpdateSetting(string name, GuildMoodType mood1, GuildMoodType mood2, bool autoApproval, string introduction, System.Action<GuildVO> callback, System.Action guildNotFoundCallback, System.Action<UserInputType> onNgWordErrorCallback, System.Action<GuildVO> permissionDeniedCallback)
        {
            // Same flag accumulation as Create, so a name failure and an introduction failure are
            // reported together.
            UserInputType errorType = 0;
            if (!NgWordDM.Validate(name))
            {
                errorType |= UserInputType.GuildName;
            }
            if (!NgWordDM.Validate(introduction))
            {
                errorType |= UserInputType.GuildIntroduction;
            }
            // Any failing field stops the request before it reaches the server.
            if (errorType != 0)
            {
                onNgWordErrorCallback.SafeInvoke(errorType);
                return;
            }
            // Note the request is built from the validated values only after both checks pass.
            ProductServerConnection.ApiCall(
                new GuildUpdateSettingRequest(name, mood1, mood2, autoApproval, introduction),
                (res) =>
                {
                    // The updated guild replaces the stored joined guild.
                    DataStore.Instance.GuildData.Update(res.Guild, null);
                    callback.SafeInvoke(new GuildVO(res.Guild));
                },
                errors: new Dictionary<ApplicationError, System.Action<GuildUpdateSettingResponse>>()
                {
                    {ApplicationError.GuildNotFound, (res) =>
                    {
                        // On GuildNotFound the store is cleared.
                        DataStore.Instance.GuildData.Update(null, null);
                        guildNotFoundCallback.SafeInvoke();
                    }},
                    {ApplicationError.GuildPermissionDenied, (res) =>
                    {
                        DataStore.Instance.GuildData.Update(res.ErrorOptionObj.Guild, null);
                        // On permission denial the returned guild is stored and handed to the
                        // caller.
                        permissionDeniedCallback.SafeInvoke(new GuildVO(res.ErrorOptionObj.Guild));
                    }},
                });
        }

        /// <summary>
        /// 掲示板更新
        /// </summary>
        public static void UpdateBbs(string bbs, System.Action<GuildVO> callback, System.Action guildNotFoundCallback, System.Action<UserInputType> onNgWordErrorCallback, System.Action<GuildVO> permissionDeniedCallback)
        {
            // Only the board text is checked, so at most the GuildBbs flag can be set.
            UserInputType errorType = 0;
            if (!NgWordDM.Validate(bbs))
            {
                errorType |= UserInputType.GuildBbs;
            }
            // Returns before any request when the text fails validation.
            if (errorType != 0)
            {
                onNgWordErrorCallback.SafeInvoke(errorType);
                return;
            }
            ProductServerConnection.ApiCall(
                new GuildUpdateBbsRequest(bbs),
                (res) =>
                {
                    // The guild returned with the new board text replaces the stored one.
                    DataStore.Instance.GuildData.Update(res.Guild, null);
                    callback.SafeInvoke(new GuildVO(res.Guild));
                },
                errors: new Dictionary<ApplicationError, System.Action<GuildUpdateBbsResponse>>()
                {
                    {ApplicationError.GuildNotFound, (res) =>
                    {
                        // On GuildNotFound the store is cleared.
                        DataStore.Instance.GuildData.Update(null, null);
                        guildNotFoundCallback.SafeInvoke();
                    }},
                    {ApplicationError.GuildPermissionDenied, (res) =>
                    {
                        DataStore.Instance.GuildData.Update(res.ErrorOptionObj.Guild, null);
                        // On permission denial the stored guild is refreshed and passed on.
                        permissionDeniedCallback.SafeInvoke(new GuildVO(res.ErrorOptionObj.Guild));
                    }},
                });
        }

        /// <summary>
        /// 挨拶の一覧取得
        /// </summary>
        public static void GetGreet(int userId, System.Action<List<GreetVO>, List<GreetVO>> callback, System.Action guildNotFoundCallback, System.Action notJoinGuildCallback)
        {
            // Fetches two greeting lists for the given user id; the store is changed only on
            // GuildNotFound.
            ProductServerConnection.ApiCall(
                new GetGreetRequest(userId),
                (res) =>
                {
                    // GuildGreets may be absent and then reaches the caller as null, while
                    // OtherGreets is always mapped to a list.
                    callback.SafeInvoke(res.GuildGreets == null ? null : res.GuildGreets.Select(g => new GreetVO(g)).ToList(), res.OtherGreets.Select(g => new GreetVO(g)).ToList());
                },
                errors: new Dictionary<ApplicationError, System.Action<GetGreetResponse>>()
                {
                    {ApplicationError.GuildNotFound, (res) =>
                    {
                        // On GuildNotFound the store is cleared before the caller is notified.
                        DataStore.Instance.GuildData.Update(null, null);
                        guildNotFoundCallback.SafeInvoke();
                    }},
                    {ApplicationError.GuildMemberAlreadyLeaved, (res) =>
                    {
                        // On GuildMemberAlreadyLeaved only the callback runs; the stored guild is
                        // left as is.
                        notJoinGuildCallback.SafeInvoke();
                    }},
                });
        }

        /// <summary>
        /// 挨拶
        /// </summary>
        public static void Greet(int userId, string greet, System.Action callback, System.Action guildNotFoundCallback, Action<UserInputType> onNgWordErrorCallback, System.Action canNotSendCallback)
        {
            // Wraps the single id in a list and defers to the list overload, which sends false as
            // the third GreetRequest argument; the parameterless callback type is what makes C#
            // choose this overload over the one taking a list callback.
            Greet(new List<int> { userId }, greet, callback, guildNotFoundCallback, onNgWordErrorCallback, canNotSendCallback);
        }

        /// <summary>
        /// 挨拶
        /// </summary>
        public static void Greet(int userId, string greet, System.Action<List<GreetVO>> callback, System.Action guildNotFoundCallback, Action<UserInputType> onNgWordErrorCallback, System.Action canNotSendCallback)
        {
            // The greeting text is validated locally before any request.
            UserInputType errorType = 0;
            if (!NgWordDM.Validate(greet))
            {
                errorType |= UserInputType.Greet;
            }
            // A failing greeting triggers the error callback with the Greet flag and no request is
            // sent.
            if (errorType != 0)
            {
                onNgWordErrorCallback.SafeInvoke(errorType);
                return;
            }
            // Sends the single id as a one-element array with true as the third argument; only
            // this overload reads greetings back from the response.
            ProductServerConnection.ApiCall(
                new GreetRequest(new int[] { userId }, greet, true),
                (res) =>
                {
                    // The callback receives the OtherGreets list from the response, mapped to
                    // GreetVO.
                    callback.SafeInvoke(res.OtherGreets.Select(g => new GreetVO(g)).ToList());
                },
                errors: new Dictionary<ApplicationError, System.Action<GreetResponse>>()
                {
                    {ApplicationError.GuildNotFound, (res) =>
                    {
                        // On GuildNotFound the store is cleared.
                        DataStore.Instance.GuildData.Update(null, null);
                        guildNotFoundCallback.SafeInvoke();
                    }},
                    {ApplicationError.GuildMemberAlreadyLeaved, (res) =>
                    {
                        // On GuildMemberAlreadyLeaved only the cannot-send callback runs and the
                        // store is unchanged.
                        canNotSendCallback.SafeInvoke();
                    }},
                });
        }

        /// <summary>
        /// 挨拶
        /// </summary>
        public static void Greet(List<int> userIds, string greet, System.Action callback, System.Action guildNotFoundCallback, Action<UserInputType> onNgWordErrorCallback, System.Action canNotSendCallback)
        {
            // Same validation as the single-id overload, so a failing text never reaches the
            // server.
            UserInputType errorType = 0;
            if (!NgWordDM.Validate(greet))
            {
                errorType |= UserInputType.Greet;
            }
            if (errorType != 0)
            {
                onNgWordErrorCallback.SafeInvoke(errorType);
                return;
            }
            // The list is copied to an array for the request, with false as the third argument.
            ProductServerConnection.ApiCall(
                new GreetRequest(userIds.ToArray(), greet, false),
                (res) =>
                {
                    // Success carries no data to the caller; the response content is not read.
                    callback.SafeInvoke();
                },
                errors: new Dictionary<ApplicationError, System.Action<GreetResponse>>()
                {
                    {ApplicationError.GuildNotFound, (res) =>
                    {
                        // On GuildNotFound the store is cleared.
                        DataStore.Instance.GuildData.Update(null, null);
                        guildNotFoundCallback.SafeInvoke();
                    }},
                    {ApplicationError.GuildMemberAlreadyLeaved, (res) =>
                    {
                        // On GuildMemberAlreadyLeaved the caller is told the greeting could not be
                        // sent.
                        canNotSendCallback.SafeInvoke();
                    }},
                });
        }
        
        /// <summary>
        /// 挨拶削除
        /// </summary>
        public static void DeleteGreet(int userId, long greetId, System.Action<List<GreetVO>, List<GreetVO>> callback, System.Action guildNotFoundCallback, System.Action<List<GreetVO>, List<GreetVO>> alreadyDeleteCallback)
        {
            // Deletes a greeting and returns both greeting lists, either after success or when it
            // was already gone.
            ProductServerConnection.ApiCall(
                new DeleteGreetRequest(userId, greetId),
                (res) =>
                {
                    // As in GetGreet, GuildGreets may reach the caller as null while OtherGreets
                    // is always a list.
                    callback.SafeInvoke(res.GuildGreets == null ? null : res.GuildGreets.Select(g => new GreetVO(g)).ToList(), res.OtherGreets.Select(g => new GreetVO(g)).ToList());
                },
                errors: new Dictionary<ApplicationError, System.Action<DeleteGreetResponse>>()
                {
                    {ApplicationError.GuildNotFound, (res) =>
                    {
                        // On GuildNotFound the store is cleared.
                        DataStore.Instance.GuildData.Update(null, null);
                        guildNotFoundCallback.SafeInvoke();
                    }},
                    {ApplicationError.GreetAlreadyDeleted, (res) =>
                    {
                        // On GreetAlreadyDeleted the payload still holds both lists, so the caller
                        // can redraw from the server's current state.
                        var errorOption = res.ErrorOptionObj;
                        alreadyDeleteCallback.SafeInvoke(errorOption.GuildGreets == null ? null : errorOption.GuildGreets.Select(g => new GreetVO(g)).ToList(), errorOption.OtherGreets.Select(g => new GreetVO(g)).ToList());
                    }},
                });
        }

        /// <summary>
        /// ブロックリスト取得
        /// </summary>
        public static void GetBlockList(System.Action<List<GuildUserVO>> callback, System.Action notJoinGuildCallback)
        {
            // Sends the cached blocked user ids and gets back their user data; the store is
            // written only on GuildNotFound.
            ProductServerConnection.ApiCall(
                new GetGuildUserRequest(DataStore.Instance.UserData.BlockUserIds.ToArray()),
                (res) =>
                {
                    // Each returned user is wrapped with all three flags false.
                    callback.SafeInvoke(res.GuildUsers.Select(g => new GuildUserVO(g, false, false, false)).ToList());
                },
                errors: new Dictionary<ApplicationError, System.Action<GetGuildUserResponse>>()
                {
                    {ApplicationError.GuildNotFound, (res) =>
                    {
                        // On GuildNotFound the store is cleared and the not-joined callback runs.
                        DataStore.Instance.GuildData.Update(null, null);
                        notJoinGuildCallback.SafeInvoke();
                    }},
                });
        }

        /// <summary>
        /// ブロックリスト追加
        /// </summary>
        public static void AddBlockList(int userId, System.Action<List<GuildUserVO>> callback, System.Action alreadyMaxBlockListCallback, System.Action notJoinGuildCallback)
        {
            // The limit is checked locally before any request: with a maximum of 20 and 20 ids
            // already cached, the limit callback runs and nothing is sent.
            if (AppParameter.GuildMaxBlockNum <= DataStore.Instance.UserData.BlockUserIds.Count)
            {
                alreadyMaxBlockListCallback.SafeInvoke();
                return;
            }
            ProductServerConnection.ApiCall(
                new AddBlockListRequest(userId),
                (res) =>
                {
                    // The id list comes from the server's reply and replaces the cached one, so
                    // the next limit check counts what the server returned.
                    DataStore.Instance.UserData.UpdateBlockUserIds(res.GuildUsers.Select(g => g.Id).ToArray());
                    // The same reply is mapped to GuildUserVO with all flags false.
                    callback.SafeInvoke(res.GuildUsers.Select(g => new GuildUserVO(g, false, false, false)).ToList());
                },
                errors: new Dictionary<ApplicationError, System.Action<AddBlockListResponse>>()
                {
                    {ApplicationError.GuildNotFound, (res) =>
                    {
                        // On GuildNotFound the store is cleared.
                        DataStore.Instance.GuildData.Update(null, null);
                        notJoinGuildCallback.SafeInvoke();
                    }},
                });
        }

        /// <summary>
        /// ブロックリスト削除
        /// </summary>
        public static void DeleteBlockList(int userId, System.Action<List<GuildUserVO>> callback, System.Action notJoinGuildCallback)
        {
            // Unblocks a user, passing false as the second request argument; only the user list is
            // read back.
            ProductServerConnection.ApiCall(
                new DeleteBlockListRequest(userId, false),
                (res) =>
                {
                    // The cached block list is replaced with the ids the server returns.
                    DataStore.Instance.UserData.UpdateBlockUserIds(res.GuildUsers.Select(g => g.Id).ToArray());
                    callback.SafeInvoke(res.GuildUsers.Select(g => new GuildUserVO(g, false, false, false)).ToList());
                },
                errors: new Dictionary<ApplicationError, System.Action<DeleteBlockListResponse>>()
                {
                    {ApplicationError.GuildNotFound, (res) =>
                    {
                        // On GuildNotFound the store is cleared.
                        DataStore.Instance.GuildData.Update(null, null);
                        notJoinGuildCallback.SafeInvoke();
                    }},
                });
        }

        /// <summary>
        /// ブロックリスト削除
        /// </summary>
        public static void DeleteBlockList(int userId, System.Action<List<GuildUserVO>, List<GreetVO>, List<GreetVO>> callback, System.Action notJoinGuildCallback)
        {
            // This overload sends true as the second request argument and, unlike the other one,
            // also reads greeting lists from the reply.
            ProductServerConnection.ApiCall(
                new DeleteBlockListRequest(userId, true),
                (res) =>
                {
                    // The block list cache is replaced the same way as in the other overload.
                    DataStore.Instance.UserData.UpdateBlockUserIds(res.GuildUsers.Select(g => g.Id).ToArray());
                    // GuildGreets may be passed as null; OtherGreets and the user list are always
                    // mapped.
                    callback.SafeInvoke(res.GuildUsers.Select(g => new GuildUserVO(g, false, false, false)).ToList(), res.GuildGreets == null ? null : res.GuildGreets.Select(g => new GreetVO(g)).ToList(), res.OtherGreets.Select(g => new GreetVO(g)).ToList());
                },
                errors: new Dictionary<ApplicationError, System.Action<DeleteBlockListResponse>>()
                {
                    {ApplicationError.GuildNotFound, (res) =>
                    {
                        // On GuildNotFound the store is cleared.
                        DataStore.Instance.GuildData.Update(null, null);
                        notJoinGuildCallback.SafeInvoke();
                    }},
                });
        }

        /// <summary>
            /// 新しいメンバーがいるかどうかの確認済み.
            /// </summary>
            public static void ReadNewMember(System.Action callback)
            {
                // With no joined guild there is nothing to mark, so the callback runs at once and
                // no request is sent.
                if (DataStore.Instance.GuildData.MyGuild == null)
                {
                    callback.SafeInvoke();
                    return;
                }
                // The newest join time among the cached members becomes the read time; if members
                // joined at 100, 180 and 240, readAt is 240.
                var readAt = DataStore.Instance.GuildData.MyGuild.Members.Max(m => m.GuildJoinedAt);
                ProductServerConnection.ApiCall<GuildReadMemberRequest, GuildReadMemberResponse>(
                    new GuildReadMemberRequest(readAt),
                    (res) =>
                    {
                        // The captured readAt, not a value from the reply, is stored, and only
                        // after the server accepts; IsNewMember then stays false until someone
                        // joins after that time.
                        DataStore.Instance.GuildData.ReadMembersAt = readAt;
                        callback.SafeInvoke();
                    });
            }
    }
}
