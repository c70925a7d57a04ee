/*
 * Request data for the "dormitory/care" path, carrying one character master id. IsRequireAuth is
 * true, and the id is sent as given without checks.
 */
using System;
using UnityEngine;

namespace Product.DM.Private {
  [Serializable]
  public class DormitoryCareRequest : ApiRequestData {
    [SerializeField]
    private int character_m_id;


    public DormitoryCareRequest(int character_m_id) {
      n = true;
      this.character_m_id = character_m_id;
    }

    public override string Path {
      get { return "dormitory/care"; }
    }

    public override bool IsRequireAuth {
      get { return true; }
    }

    public int CharacterMId {
      get { return character_m_id; }
      set { character_m_id = value; }
    }

  }

}
