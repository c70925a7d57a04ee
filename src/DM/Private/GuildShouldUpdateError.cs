/*
 * Error payload carrying only a guild. It is used as error_option_obj by the guild responses that
 * have one, except approve and reject, and its getter returns null when the guild's ThisIsNotNull
 * is false.
 */
namespace Product.DM.Private
{
	[System.Serializable]
	public class GuildShouldUpdateError : ApiParamBase
	{
		/// <summary>
		/// ギルド
		/// </summary>
		[UnityEngine.SerializeField]
		private Guild guild;

		public GuildShouldUpdateError(Guild guild)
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
