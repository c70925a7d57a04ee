/*
 * Response for the pre-purchase call, adding only the developer payload string to the common error
 * and server time fields.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
	[Serializable]
	public class PrePurchaseResponse : ApiResponseData
	{
		[SerializeField] private string developer_payload;

		public PrePurchaseResponse(string developer_payload)
		{
			n = true;
			this.developer_payload = developer_payload;
		}

		#region Response

		/// <summary>開発者指定ペイロード</summary>
		public string DeveloperPayload
		{
			get => developer_payload;
			set => developer_payload = value;
		}

		#endregion
	}
}
