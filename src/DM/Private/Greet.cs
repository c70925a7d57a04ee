/*
 * Models one greet: the owning user_id, a long id, the sending GuildUser, the message text and a
 * send_at value. The SendUser getter hides a sender object whose ThisIsNotNull flag is false.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
	[Serializable]
	public class Greet : ApiParamBase
	{
		[SerializeField]
		private int user_id;
		[SerializeField]
		private long id;
		/// <summary>
		/// Nested object checked through its own flag, so a Greet can exist without a usable
		/// sender.
		/// </summary>
		[SerializeField]
		private GuildUser send_user;
		[SerializeField]
		private string message;
		[SerializeField]
		private long send_at;
		
		public Greet(
			int user_id,
			long id,
			GuildUser send_user,
			string message,
			long send_at)
		{
			this.ThisIsNotNull = true;
			this.user_id = user_id;
			this.id = id;
			this.send_user = send_user;
			this.message = message;
			this.send_at = send_at;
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
		public GuildUser SendUser
		{
			get { return this.send_user.ThisIsNotNull ? this.send_user : null; }
			set { this.send_user = value; }
		}
		public string Message
		{
			get { return this.message; }
			set { this.message = value; }
		}
		public long SendAt
		{
			get { return this.send_at; }
			set { this.send_at = value; }
		}
	}
}
