/*
 * Body-less request naming the guild/get_applicants path and requiring authentication.
 */
namespace Product.DM.Private
{
	/// <summary>
	/// 申請者一覧
	/// </summary>
	[System.Serializable]
	public class GuildGetApplicantsRequest : ApiRequestData
	{
		public GuildGetApplicantsRequest()
		{
			n = true;
		}

		public override string Path => "guild/get_applicants";

		public override bool IsRequireAuth => true;
	}
}
