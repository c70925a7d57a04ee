// Stand-in for the game's server: what the server keeps of one guild (World.GuildRecords), and the
// client's views of it (Guild, GuildUser, ApplicantUser) built from it and the members' accounts.
using System.Collections.Generic;
using System.Linq;
using Product.DM;
using Product.DM.Private;

namespace GameServer
{
    public sealed class GuildRecord
    {
        public long Id;
        public string Name;
        public GuildMoodType Mood1;
        public GuildMoodType Mood2;
        public bool IsAutoApproval;
        public string Introduction = "";
        public string Bbs = "";
        public long CreatedAt;
        public int LeaderId;
        public int? SubLeaderId;
        /// <summary>Member user id to join time, the leader included.</summary>
        public readonly Dictionary<int, long> Members = new Dictionary<int, long>();
        /// <summary>Applicant user id to application time.</summary>
        public readonly Dictionary<int, long> Applicants = new Dictionary<int, long>();

        public bool IsMember(int userId) => Members.ContainsKey(userId);
        public bool HasPermission(int userId) => LeaderId == userId || SubLeaderId == userId;

        public static GuildUser User(World w, Account a, GuildRecord g)
        {
            long joinedAt = 0;
            if (g != null) { g.Members.TryGetValue(a.UserId, out joinedAt); }
            return new GuildUser(a.UserId, a.Name ?? "", a.NameAfterAt ?? "", a.Message ?? "", a.TagItemMId, a.FavoriteCharacterMId,
                a.ProfileCharacterType, a.ProfileCardMId, a.Level, (int)a.LastLoginAt, g?.Id ?? 0, g?.Name ?? "", joinedAt, a.LastPlayQuestAt);
        }

        /// <summary>A user as seen by others: with the guild they belong to, if any.</summary>
        public static GuildUser User(World w, Account a)
        {
            return User(w, a, a.GuildId.HasValue && w.GuildRecords.TryGetValue(a.GuildId.Value, out var g) ? g : null);
        }

        public static ApplicantUser Applicant(Account a, long applyAt)
        {
            return new ApplicantUser(a.UserId, a.Name ?? "", a.NameAfterAt ?? "", a.Message ?? "", a.TagItemMId, a.FavoriteCharacterMId,
                a.ProfileCharacterType, a.ProfileCardMId, a.Level, (int)a.LastLoginAt, applyAt);
        }

        /// <summary>The client's view, members in joining order; also kept in World.Guilds (what login carries).</summary>
        public Guild View(World w)
        {
            var members = Members.OrderBy(m => m.Value).ThenBy(m => m.Key).Select(m => User(w, w.FindAccount(m.Key), this)).ToArray();
            var guild = new Guild(Id, Name, Mood1, Mood2, IsAutoApproval, Introduction, members.First(m => m.Id == LeaderId),
                SubLeaderId == null ? null : members.FirstOrDefault(m => m.Id == SubLeaderId), Bbs, CreatedAt, members);
            w.Guilds[Id] = guild;
            return guild;
        }

        public ApplicantUser[] ApplicantViews(World w)
        {
            return Applicants.OrderBy(a => a.Value).Select(a => Applicant(w.FindAccount(a.Key), a.Value)).ToArray();
        }
    }
}
