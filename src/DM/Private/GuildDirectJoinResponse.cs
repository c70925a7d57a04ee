/*
 * Same shape as GuildCreateResponse: a Guild and a GuildShouldUpdateError, each returned as null
 * when its ThisIsNotNull flag is false.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
	[Serializable]
	public class GuildDirectJoinResponse : ApiResponseData
	{
		[SerializeField]
		private Guild guild;
		[SerializeField]
		private GuildShouldUpdateError error_option_obj;
		
		public GuildDirectJoinResponse(
			Guild guild,
			GuildShouldUpdateError error_option_obj)
		{
			this.ThisIsNotNull = true;
			this.guild = guild;
			this.error_option_obj = error_option_obj;
		}
		
		
		public Guild Guild
		{
			// An unset guild reads as null even when the field holds an object.
			get { return this.guild.ThisIsNotNull ? this.guild : null; }
			set { this.guild = value; }
		}
		public GuildShouldUpdateError ErrorOptionObj
		{
			get { return this.error_option_obj.ThisIsNotNull ? this.error_option_obj : null; }
			set { this.error_option_obj = value; }
		}
	}
}
