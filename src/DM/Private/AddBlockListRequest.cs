/*
 * Carries one user id for the greet/add_block_list request path, with IsRequireAuth true; the
 * constructor stores the id and sets ThisIsNotNull.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
	[Serializable]
	public class AddBlockListRequest : ApiRequestData
	{
		[SerializeField]
		private int user_id;
		
		public AddBlockListRequest(
			int user_id)
		{
			this.ThisIsNotNull = true;
			this.user_id = user_id;
		}
		
		
		public override string Path
		{
			get { return "greet/add_block_list"; }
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
