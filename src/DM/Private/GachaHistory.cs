/*
 * Records one gacha history entry: the gacha id, the item id and a created_at value stored as a
 * long. The constructor sets ThisIsNotNull, which GachaHistoryResponse checks for each entry.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
	[Serializable]
	public class GachaHistory : ApiParamBase
	{
		[SerializeField]
		private int gacha_m_id;
		[SerializeField]
		private int item_m_id;
		/// <summary>
		/// Kept as a raw long; this class fixes no unit or epoch for it.
		/// </summary>
		[SerializeField]
		private long created_at;
		
		public GachaHistory(
			int gacha_m_id,
			int item_m_id,
			long created_at)
		{
			this.ThisIsNotNull = true;
			this.gacha_m_id = gacha_m_id;
			this.item_m_id = item_m_id;
			this.created_at = created_at;
		}
		
		
		public int GachaMId
		{
			get { return this.gacha_m_id; }
			set { this.gacha_m_id = value; }
		}
		public int ItemMId
		{
			get { return this.item_m_id; }
			set { this.item_m_id = value; }
		}
		public long CreatedAt
		{
			get { return this.created_at; }
			set { this.created_at = value; }
		}
	}
}
