/*
 * Sends gacha_m_id and count for the gacha/execute request path, with IsRequireAuth true; the
 * constructor copies both into serialized fields and sets ThisIsNotNull.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
	[Serializable]
	public class GachaExecuteRequest : ApiRequestData
	{
		[SerializeField]
		private int gacha_m_id;
		/// <summary>
		/// Passed through without range checks here, so zero or negative values reach the request
		/// unchanged.
		/// </summary>
		[SerializeField]
		private int count;
		
		public GachaExecuteRequest(
			int gacha_m_id,
			int count)
		{
			this.ThisIsNotNull = true;
			this.gacha_m_id = gacha_m_id;
			this.count = count;
		}
		
		
		public override string Path
		{
			get { return "gacha/execute"; }
		}
		
		
		public override bool IsRequireAuth
		{
			get { return true; }
		}
		

		public int GachaMId
		{
			get { return this.gacha_m_id; }
			set { this.gacha_m_id = value; }
		}
		public int Count
		{
			get { return this.count; }
			set { this.count = value; }
		}
	}
}
