/*
 * Sends a long guild_id for the guild/direct_join request path, with IsRequireAuth true; the
 * constructor stores it and sets ThisIsNotNull.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
	[Serializable]
	public class GuildDirectJoinRequest : ApiRequestData
	{
		[SerializeField]
		private long guild_id;
		
		public GuildDirectJoinRequest(
			long guild_id)
		{
			this.ThisIsNotNull = true;
			this.guild_id = guild_id;
		}
		
		
		public override string Path
		{
			get { return "guild/direct_join"; }
		}
		
		
		public override bool IsRequireAuth
		{
			get { return true; }
		}
		

		public long GuildId
		{
			get { return this.guild_id; }
			set { this.guild_id = value; }
		}
	}
}
