/*
 * Holds the GuildUser array returned after an add-to-block-list request.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
	[Serializable]
	public class AddBlockListResponse : ApiResponseData
	{
		[SerializeField]
		private GuildUser[] guild_users;
		
		public AddBlockListResponse(
			GuildUser[] guild_users)
		{
			this.ThisIsNotNull = true;
			this.guild_users = guild_users;
		}
		

		/// <summary>
		/// Clears, inside the stored array itself, each entry that is null or has ThisIsNotNull
		/// false, so [a, b with the flag false, null] comes back as [a, null, null].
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
	}
}
