/*
 * Holds guild_greets and other_greets, each exposed through a getter that clears unset entries.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
	[Serializable]
	public class GreetResponse : ApiResponseData
	{
		[SerializeField]
		private Greet[] guild_greets;
		[SerializeField]
		private Greet[] other_greets;
		
		public GreetResponse(
			Greet[] guild_greets,
			Greet[] other_greets)
		{
			this.ThisIsNotNull = true;
			this.guild_greets = guild_greets;
			this.other_greets = other_greets;
		}
		

		/// <summary>
		/// Writes null over entries that are null or have ThisIsNotNull false; the change lands in
		/// guild_greets itself, and the same array is returned.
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
		/// <summary>
		/// Identical loop over other_greets.
		/// </summary>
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
