/*
 * Carries a character master id, an integer point value and a last_care_at value as a serializable
 * parameter object. The properties read and write those fields with no checks.
 */
using System;
using UnityEngine;

namespace Product.DM.Private {
  [Serializable]
  public class CharacterCareInfo : ApiParamBase {
    [SerializeField]
    private int character_m_id;

    [SerializeField]
    private int point;

    /// <summary>
    /// last_care_at is stored as a raw long, and nothing here converts or validates it.
    /// </summary>
    [SerializeField]
    private long last_care_at;


    public CharacterCareInfo(int character_m_id, int point, long last_care_at) {
      n = true;
      this.character_m_id = character_m_id;
      this.point = point;
      this.last_care_at = last_care_at;
    }

    public int CharacterMId {
      get { return character_m_id; }
      set { character_m_id = value; }
    }

    public int Point {
      get { return point; }
      set { point = value; }
    }

    public long LastCareAt {
      get { return last_care_at; }
      set { last_care_at = value; }
    }

  }

}
