/*
 * Body-less request that only names the login_bonus/fetch path and requires authentication.
 */
namespace Product.DM.Private
{
	/// <summary>
	/// ログインボーナスの受け取り
	/// </summary>
	[System.Serializable]
	public class FetchLoginBonusRequest : ApiRequestData
	{
		public FetchLoginBonusRequest()
		{
			n = true;
		}

		public override string Path => "login_bonus/fetch";

		public override bool IsRequireAuth => true;
	}
}
