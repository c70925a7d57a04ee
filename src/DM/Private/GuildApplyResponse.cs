/*
 * Response to a guild application, holding the guild plus an optional GuildShouldUpdateError. Both
 * getters return null when the stored object's ThisIsNotNull is false.
 */
namespace Product.DM.Private
{
	/// <summary>
	/// ギルド申請
	/// </summary>
	[System.Serializable]
	public class GuildApplyResponse : ApiResponseData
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

		public GuildApplyResponse(Guild guild, GuildShouldUpdateError error_option_obj)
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
			get => this.guild.ThisIsNotNull ? guild : null;
			set => this.guild = value;
		}

		/// <summary>
		/// 更新してほしい情報が入ったエラー用パラメータ
		/// </summary>
		public GuildShouldUpdateError ErrorOptionObj
		{
			// Null here means no error object with ThisIsNotNull true is held, so a null check on
			// ErrorOptionObj separates responses with and without a usable error object.
			get => this.error_option_obj.ThisIsNotNull ? error_option_obj : null;
			set => this.error_option_obj = value;
		}
	}

}
