/*
 * Builds a guild view from a raw Guild record. It copies the settings, wraps the leader and the
 * optional sub-leader, and picks a veteran. Every member becomes a GuildUserVO tagged with its
 * role, and the member list is then extended toward MaxMember entries.
 */
using System.Collections.Generic;
using Product.DM.Private;

namespace Product.DM
{
	public class GuildVO
	{
		/// <summary>
		/// Seconds in one day. DayAfterCreated divides the elapsed seconds by this, so 90000
		/// seconds gives 1.
		/// </summary>
		private const long Day = 86400L;

		public long Id { get; private set; }

		public string Name { get; private set; }

		public GuildMoodType Mood1 { get; private set; }

		public GuildMoodType Mood2 { get; private set; }

		public bool AutoApproval { get; private set; }

		public string Introduction { get; private set; }

		public GuildUserVO Leader { get; private set; }

		public GuildUserVO SubLeader { get; private set; }

		/// <summary>
		/// Checks every slot for the current user's id and skips null slots, which the extended
		/// member list may contain.
		/// </summary>
		public bool IsMember
		{
			get
			{
				return Members.Any((GuildUserVO m) => m != null && m.Id == DataStore.Instance.UserData.UserId);
			}
		}

		public int MaxMember
		{
			get
			{
				return AppParameter.GuildMaxMember;
			}
		}

		public List<GuildUserVO> Members { get; private set; }

		public string Bbs { get; private set; }

		public long DayAfterCreated
		{
			get
			{
				return (Clock.Now() - CreatedAt) / Day;
			}
		}

		public long CreatedAt { get; private set; }

		public GuildVO(Guild guild)
		{
			Id = guild.Id;
			Name = guild.Name;
			Mood1 = guild.Mood1;
			Mood2 = guild.Mood2;
			AutoApproval = guild.IsAutoApproval;
			Introduction = guild.Introduction;
			Leader = new GuildUserVO(guild.LeaderUser, true, false, false);
			SubLeader = ((guild.SubLeaderUser == null) ? null : new GuildUserVO(guild.SubLeaderUser, false, true, false));
			int leaderId = guild.LeaderUser.Id;
			// -1 stands for "no sub-leader", so no member id matches it in the filters below.
			int subLeaderId = (guild.SubLeaderUser == null) ? (-1) : guild.SubLeaderUser.Id;
			// The veteran is the member, other than the leader and sub-leader, with the earliest
			// GuildJoinedAt. For example, remaining members joined at 300, 100 and 200 give the
			// one at 100. With nobody left, veteranId becomes -1.
			GuildUser guildUser = (from u in guild.Members
				where u.Id != leaderId && u.Id != subLeaderId
				select u).OrderBy((GuildUser u) => (u == null) ? (long)int.MaxValue : u.GuildJoinedAt).FirstOrDefault();
			int veteranId = (guildUser == null) ? (-1) : guildUser.Id;
			// Each member is tagged by comparing its id with the three chosen ids.
			// ExtendsByDefaultIfNeed then extends the list using MaxMember.
			Members = (from m in guild.Members
				select new GuildUserVO(m, m.Id == leaderId, m.Id == subLeaderId, m.Id == veteranId)).ExtendsByDefaultIfNeed(MaxMember).ToList();
			CreatedAt = guild.CreatedAt;
			Bbs = guild.Bbs;
		}
	}
}
