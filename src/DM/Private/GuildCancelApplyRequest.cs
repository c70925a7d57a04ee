/*
 * Body-less request naming the guild/cancel_apply path and requiring authentication.
 */
namespace Product.DM.Private
{
	/// <summary>
	/// ギルド申請キャンセル
	/// </summary>
	[System.Serializable]
	public class GuildCancelApplyRequest : ApiRequestData
	{
		public GuildCancelApplyRequest()
		{
			n = true;
		}

		public override string Path => "guild/cancel_apply";

		public override bool IsRequireAuth => true;
	}
}
