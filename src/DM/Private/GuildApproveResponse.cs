/*
 * Result of approving an applicant: the updated guild, the applicant list and a
 * GuildApplicantsError option object. The object getters return null when ThisIsNotNull is false,
 * and the array getter nulls failing entries in place.
 */
namespace Product.DM.Private
{
	/// <summary>
	/// 申請承認
	/// </summary>
	[System.Serializable]
	public class GuildApproveResponse : ApiResponseData
	{
		/// <summary>
		/// ギルド
		/// </summary>
		[UnityEngine.SerializeField]
		private Guild guild;
		
		/// <summary>
		/// 申請者一覧
		/// </summary>
		[UnityEngine.SerializeField]
		private ApplicantUser[] applicants;
		
		/// <summary>
		/// 更新してほしい情報が入ったエラー用パラメータ
		/// </summary>
		[UnityEngine.SerializeField]
		private GuildApplicantsError error_option_obj;

		public GuildApproveResponse(Guild guild, ApplicantUser[] applicants, GuildApplicantsError error_option_obj)
		{
			n = true;
			this.guild = guild;
			this.applicants = applicants;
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
		/// 申請者一覧
		/// </summary>
		public ApplicantUser[] Applicants
		{
			get
			{
				// Edits the stored array in place and returns it, so the array length never
				// changes and filtered slots become null.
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
		public GuildApplicantsError ErrorOptionObj
		{
			// Typed as GuildApplicantsError rather than GuildShouldUpdateError, so it carries
			// applicants alongside the guild.
			get => this.error_option_obj.ThisIsNotNull ? error_option_obj : null;
			set => this.error_option_obj = value;
		}
	}

}
