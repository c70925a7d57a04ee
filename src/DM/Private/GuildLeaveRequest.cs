/*
 * Body-less request for guild/leave that requires authentication.
 */
namespace Product.DM.Private
{
	/// <summary>
	/// 脱退
	/// </summary>
	[System.Serializable]
	public class GuildLeaveRequest : ApiRequestData
	{
		public GuildLeaveRequest()
		{
			n = true;
		}

		public override string Path => "guild/leave";

		public override bool IsRequireAuth => true;
	}
}
