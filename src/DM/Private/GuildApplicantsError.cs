/*
 * Error payload that pairs a guild with its applicant list, used as error_option_obj in the
 * approve and reject responses.
 */
namespace Product.DM.Private
{
	[System.Serializable]
	public class GuildApplicantsError : ApiParamBase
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

		public GuildApplicantsError(Guild guild, ApplicantUser[] applicants)
		{
			n = true;
			this.guild = guild;
			this.applicants = applicants;
		}

		/// <summary>
		/// ギルド
		/// </summary>
		public Guild Guild
		{
			// Both getters hide entries whose ThisIsNotNull is false. Guild returns null for the
			// whole object, while Applicants sets such slots to null in the stored array and
			// returns that array.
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
	}

}
