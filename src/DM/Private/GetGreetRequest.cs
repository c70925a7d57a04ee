/*
 * Sends one user id for the greet/get_greet request path, with IsRequireAuth true; the constructor
 * stores it and sets ThisIsNotNull.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
	[Serializable]
	public class GetGreetRequest : ApiRequestData
	{
		[SerializeField]
		private int user_id;
		
		public GetGreetRequest(
			int user_id)
		{
			this.ThisIsNotNull = true;
			this.user_id = user_id;
		}
		
		
		public override string Path
		{
			get { return "greet/get_greet"; }
		}
		
		
		public override bool IsRequireAuth
		{
			get { return true; }
		}
		

		public int UserId
		{
			get { return this.user_id; }
			set { this.user_id = value; }
		}
	}
}
