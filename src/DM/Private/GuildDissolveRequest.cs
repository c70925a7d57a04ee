/*
 * Request with no fields for the guild/dissolve request path, with IsRequireAuth true; the
 * constructor only sets ThisIsNotNull.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
	[Serializable]
	public class GuildDissolveRequest : ApiRequestData
	{
		
		public GuildDissolveRequest()
		{
			this.ThisIsNotNull = true;
		}
		
		
		public override string Path
		{
			get { return "guild/dissolve"; }
		}
		
		
		public override bool IsRequireAuth
		{
			get { return true; }
		}
		
	}
}
