/*
 * Holds the player's guild, a second guild passed in alongside it, the applicant list and several
 * timestamps. Update sets LastUpdatedAt with Clock.Now().
 */
using System.Collections.Generic;

namespace Product.DM.Private
{
	/// <summary>
	/// ギルドデータ
	/// </summary>
	public class GuildData
	{
		public Guild MyGuild { get; private set; }

		public Guild ApprovingGuild { get; private set; }

		public List<ApplicantUser> Applicants { get; private set; }

		public long ReadMembersAt { get; set; }

		public long ReadApplicantsAt { get; private set; }

		public long LastUpdatedAt { get; private set; }

		public GuildData()
		{
			MyGuild = null;
			ApprovingGuild = null;
			Applicants = new List<ApplicantUser>();
			ReadMembersAt = 0;
			ReadApplicantsAt = 0;
			LastUpdatedAt = 0;
		}

		public void Update(Guild guild, Guild approvingGuild)
		{
			MyGuild = guild;
			ApprovingGuild = approvingGuild;
			LastUpdatedAt = Clock.Now();
		}

		/// <summary>
		/// 申請者一覧を更新
		/// </summary>
		public void UpdateApplicants(ApplicantUser[] applicants)
		{
			// Clearing first means a null or empty array leaves the list empty instead of keeping
			// the old applicants.
			Applicants.Clear();

			if (applicants == null || applicants.Length == 0)
			{
				return;
			}

			Applicants.AddRange(applicants);
		}

		/// <summary>
		/// 申請者の既読時刻を更新
		/// </summary>
		public void UpdateReadApplicantsAt(long applicantsAt)
		{
			// Only moves forward: from 100, passing 90 does nothing and 120 stores 120.
			if (ReadApplicantsAt < applicantsAt)
			{
				ReadApplicantsAt = applicantsAt;
			}
		}
	}
}
