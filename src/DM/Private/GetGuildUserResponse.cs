/*
 * Holds the GuildUser array from a guild-user request and returns it with unset entries cleared.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
	[Serializable]
	public class GetGuildUserResponse : ApiResponseData
	{
		[SerializeField]
		private GuildUser[] guild_users;
		
		public GetGuildUserResponse(
			GuildUser[] guild_users)
		{
			this.ThisIsNotNull = true;
			this.guild_users = guild_users;
		}
		

		/// <summary>
		/// Loops over every index and writes null where an entry is null or its ThisIsNotNull is
		/// false.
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
