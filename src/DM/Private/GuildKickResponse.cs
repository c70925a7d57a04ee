/*
 * Kick result carrying the guild and an optional GuildShouldUpdateError. Each getter returns null
 * when its stored object's ThisIsNotNull is false, and the constructor stores both references
 * unchanged.
 */
namespace Product.DM.Private
{
	/// <summary>
	/// 追放
	/// </summary>
	[System.Serializable]
	public class GuildKickResponse : ApiResponseData
	{
		/// <summary>
		/// ギルド
		/// </summary>
		[UnityEngine.SerializeField]
		private Guild guild;
		
		/// <summary>
		/// 更新してほしい情報が入ったエラー用パラメータ
		/// </summary>
		[UnityEngine.SerializeField]
		private GuildShouldUpdateError error_option_obj;

		public GuildKickResponse(Guild guild, GuildShouldUpdateError error_option_obj)
		{
			n = true;
			this.guild = guild;
			this.error_option_obj = error_option_obj;
		}

		/// <summary>
		/// ギルド
		/// </summary>
		public Guild Guild
		{
			// Accesses ThisIsNotNull directly on the field, so the field must hold an object for
			// this getter to run.
			get => this.guild.ThisIsNotNull ? guild : null;
			set => this.guild = value;
		}

		/// <summary>
		/// 更新してほしい情報が入ったエラー用パラメータ
		/// </summary>
		public GuildShouldUpdateError ErrorOptionObj
		{
			get => this.error_option_obj.ThisIsNotNull ? error_option_obj : null;
			set => this.error_option_obj = value;
		}
	}

}
