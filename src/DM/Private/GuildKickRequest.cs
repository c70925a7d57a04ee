/*
 * Request to remove one member. user_id is the sole body field, sent to guild/kick with
 * authentication required.
 */
namespace Product.DM.Private
{
	/// <summary>
	/// 追放
	/// </summary>
	[System.Serializable]
	public class GuildKickRequest : ApiRequestData
	{
		/// <summary>
		/// ギルドメンバー
		/// </summary>
		[UnityEngine.SerializeField]
		private int user_id;

		/// <summary>
		/// The id is stored as given, with no range check.
		/// </summary>
		public GuildKickRequest(int user_id)
		{
			n = true;
			this.user_id = user_id;
		}

		public override string Path => "guild/kick";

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
