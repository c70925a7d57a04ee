/*
 * Applicant list response with an optional GuildShouldUpdateError, which carries a guild but no
 * applicants.
 */
namespace Product.DM.Private
{
	/// <summary>
	/// 申請者一覧
	/// </summary>
	[System.Serializable]
	public class GuildGetApplicantsResponse : ApiResponseData
	{
		/// <summary>
		/// 申請者一覧
		/// </summary>
		[UnityEngine.SerializeField]
		private ApplicantUser[] applicants;
		
		/// <summary>
		/// 更新してほしい情報が入ったエラー用パラメータ
		/// </summary>
		[UnityEngine.SerializeField]
		private GuildShouldUpdateError error_option_obj;

		public GuildGetApplicantsResponse(ApplicantUser[] applicants, GuildShouldUpdateError error_option_obj)
		{
			n = true;
			this.applicants = applicants;
			this.error_option_obj = error_option_obj;
		}

		/// <summary>
		/// 申請者一覧
		/// </summary>
		public ApplicantUser[] Applicants
		{
			get
			{
				// Nulls every entry that is null or fails ThisIsNotNull, directly in the stored
				// array. For example, three applicants where only the first fails come back as
				// [null, b, c], and a second read sees that same array.
				for (int i = 0; i < applicants.Length; i++)
				{
					if (applicants[i] == null || !applicants[i].ThisIsNotNull)
					{
						applicants[i] = null;
					}
				}
				return applicants;
			}
			set => this.applicants = value;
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
