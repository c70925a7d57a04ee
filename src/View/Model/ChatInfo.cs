using Product.DM;

namespace Product.View.Model
{
	/// <summary>
	/// チャット情報.
	/// ViewクラスとDMのVOの仲介役. For a stamp message Chat holds the stamp's asset path.
	/// </summary>
	public class ChatInfo
	{
		/// <summary>
		/// VOから生成する.
		/// </summary>
		public static ChatInfo Create(ChatVO vo)
		{
			return new ChatInfo(vo);
		}

		private ChatInfo(ChatVO vo)
		{
			Id = vo.Id;
			SendUser = GuildUserInfo.Create(vo.SendUser);
			// A message without a stamp is text.
			MessageType = vo.StampType == StampType.None ? MessageType.Text : MessageType.Stamp;
			Chat = MessageType == MessageType.Text ? vo.Chat : PathUtil.GetStampAssetPath(vo.StampType, vo.Stamp.Id);
			SendAt = TimeUtil.ConvertToChatSendAt(vo.SendAt);
		}

		/// <summary>
		/// チャットID.
		/// </summary>
		public long Id { get; private set; }

		/// <summary>
		/// 送信者.
		/// </summary>
		public GuildUserInfo SendUser { get; private set; }

		/// <summary>
		/// メッセージの種類.
		/// </summary>
		public MessageType MessageType { get; private set; }

		/// <summary>
		/// メッセージ(スタンプの時はスタンプのアセットパス).
		/// </summary>
		public string Chat { get; private set; }

		/// <summary>
		/// 送信日時.
		/// </summary>
		public string SendAt { get; private set; }
	}
}
