/*
 * Response to cancelling an application, holding only an optional GuildShouldUpdateError.
 */
namespace Product.DM.Private
{
	/// <summary>
	/// ギルド申請キャンセル
	/// </summary>
	[System.Serializable]
	public class GuildCancelApplyResponse : ApiResponseData
	{
		/// <summary>
		/// 更新してほしい情報が入ったエラー用パラメータ
		/// </summary>
		[UnityEngine.SerializeField]
		private GuildShouldUpdateError error_option_obj;

		public GuildCancelApplyResponse(GuildShouldUpdateError error_option_obj)
		{
			n = true;
			this.error_option_obj = error_option_obj;
		}

		/// <summary>
		/// 更新してほしい情報が入ったエラー用パラメータ
		/// </summary>
		public GuildShouldUpdateError ErrorOptionObj
		{
			// Returns null when the stored object's ThisIsNotNull is false. The field itself is
			// read without a null check.
			get => this.error_option_obj.ThisIsNotNull ? error_option_obj : null;
			set => this.error_option_obj = value;
		}
	}

}
