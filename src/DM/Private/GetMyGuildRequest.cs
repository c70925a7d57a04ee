/*
 * Request with no fields for the guild/get_my_guild request path, with IsRequireAuth true; the
 * constructor only sets ThisIsNotNull.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
	[Serializable]
	public class GetMyGuildRequest : ApiRequestData
	{
		
		public GetMyGuildRequest()
		{
			this.ThisIsNotNull = true;
		}
		
		
		public override string Path
		{
			get { return "guild/get_my_guild"; }
		}
		
		
		public override bool IsRequireAuth
		{
			get { return true; }
		}
		
	}
}
