/*
 * Returns the greet lists after a deletion plus an optional GreetsError; the getters turn unset
 * array entries and an unset error object into null.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
	[Serializable]
	public class DeleteGreetResponse : ApiResponseData
	{
		[SerializeField]
		private Greet[] guild_greets;
		[SerializeField]
		private Greet[] other_greets;
		/// <summary>
		/// Error payload whose own ThisIsNotNull flag decides whether ErrorOptionObj reports
		/// anything at all.
		/// </summary>
		[SerializeField]
		private GreetsError error_option_obj;
		
		public DeleteGreetResponse(
			Greet[] guild_greets,
			Greet[] other_greets,
			GreetsError error_option_obj)
		{
			this.ThisIsNotNull = true;
			this.guild_greets = guild_greets;
			this.other_greets = other_greets;
			this.error_option_obj = error_option_obj;
		}
		

		/// <summary>
		/// Each element that is null or has a false ThisIsNotNull is set to null in place before
		/// the array is returned.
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
		public GreetsError ErrorOptionObj
		{
			// Returns null when the stored object's flag is false, so a default-valued instance
			// counts as no error.
			get { return this.error_option_obj.ThisIsNotNull ? this.error_option_obj : null; }
			set { this.error_option_obj = value; }
		}
	}
}
