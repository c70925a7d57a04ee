/*
 * Request to mission/gain_rewards that sends the master ids of the missions whose rewards are
 * claimed, with authentication required.
 */
namespace Product.DM.Private
{
	/// <summary>
	/// ミッション報酬受取
	/// </summary>
	[System.Serializable]
	public class MissionGainRewardsRequest : ApiRequestData
	{
		/// <summary>
		/// 受け取るミッションのマスタID
		/// </summary>
		[UnityEngine.SerializeField]
		private int[] mission_m_ids;

		/// <summary>
		/// Keeps the caller's array reference, so later changes to that array alter this request's
		/// MissionMIds. An empty array is stored as is.
		/// </summary>
		public MissionGainRewardsRequest(int[] mission_m_ids)
		{
			n = true;
			this.mission_m_ids = mission_m_ids;
		}

		public override string Path => "mission/gain_rewards";

		public override bool IsRequireAuth => true;

		/// <summary>
		/// 受け取るミッションのマスタID
		/// </summary>
		public int[] MissionMIds
		{
			get => this.mission_m_ids;
			set => this.mission_m_ids = value;
		}
	}
}
