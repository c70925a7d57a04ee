/*
 * Chat message view holding the id, sender, text, stamp type and send time. The stamp is resolved
 * once, at construction, through StampDM from its type and id.
 */
namespace Product.DM {
  public class ChatVO {
    public ChatVO(long id, GuildUserVO sendUser, string chat, StampType stampType, int stampId, long sendAt) {
      Id = id;
      SendUser = sendUser;
      Chat = chat;
      StampType = stampType;
      Stamp = StampDM.Get(stampType, stampId);
      SendAt = sendAt;
    }
    /// <summary>
    /// Converts a stored ChatMessage, wrapping the sender as a GuildUserVO with all three flags
    /// false.
    /// </summary>
    public ChatVO(Product.DM.Private.ChatMessage chatMessage) :
          this(chatMessage.Id, new GuildUserVO(chatMessage.SendUser, false, false, false), chatMessage.Message, chatMessage.StampType, chatMessage.StampMId, chatMessage.SendAt) {}
    public long Id { get; private set; }
    public GuildUserVO SendUser { get; private set; }
    public string Chat { get; private set; }
    public StampType StampType { get; private set; }
    public StampVO Stamp { get; private set; }
    public long SendAt { get; private set; }
  }
}
