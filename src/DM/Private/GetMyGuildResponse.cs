/*
 * Combines a Guild object, an is_approving flag, two read_*_at values stored as longs, and an
 * applicant array. The Guild getter returns null for an unset object, and the Applicants getter
 * clears unset entries in place, so callers need only null checks.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
	[Serializable]
	public class GetMyGuildResponse : ApiResponseData
	{
		[SerializeField]
		private Guild guild;
		[SerializeField]
		private bool is_approving;
		/// <summary>
		/// Raw long values; this class neither converts nor compares them.
		/// </summary>
		[SerializeField]
		private long read_members_at;
		[SerializeField]
		private long read_applicants_at;
		[SerializeField]
		private ApplicantUser[] applicants;
		
		public GetMyGuildResponse(
			Guild guild,
			bool is_approving,
			long read_members_at,
			long read_applicants_at,
			ApplicantUser[] applicants)
		{
			this.ThisIsNotNull = true;
			this.guild = guild;
			this.is_approving = is_approving;
			this.read_members_at = read_members_at;
			this.read_applicants_at = read_applicants_at;
			this.applicants = applicants;
		}
		
		
		public Guild Guild
		{
			// A Guild whose ThisIsNotNull is false is reported as null, which covers a response
			// with no guild object set.
			get { return this.guild.ThisIsNotNull ? this.guild : null; }
			set { this.guild = value; }
		}
		public bool IsApproving
		{
			get { return this.is_approving; }
			set { this.is_approving = value; }
		}
		public long ReadMembersAt
		{
			get { return this.read_members_at; }
			set { this.read_members_at = value; }
		}
		public long ReadApplicantsAt
		{
			get { return this.read_applicants_at; }
			set { this.read_applicants_at = value; }
		}
		public ApplicantUser[] Applicants
		{
			get
			{
				for (int i=0; i < this.applicants.Length; i++)
				{
					if( this.applicants[i] == null || !this.applicants[i].ThisIsNotNull )
					{
						this.applicants[i] = null;
					}
				}
				
				return this.applicants;
			}
			set { this.applicants = value; }
		}
	}
}
