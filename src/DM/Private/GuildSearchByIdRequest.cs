/*
 * Sends one long guild_id for the guild/search_by_id request path, with IsRequireAuth true; the
 * constructor stores it and sets ThisIsNotNull.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
	[Serializable]
	public class GuildSearchByIdRequest : ApiRequestData
	{
		/// <summary>
		/// A long, like the ids in the apply and direct-join requests.
		/// </summary>
		[SerializeField]
		private long guild_id;
		
		public GuildSearchByIdRequest(
			long guild_id)
		{
			this.ThisIsNotNull = true;
			this.guild_id = guild_id;
		}
		
		
		public override string Path
		{
			get { return "guild/search_by_id"; }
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
