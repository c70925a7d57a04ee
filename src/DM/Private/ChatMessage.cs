/*
 * One chat message record with an id, a sender, text, a stamp type, a stamp master id and send_at,
 * all copied as-is by the constructor. Only SendUser filters its value on read.
 */
using System;
using UnityEngine;

namespace Product.DM.Private {
  /// <summary> チャット(ギルド内の横のつながり) をテーブルそのまま抜粋したもの </summary>
  [Serializable]
  public class ChatMessage : ApiParamBase {
    [SerializeField]
    private long id;

    /// <summary>
    /// The sender object is kept by reference, and the setter stores whatever it is given.
    /// </summary>
    [SerializeField]
    private GuildUser send_user;

    [SerializeField]
    private string message;

    [SerializeField]
    private StampType stamp_type;

    [SerializeField]
    private int stamp_m_id;

    [SerializeField]
    private long send_at;


    public ChatMessage(long id, GuildUser send_user, string message, StampType stamp_type, int stamp_m_id, long send_at) {
      n = true;
      this.id = id;
      this.send_user = send_user;
      this.message = message;
      this.stamp_type = stamp_type;
      this.stamp_m_id = stamp_m_id;
      this.send_at = send_at;
    }

    public long Id {
      get { return id; }
      set { id = value; }
    }

    public GuildUser SendUser {
      // Returns null instead of the stored sender when its ThisIsNotNull is false. The stored
      // reference itself must not be null, since ThisIsNotNull is read on it directly.
      get { return send_user.ThisIsNotNull ? send_user : null; }
      set { send_user = value; }
    }

    public string Message {
      get { return message; }
      set { message = value; }
    }

    public StampType StampType {
      get { return stamp_type; }
      set { stamp_type = value; }
    }

    public int StampMId {
      get { return stamp_m_id; }
      set { stamp_m_id = value; }
    }

    public long SendAt {
      get { return send_at; }
      set { send_at = value; }
    }

  }

}
