/*
 * Holds an array of GachaHistory entries.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
	[Serializable]
	public class GachaHistoryResponse : ApiResponseData
	{
		[SerializeField]
		private GachaHistory[] histories;
		
		public GachaHistoryResponse(
			GachaHistory[] histories)
		{
			this.ThisIsNotNull = true;
			this.histories = histories;
		}
		

		/// <summary>
		/// Sets to null, within the stored array, entries that are null or have ThisIsNotNull
		/// false; an empty array comes back unchanged.
		/// </summary>
		public GachaHistory[] Histories
		{
			get
			{
				for (int i=0; i < this.histories.Length; i++)
				{
					if( this.histories[i] == null || !this.histories[i].ThisIsNotNull )
					{
						this.histories[i] = null;
					}
				}
				
				return this.histories;
			}
			set { this.histories = value; }
		}
	}
}
