/*
 * Carries a user id and an is_need_greets flag for the greet/delete_block_list request path, with
 * IsRequireAuth true; the constructor stores both and sets ThisIsNotNull.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
	[Serializable]
	public class DeleteBlockListRequest : ApiRequestData
	{
		/// <summary>
		/// SerializeField lets Unity's serializer include this private field under its own
		/// snake_case name.
		/// </summary>
		[SerializeField]
		private int user_id;
		[SerializeField]
		private bool is_need_greets;
		
		public DeleteBlockListRequest(
			int user_id,
			bool is_need_greets)
		{
			this.ThisIsNotNull = true;
			this.user_id = user_id;
			this.is_need_greets = is_need_greets;
		}
		
		
		public override string Path
		{
			get { return "greet/delete_block_list"; }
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
		public bool IsNeedGreets
		{
			get { return this.is_need_greets; }
			set { this.is_need_greets = value; }
		}
	}
}
