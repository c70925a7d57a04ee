/*
 * Request data for the "dormitory/use_care_item" path, carrying one character master id.
 * IsRequireAuth is true, and the id is sent as given without checks.
 */
using System;
using UnityEngine;

namespace Product.DM.Private {
  [Serializable]
  public class DormitoryUseCareItemRequest : ApiRequestData {
    [SerializeField]
    private int character_m_id;


    public DormitoryUseCareItemRequest(int character_m_id) {
      n = true;
      this.character_m_id = character_m_id;
    }

    public override string Path {
      get { return "dormitory/use_care_item"; }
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
