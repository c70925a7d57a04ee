/*
 * Empty response type: no fields are read back from the read_member call.
 */
namespace Product.DM.Private
{
	/// <summary>
	/// ギルドメンバーの表示時間を更新する
	/// </summary>
	[System.Serializable]
	public class GuildReadMemberResponse : ApiResponseData
	{
		public GuildReadMemberResponse()
		{
			n = true;
		}
	}

}
