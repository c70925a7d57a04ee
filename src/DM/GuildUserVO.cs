/*
 * Extends the other-user profile with guild membership: guild id and name, plus leader, sub-leader
 * and veteran roles. Both constructors fill the same fields, one from separate values and one from
 * a GuildUser record. In both, the role flags come from the caller rather than from the record.
 */
using Product.DM.Private;

namespace Product.DM
{
	public class GuildUserVO : OtherUserVO
	{
		public long? GuildId { get; private set; }

		/// <summary>
		/// A null id, or any id of zero or below, counts as not being in a guild.
		/// </summary>
		public bool IsJoinedGuild
		{
			get
			{
				return GuildId != null && GuildId > 0;
			}
		}

		public string GuildName { get; private set; }

		public bool IsLeader { get; private set; }

		public bool IsSubLeader { get; private set; }

		public bool IsVeteran { get; private set; }

		/// <summary>
		/// Read from the current user's block list on each access, so it reflects changes to that
		/// list.
		/// </summary>
		public bool IsBlocked
		{
			get
			{
				return DataStore.Instance.UserData.BlockUserIds.Contains(Id);
			}
		}

		public GuildUserVO(int id, string name, string nameAfterAt, string message, int? tagItemMId, int favoriteCharacterMId, CharacterType profileCharacterType, int profileCardMId, int level, int lastLoginAt, long? guildId, string guildName, bool isLeader, bool isSubLeader, bool isVeteran)
			: base(id, name, nameAfterAt, message, tagItemMId, favoriteCharacterMId, profileCharacterType, profileCardMId, level, lastLoginAt)
		{
			GuildId = guildId;
			GuildName = guildName;
			IsLeader = isLeader;
			IsSubLeader = isSubLeader;
			IsVeteran = isVeteran;
		}

		/// <summary>
		/// The caller decides the role flags; GuildVO, for example, works out leader, sub-leader
		/// and veteran before building each member.
		/// </summary>
		public GuildUserVO(GuildUser guildUser, bool isLeader, bool isSubLeader, bool isVeteran)
			: base(guildUser.Id, guildUser.Name, guildUser.NameAfterAt, guildUser.Message, guildUser.TagItemMId, guildUser.FavoriteCharacterMId, guildUser.ProfileCharacterType, guildUser.ProfileCardMId, guildUser.Level, guildUser.LastLoginAt)
		{
			GuildId = guildUser.GuildId;
			GuildName = guildUser.GuildName;
			IsLeader = isLeader;
			IsSubLeader = isSubLeader;
			IsVeteran = isVeteran;
		}
	}
}
