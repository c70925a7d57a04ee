/*
 * Request to guild/read_member that sends read_members_at, the time the member list was viewed,
 * and requires authentication.
 */
namespace Product.DM.Private
{
	/// <summary>
	/// ギルドメンバーの表示時間を更新する
	/// </summary>
	[System.Serializable]
	public class GuildReadMemberRequest : ApiRequestData
	{
		/// <summary>
		/// ギルドメンバーを確認した時刻
		/// </summary>
		[UnityEngine.SerializeField]
		private long read_members_at;

		/// <summary>
		/// The caller chooses the time value, and it is stored unchanged.
		/// </summary>
		public GuildReadMemberRequest(long read_members_at)
		{
			n = true;
			this.read_members_at = read_members_at;
		}

		public override string Path => "guild/read_member";

		public override bool IsRequireAuth => true;

		/// <summary>
		/// ギルドメンバーを確認した時刻
		/// </summary>
		public long ReadMembersAt
		{
			get => this.read_members_at;
			set => this.read_members_at = value;
		}
	}

}
