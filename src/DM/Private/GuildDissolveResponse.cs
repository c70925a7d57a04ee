/*
 * Holds only an optional GuildExistMemberError, returned as null when that object's ThisIsNotNull
 * flag is false.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
	[Serializable]
	public class GuildDissolveResponse : ApiResponseData
	{
		[SerializeField]
		private GuildExistMemberError error_option_obj;
		
		public GuildDissolveResponse(
			GuildExistMemberError error_option_obj)
		{
			this.ThisIsNotNull = true;
			this.error_option_obj = error_option_obj;
		}
		
		
		/// <summary>
		/// A null result therefore means no error object was set.
		/// </summary>
		public GuildExistMemberError ErrorOptionObj
		{
			get { return this.error_option_obj.ThisIsNotNull ? this.error_option_obj : null; }
			set { this.error_option_obj = value; }
		}
	}
}
