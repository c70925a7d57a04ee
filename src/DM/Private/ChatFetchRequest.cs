/*
 * Request data for the "chat/fetch" path, carrying a room type and a from_id value. It reports
 * IsRequireAuth as true, and its properties read and write the two fields without validation.
 */
using System;
using UnityEngine;

namespace Product.DM.Private {
  [Serializable]
  public class ChatFetchRequest : ApiRequestData {
    [SerializeField]
    private ChatRoomType room_type;

    [SerializeField]
    private long from_id;


    /// <summary>
    /// Sets n to true before copying the arguments, as the other constructors here also do.
    /// </summary>
    public ChatFetchRequest(ChatRoomType room_type, long from_id) {
      n = true;
      this.room_type = room_type;
      this.from_id = from_id;
    }

    /// <summary>
    /// A fixed string, the same for every instance; no setter can change it.
    /// </summary>
    public override string Path {
      get { return "chat/fetch"; }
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

  }

}
