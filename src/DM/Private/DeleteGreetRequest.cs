/*
 * Names one greet to delete by its long id, together with a user id, for the greet/delete_greet
 * request path, with IsRequireAuth true.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
	[Serializable]
	public class DeleteGreetRequest : ApiRequestData
	{
		[SerializeField]
		private int user_id;
		/// <summary>
		/// A long, matching Greet.Id, while user ids stay int.
		/// </summary>
		[SerializeField]
		private long id;
		
		public DeleteGreetRequest(
			int user_id,
			long id)
		{
			this.ThisIsNotNull = true;
			this.user_id = user_id;
			this.id = id;
		}
		
		
		public override string Path
		{
			get { return "greet/delete_greet"; }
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
		public long Id
		{
			get { return this.id; }
			set { this.id = value; }
		}
	}
}
