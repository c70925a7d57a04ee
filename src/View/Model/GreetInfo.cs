using Product.DM;

namespace Product.View.Model
{
	/// <summary>
	/// 挨拶情報.
	/// ViewクラスとDMのVOの仲介役.
	/// </summary>
	public class GreetInfo
	{
		public GreetInfo(GreetVO vo)
		{
			Id = vo.Id;
			UserId = vo.UserId;
			IsMe = vo.IsMe;
			SendUser = GuildUserInfo.Create(vo.SendUser);
			Greet = vo.Greet;
			SendAt = TimeUtil.ConvertToChatSendAt(vo.SendAt);
		}

		/// <summary>
		/// 挨拶ID.
		/// </summary>
		public long Id { get; private set; }

		/// <summary>
		/// 挨拶を受けたユーザーのID.
		/// </summary>
		public int UserId { get; private set; }

		/// <summary>
		/// 自分宛ての挨拶かどうか.
		/// </summary>
		public bool IsMe { get; private set; }

		/// <summary>
		/// 送信者.
		/// </summary>
		public GuildUserInfo SendUser { get; private set; }

		/// <summary>
		/// 挨拶.
		/// </summary>
		public string Greet { get; private set; }

		/// <summary>
		/// 送信日時.
		/// </summary>
		public string SendAt { get; private set; }
	}
}
