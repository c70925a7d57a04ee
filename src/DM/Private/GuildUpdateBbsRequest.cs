/*
 * Request sending new board text as bbs to guild/update_bbs with authentication required.
 */
namespace Product.DM.Private
{
	/// <summary>
	/// 掲示板を変更
	/// </summary>
	[System.Serializable]
	public class GuildUpdateBbsRequest : ApiRequestData
	{
		/// <summary>
		/// 掲示板
		/// </summary>
		[UnityEngine.SerializeField]
		private string bbs;

		/// <summary>
		/// The text is stored unchanged; null or empty strings are not rejected here.
		/// </summary>
		public GuildUpdateBbsRequest(string bbs)
		{
			n = true;
			this.bbs = bbs;
		}

		public override string Path => "guild/update_bbs";

		public override bool IsRequireAuth => true;

		/// <summary>
		/// 掲示板
		/// </summary>
		public string Bbs
		{
			get => this.bbs;
			set => this.bbs = value;
		}
	}

}
