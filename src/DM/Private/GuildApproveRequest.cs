/*
 * Request to approve one applicant. user_id is the only body field, the path is guild/approve and
 * authentication is required.
 */
namespace Product.DM.Private
{
	/// <summary>
	/// 申請承認
	/// </summary>
	[System.Serializable]
	public class GuildApproveRequest : ApiRequestData
	{
		/// <summary>
		/// 申請者のユーザID
		/// </summary>
		[UnityEngine.SerializeField]
		private int user_id;

		/// <summary>
		/// The id is stored unchecked, so zero or negative values are kept as given.
		/// </summary>
		public GuildApproveRequest(int user_id)
		{
			n = true;
			this.user_id = user_id;
		}

		public override string Path => "guild/approve";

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
