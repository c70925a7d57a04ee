/*
 * Holds one greeting with its sender. The second constructor maps the raw record and wraps the
 * sender as a guild user with the leader, sub-leader and veteran flags all false.
 */
using Product.DM.Private;

namespace Product.DM
{
	public class GreetVO
	{
		public int UserId { get; private set; }

		/// <summary>
		/// Compared with the current user's id on every read, so it follows whoever is logged in at
		/// call time.
		/// </summary>
		public bool IsMe
		{
			get
			{
				return UserId == DataStore.Instance.UserData.UserId;
			}
		}

		public long Id { get; private set; }

		public GuildUserVO SendUser { get; private set; }

		public string Greet { get; private set; }

		public long SendAt { get; private set; }
		
		public GreetVO(int userId, long id, GuildUserVO sendUser, string greet, long sendAt)
		{
			UserId = userId;
			Id = id;
			SendUser = sendUser;
			Greet = greet;
			SendAt = sendAt;
		}

		public GreetVO(Greet greet)
			: this(greet.UserId, greet.Id, new GuildUserVO(greet.SendUser, false, false, false), greet.Message, greet.SendAt)
		{
		}
	}
}
