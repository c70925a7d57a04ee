using Product.DM;

namespace Product.View.Model
{
	/// <summary>
	/// ギルドユーザー情報.
	/// ViewクラスとDMのVOの仲介役. A user seen in a guild: member lists, chat senders, greeting
	/// senders and the block list.
	/// </summary>
	public class GuildUserInfo : OtherUserInfo
	{
		private readonly GuildUserVO vo;

		/// <summary>
		/// VOから生成する. A null VO gives null: the member list is padded with empty slots.
		/// </summary>
		public static GuildUserInfo Create(GuildUserVO vo)
		{
			return vo == null ? null : new GuildUserInfo(vo);
		}

		private GuildUserInfo(GuildUserVO vo)
			: base(vo)
		{
			this.vo = vo;
			GuildId = vo.GuildId;
			IsJoinedGuild = vo.IsJoinedGuild;
			GuildName = vo.GuildName;
			IsLeader = vo.IsLeader;
			IsSubLeader = vo.IsSubLeader;
			IsVeteran = vo.IsVeteran;
		}

		/// <summary>
		/// 所属ギルドID. Null when the user is in no guild.
		/// </summary>
		public long? GuildId { get; private set; }

		/// <summary>
		/// ギルドに所属しているかどうか.
		/// </summary>
		public bool IsJoinedGuild { get; private set; }

		/// <summary>
		/// 所属ギルド名.
		/// </summary>
		public string GuildName { get; private set; }

		/// <summary>
		/// リーダーかどうか.
		/// </summary>
		public bool IsLeader { get; private set; }

		/// <summary>
		/// サブリーダーかどうか.
		/// </summary>
		public bool IsSubLeader { get; private set; }

		/// <summary>
		/// 古参かどうか.
		/// </summary>
		public bool IsVeteran { get; private set; }

		/// <summary>
		/// ブロックしているかどうか. Read live from the block list, so a screen that blocks or
		/// unblocks this user sees the change without a new info.
		/// </summary>
		public bool IsBlocked
		{
			get { return vo.IsBlocked; }
		}
	}
}
