/*
 * Pairs a student card master id with an intimacy int. Both are copied by the constructor and read
 * or written directly.
 */
using System;
using UnityEngine;

namespace Product.DM.Private {
  [Serializable]
  public class StudentCardAlbum : ApiParamBase {
    [SerializeField]
    private int student_card_m_id;

    /// <summary>
    /// intimacy is stored as given; nothing here caps or validates it.
    /// </summary>
    [SerializeField]
    private int intimacy;


    public StudentCardAlbum(int student_card_m_id, int intimacy) {
      n = true;
      this.student_card_m_id = student_card_m_id;
      this.intimacy = intimacy;
    }

    public int StudentCardMId {
      get { return student_card_m_id; }
      set { student_card_m_id = value; }
    }

    public int Intimacy {
      get { return intimacy; }
      set { intimacy = value; }
    }

  }

}
