/*
 * Holds one character's master id and read flag as a serializable parameter object. The
 * constructor sets n to true and copies both values, and each property reads or writes its field
 * directly.
 */
using System;
using UnityEngine;

namespace Product.DM.Private {
  [Serializable]
  public class Character : ApiParamBase {
    [SerializeField]
    private int character_m_id;

    [SerializeField]
    private bool is_read;


    public Character(int character_m_id, bool is_read) {
      n = true;
      this.character_m_id = character_m_id;
      this.is_read = is_read;
    }

    public int CharacterMId {
      get { return character_m_id; }
      set { character_m_id = value; }
    }

    public bool IsRead {
      get { return is_read; }
      set { is_read = value; }
    }

  }

}
