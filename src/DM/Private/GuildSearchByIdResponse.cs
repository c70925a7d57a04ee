/*
 * Holds a single Guild; the getter returns null when that object's ThisIsNotNull flag is false.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
	[Serializable]
	public class GuildSearchByIdResponse : ApiResponseData
	{
		[SerializeField]
		private Guild guild;
		
		public GuildSearchByIdResponse(
			Guild guild)
		{
			this.ThisIsNotNull = true;
			this.guild = guild;
		}
		
		
		public Guild Guild
		{
			get { return this.guild.ThisIsNotNull ? this.guild : null; }
			set { this.guild = value; }
		}
	}
}
