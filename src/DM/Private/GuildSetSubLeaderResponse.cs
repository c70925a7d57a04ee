/*
 * Sub-leader result holding the guild and an optional GuildShouldUpdateError. Both getters hide
 * objects whose ThisIsNotNull is false by returning null.
 */
namespace Product.DM.Private
{
	/// <summary>
	/// サブリーダー任命
	/// </summary>
	[System.Serializable]
	public class GuildSetSubLeaderResponse : ApiResponseData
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

		public GuildSetSubLeaderResponse(Guild guild, GuildShouldUpdateError error_option_obj)
		{
			// Both references are kept as passed.
			n = true;
			this.guild = guild;
			this.error_option_obj = error_option_obj;
		}

		/// <summary>
		/// ギルド
		/// </summary>
		public Guild Guild
		{
			// The returned guild's SubLeaderUser getter applies the same ThisIsNotNull rule to the
			// sub-leader.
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
