/*
 * Describes one gacha result: the item_m_id obtained and whether it was new. An instance built
 * through this constructor has ThisIsNotNull set, which the Acquired array getter checks per
 * entry.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
	[Serializable]
	public class GachaAcquired : ApiParamBase
	{
		[SerializeField]
		private int item_m_id;
		[SerializeField]
		private bool is_new;
		
		public GachaAcquired(
			int item_m_id,
			bool is_new)
		{
			this.ThisIsNotNull = true;
			this.item_m_id = item_m_id;
			this.is_new = is_new;
		}
		
		
		public int ItemMId
		{
			get { return this.item_m_id; }
			set { this.item_m_id = value; }
		}
		public bool IsNew
		{
			get { return this.is_new; }
			set { this.is_new = value; }
		}
	}
}
