/*
 * Request with no fields for the guild/search_recommend request path, with IsRequireAuth true; the
 * constructor only sets ThisIsNotNull.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
	[Serializable]
	public class GuildSearchRecommendRequest : ApiRequestData
	{
		
		public GuildSearchRecommendRequest()
		{
			this.ThisIsNotNull = true;
		}
		
		
		public override string Path
		{
			get { return "guild/search_recommend"; }
		}
		
		
		public override bool IsRequireAuth
		{
			get { return true; }
		}
		
	}
}
