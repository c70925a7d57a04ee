/*
 * Request data for the "dormitory/read" path, carrying an array of character master ids;
 * IsRequireAuth is true.
 */
using System;
using UnityEngine;

namespace Product.DM.Private {
  [Serializable]
  public class DormitoryReadRequest : ApiRequestData {
    [SerializeField]
    private int[] character_m_ids;


    public DormitoryReadRequest(int[] character_m_ids) {
      n = true;
      this.character_m_ids = character_m_ids;
    }

    public override string Path {
      get { return "dormitory/read"; }
    }

    public override bool IsRequireAuth {
      get { return true; }
    }

    public int[] CharacterMIds {
      // Returns the stored array itself with no filtering; a null or empty array is passed
      // through.
      get { return character_m_ids; }
      set { character_m_ids = value; }
    }

  }

}
