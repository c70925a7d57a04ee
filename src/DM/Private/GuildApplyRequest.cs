/*
 * Sends a long guild_id for the guild/apply request path, with IsRequireAuth true; the constructor
 * stores it and sets ThisIsNotNull.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
	[Serializable]
	public class GuildApplyRequest : ApiRequestData
	{
		/// <summary>
		/// A long, matching the guild id type in the direct-join and search-by-id requests.
		/// </summary>
		[SerializeField]
		private long guild_id;
		
		public GuildApplyRequest(
			long guild_id)
		{
			this.ThisIsNotNull = true;
			this.guild_id = guild_id;
		}
		
		
		public override string Path
		{
			get { return "guild/apply"; }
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
