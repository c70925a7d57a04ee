/*
 * Request to hand leadership to one member, sending user_id to guild/transfer_leader with
 * authentication required.
 */
namespace Product.DM.Private
{
	/// <summary>
	/// リーダー譲渡
	/// </summary>
	[System.Serializable]
	public class GuildTransferLeaderRequest : ApiRequestData
	{
		/// <summary>
		/// ギルドメンバー
		/// </summary>
		[UnityEngine.SerializeField]
		private int user_id;

		/// <summary>
		/// The member id is stored as given; nothing here checks that it belongs to a current
		/// member.
		/// </summary>
		public GuildTransferLeaderRequest(int user_id)
		{
			n = true;
			this.user_id = user_id;
		}

		public override string Path => "guild/transfer_leader";

		public override bool IsRequireAuth => true;

		/// <summary>
		/// ギルドメンバー
		/// </summary>
		public int UserId
		{
			get => this.user_id;
			set => this.user_id = value;
		}
	}

}
