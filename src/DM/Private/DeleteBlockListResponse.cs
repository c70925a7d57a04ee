/*
 * Holds three arrays returned after a block-list removal: guild users, guild greets and other
 * greets. Each getter sets to null, inside the stored array, any entry that is null or whose
 * ThisIsNotNull flag is false, then returns that same array. Callers therefore meet only one form
 * of absent entry.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
	[Serializable]
	public class DeleteBlockListResponse : ApiResponseData
	{
		[SerializeField]
		private GuildUser[] guild_users;
		[SerializeField]
		private Greet[] guild_greets;
		[SerializeField]
		private Greet[] other_greets;
		
		public DeleteBlockListResponse(
			GuildUser[] guild_users,
			Greet[] guild_greets,
			Greet[] other_greets)
		{
			this.ThisIsNotNull = true;
			this.guild_users = guild_users;
			this.guild_greets = guild_greets;
			this.other_greets = other_greets;
		}
		

		/// <summary>
		/// Rewrites the field's own array, so a second read finds the entries already cleared; an
		/// empty array skips the loop and is returned unchanged.
		/// </summary>
		public GuildUser[] GuildUsers
		{
			get
			{
				for (int i=0; i < this.guild_users.Length; i++)
				{
					if( this.guild_users[i] == null || !this.guild_users[i].ThisIsNotNull )
					{
						this.guild_users[i] = null;
					}
				}
				
				return this.guild_users;
			}
			set { this.guild_users = value; }
		}
		/// <summary>
		/// Same in-place clearing as GuildUsers, applied to guild_greets.
		/// </summary>
		public Greet[] GuildGreets
		{
			get
			{
				for (int i=0; i < this.guild_greets.Length; i++)
				{
					if( this.guild_greets[i] == null || !this.guild_greets[i].ThisIsNotNull )
					{
						this.guild_greets[i] = null;
					}
				}
				
				return this.guild_greets;
			}
			set { this.guild_greets = value; }
		}
		public Greet[] OtherGreets
		{
			get
			{
				for (int i=0; i < this.other_greets.Length; i++)
				{
					if( this.other_greets[i] == null || !this.other_greets[i].ThisIsNotNull )
					{
						this.other_greets[i] = null;
					}
				}
				
				return this.other_greets;
			}
			set { this.other_greets = value; }
		}
	}
}
