/*
 * Request to reject one applicant, sending user_id to guild/reject with authentication required.
 */
namespace Product.DM.Private
{
	/// <summary>
	/// 申請拒否
	/// </summary>
	[System.Serializable]
	public class GuildRejectRequest : ApiRequestData
	{
		/// <summary>
		/// 申請者のユーザID
		/// </summary>
		[UnityEngine.SerializeField]
		private int user_id;

		/// <summary>
		/// Stores the applicant's user id as given, without validation.
		/// </summary>
		public GuildRejectRequest(int user_id)
		{
			n = true;
			this.user_id = user_id;
		}

		public override string Path => "guild/reject";

		public override bool IsRequireAuth => true;

		/// <summary>
		/// 申請者のユーザID
		/// </summary>
		public int UserId
		{
			get => this.user_id;
			set => this.user_id = value;
		}
	}

}
