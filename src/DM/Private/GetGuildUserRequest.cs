/*
 * Sends an array of user ids for the greet/get_guild_user request path, with IsRequireAuth true.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
	[Serializable]
	public class GetGuildUserRequest : ApiRequestData
	{
		/// <summary>
		/// The array reference is stored as given; an empty or duplicated list is not filtered
		/// here.
		/// </summary>
		[SerializeField]
		private int[] user_ids;
		
		public GetGuildUserRequest(
			int[] user_ids)
		{
			this.ThisIsNotNull = true;
			this.user_ids = user_ids;
		}
		
		
		public override string Path
		{
			get { return "greet/get_guild_user"; }
		}
		
		
		public override bool IsRequireAuth
		{
			get { return true; }
		}
		

		public int[] UserIds
		{
			get { return this.user_ids; }
			set { this.user_ids = value; }
		}
	}
}
