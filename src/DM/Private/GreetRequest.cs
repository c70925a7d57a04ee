/*
 * Sends one message to several user ids for the greet/greet request path, with IsRequireAuth true,
 * and sends is_need_greets alongside.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
	[Serializable]
	public class GreetRequest : ApiRequestData
	{
		/// <summary>
		/// The whole array is sent as given; this class does not check for an empty list or
		/// repeated ids.
		/// </summary>
		[SerializeField]
		private int[] user_ids;
		[SerializeField]
		private string message;
		[SerializeField]
		private bool is_need_greets;
		
		public GreetRequest(
			int[] user_ids,
			string message,
			bool is_need_greets)
		{
			this.ThisIsNotNull = true;
			this.user_ids = user_ids;
			this.message = message;
			this.is_need_greets = is_need_greets;
		}
		
		
		public override string Path
		{
			get { return "greet/greet"; }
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
		public string Message
		{
			get { return this.message; }
			set { this.message = value; }
		}
		public bool IsNeedGreets
		{
			get { return this.is_need_greets; }
			set { this.is_need_greets = value; }
		}
	}
}
