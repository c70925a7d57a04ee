/*
 * Request data for the "chat/send" path, carrying a room type, from_id, message text, a stamp type
 * and a stamp master id. IsRequireAuth is true, and the constructor copies all five values
 * unchanged.
 */
using System;
using UnityEngine;

namespace Product.DM.Private {
  [Serializable]
  public class ChatSendRequest : ApiRequestData {
    [SerializeField]
    private ChatRoomType room_type;

    [SerializeField]
    private long from_id;

    /** メッセージ */
    [SerializeField]
    private string message;

    /** スタンプ */
    [SerializeField]
    private StampType stamp_type;

    /** @brief スタンプマスタID */
    [SerializeField]
    private int stamp_m_id;


    /// <summary>
    /// Takes both message text and stamp values, and nothing here requires either one to be empty,
    /// so the caller decides which to fill.
    /// </summary>
    public ChatSendRequest(ChatRoomType room_type, long from_id, string message, StampType stamp_type, int stamp_m_id) {
      n = true;
      this.room_type = room_type;
      this.from_id = from_id;
      this.message = message;
      this.stamp_type = stamp_type;
      this.stamp_m_id = stamp_m_id;
    }

    /// <summary>
    /// The same fixed path for every instance; none of the properties below change it.
    /// </summary>
    public override string Path {
      get { return "chat/send"; }
    }

    public override bool IsRequireAuth {
      get { return true; }
    }

    public ChatRoomType RoomType {
      get { return room_type; }
      set { room_type = value; }
    }

    public long FromId {
      get { return from_id; }
      set { from_id = value; }
    }

    /** メッセージ */
    public string Message {
      get { return message; }
      set { message = value; }
    }

    /** スタンプ */
    public StampType StampType {
      get { return stamp_type; }
      set { stamp_type = value; }
    }

    /** @brief スタンプマスタID */
    public int StampMId {
      get { return stamp_m_id; }
      set { stamp_m_id = value; }
    }

  }

}
