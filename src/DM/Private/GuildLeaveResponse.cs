/*
 * Leave result holding only an optional GuildShouldUpdateError, which is exposed as null when its
 * ThisIsNotNull is false.
 */
namespace Product.DM.Private
{
	/// <summary>
	/// 脱退
	/// </summary>
	[System.Serializable]
	public class GuildLeaveResponse : ApiResponseData
	{
		/// <summary>
		/// 更新してほしい情報が入ったエラー用パラメータ
		/// </summary>
		[UnityEngine.SerializeField]
		private GuildShouldUpdateError error_option_obj;

		/// <summary>
		/// Keeps the passed reference; no copy is made.
		/// </summary>
		public GuildLeaveResponse(GuildShouldUpdateError error_option_obj)
		{
			n = true;
			this.error_option_obj = error_option_obj;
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
