/*
 * Reject result with the same shape as the approve response: the guild, the applicant list and a
 * GuildApplicantsError option object. The object getters return null when ThisIsNotNull is false,
 * and the array getter nulls such entries.
 */
namespace Product.DM.Private
{
	/// <summary>
	/// 申請拒否
	/// </summary>
	[System.Serializable]
	public class GuildRejectResponse : ApiResponseData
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

		public GuildRejectResponse(Guild guild, ApplicantUser[] applicants, GuildApplicantsError error_option_obj)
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
				// The pass runs on the stored array and returns that same instance, so any edits a
				// caller makes to the result also change this object's state.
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
			// Null here means the option object is not usable, as judged by its ThisIsNotNull.
			get => this.error_option_obj.ThisIsNotNull ? error_option_obj : null;
			set => this.error_option_obj = value;
		}
	}

}
