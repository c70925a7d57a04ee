/*
 * Request to make one member sub-leader, sending user_id to guild/set_sub_leader with
 * authentication required.
 */
namespace Product.DM.Private
{
	/// <summary>
	/// サブリーダー任命
	/// </summary>
	[System.Serializable]
	public class GuildSetSubLeaderRequest : ApiRequestData
	{
		/// <summary>
		/// ギルドメンバー
		/// </summary>
		[UnityEngine.SerializeField]
		private int user_id;

		/// <summary>
		/// The member id is stored unchanged; the constructor does no lookup or check.
		/// </summary>
		public GuildSetSubLeaderRequest(int user_id)
		{
			n = true;
			this.user_id = user_id;
		}

		public override string Path => "guild/set_sub_leader";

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
