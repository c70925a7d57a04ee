/*
 * Error payload wrapping a single guild. Its getter returns null when the stored guild's
 * ThisIsNotNull is false.
 */
namespace Product.DM.Private
{
	[System.Serializable]
	public class GuildExistMemberError : ApiParamBase
	{
		/// <summary>
		/// ギルド
		/// </summary>
		[UnityEngine.SerializeField]
		private Guild guild;

		public GuildExistMemberError(Guild guild)
		{
			n = true;
			this.guild = guild;
		}

		/// <summary>
		/// ギルド
		/// </summary>
		public Guild Guild
		{
			get => this.guild.ThisIsNotNull ? guild : null;
			set => this.guild = value;
		}
	}

}
