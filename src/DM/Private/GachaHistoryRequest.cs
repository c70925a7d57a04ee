/*
 * Request with no fields for the gacha/get_history request path, with IsRequireAuth true; the
 * constructor only sets ThisIsNotNull.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
	[Serializable]
	public class GachaHistoryRequest : ApiRequestData
	{
		
		public GachaHistoryRequest()
		{
			this.ThisIsNotNull = true;
		}
		
		
		public override string Path
		{
			get { return "gacha/get_history"; }
		}
		
		
		public override bool IsRequireAuth
		{
			get { return true; }
		}
		
	}
}
