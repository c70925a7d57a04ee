using System.Collections.Generic;
using System.Linq;
using Product.DM;

namespace Product.View.Model
{
	/// <summary>
	/// ギルド情報.
	/// ViewクラスとDMのVOの仲介役. The role flags (IsLeader, IsSubLeader, IsMember) are those of
	/// the player looking at the guild.
	/// </summary>
	public class GuildInfo
	{
		/// <summary>
		/// VOから生成する. A null VO (no guild, nothing found) gives null.
		/// </summary>
		public static GuildInfo Create(GuildVO vo)
		{
			return vo == null ? null : new GuildInfo(vo);
		}

		private GuildInfo(GuildVO vo)
		{
			Id = vo.Id;
			Setting = new GuildSettingInfo(vo);
			Leader = GuildUserInfo.Create(vo.Leader);
			SubLeader = GuildUserInfo.Create(vo.SubLeader);
			// The list keeps the empty slots the VO pads it with, up to the maximum member count.
			Members = vo.Members.Select(GuildUserInfo.Create).ToList();
			MaxMember = vo.MaxMember;
			MemberCount = Members.Count(m => m != null);
			// Shown as members over maximum, e.g. 3 members of 30 reads "3/30".
			MemberCountText = string.Format("{0}/{1}", MemberCount, MaxMember);
			DayAfterCreated = vo.DayAfterCreated.ToString();
			IsMember = vo.IsMember;
		}

		/// <summary>
		/// ギルドID.
		/// </summary>
		public long Id { get; private set; }

		/// <summary>
		/// 設定(名前、雰囲気、承認、紹介文、掲示板).
		/// </summary>
		public GuildSettingInfo Setting { get; private set; }

		/// <summary>
		/// リーダー.
		/// </summary>
		public GuildUserInfo Leader { get; private set; }

		/// <summary>
		/// サブリーダー. Null when the guild has none.
		/// </summary>
		public GuildUserInfo SubLeader { get; private set; }

		/// <summary>
		/// メンバー. Slots past the real members are null.
		/// </summary>
		public List<GuildUserInfo> Members { get; private set; }

		/// <summary>
		/// 最大メンバー数.
		/// </summary>
		public int MaxMember { get; private set; }

		/// <summary>
		/// メンバー数.
		/// </summary>
		public int MemberCount { get; private set; }

		/// <summary>
		/// メンバー数表示文字列.
		/// </summary>
		public string MemberCountText { get; private set; }

		/// <summary>
		/// 設立からの日数.
		/// </summary>
		public string DayAfterCreated { get; private set; }

		/// <summary>
		/// 自分が所属しているかどうか.
		/// </summary>
		public bool IsMember { get; private set; }

		/// <summary>
		/// 自分がリーダーかどうか.
		/// </summary>
		public bool IsLeader
		{
			get { return Leader != null && Leader.IsMe; }
		}

		/// <summary>
		/// 自分がサブリーダーかどうか.
		/// </summary>
		public bool IsSubLeader
		{
			get { return SubLeader != null && SubLeader.IsMe; }
		}

		/// <summary>
		/// 自分がリーダー権限(リーダーかサブリーダー)を持っているかどうか.
		/// </summary>
		public bool IsHasLeaderAuthority
		{
			get { return IsLeader || IsSubLeader; }
		}

		/// <summary>
		/// サブリーダーに任命できるメンバーがいるかどうか: someone other than the player who is
		/// not already sub-leader.
		/// </summary>
		public bool IsAbleToSetSubLeader
		{
			get { return Members.Any(m => m != null && !m.IsMe && !m.IsSubLeader); }
		}

		/// <summary>
		/// リーダーを委譲できるメンバーがいるかどうか: anyone other than the player.
		/// </summary>
		public bool IsAbleToTransferLeader
		{
			get { return Members.Any(m => m != null && !m.IsMe); }
		}
	}
}
