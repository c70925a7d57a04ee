/*
 * Holds the Guild array from an info search, cleaned on read.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
	[Serializable]
	public class GuildSearchByInfoResponse : ApiResponseData
	{
		[SerializeField]
		private Guild[] guilds;
		
		public GuildSearchByInfoResponse(
			Guild[] guilds)
		{
			this.ThisIsNotNull = true;
			this.guilds = guilds;
		}
		

		/// <summary>
		/// Each Guild that is null or has its flag false becomes null in the stored array; an empty
		/// result array is returned as is.
		/// </summary>
		public Guild[] Guilds
		{
			get
			{
				for (int i=0; i < this.guilds.Length; i++)
				{
					if( this.guilds[i] == null || !this.guilds[i].ThisIsNotNull )
					{
						this.guilds[i] = null;
					}
				}
				
				return this.guilds;
			}
			set { this.guilds = value; }
		}
	}
}
