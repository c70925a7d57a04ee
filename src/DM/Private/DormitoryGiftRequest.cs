/*
 * Request data for the "dormitory/gift" path, naming a character, an item master id and an amount;
 * IsRequireAuth is true.
 */
using System;
using UnityEngine;

namespace Product.DM.Private {
  [Serializable]
  public class DormitoryGiftRequest : ApiRequestData {
    [SerializeField]
    private int character_m_id;

    [SerializeField]
    private int item_m_id;

    [SerializeField]
    private int item_amount;


    /// <summary>
    /// All three ints are copied unchecked, so a zero or negative item_amount is passed through as
    /// is.
    /// </summary>
    public DormitoryGiftRequest(int character_m_id, int item_m_id, int item_amount) {
      n = true;
      this.character_m_id = character_m_id;
      this.item_m_id = item_m_id;
      this.item_amount = item_amount;
    }

    public override string Path {
      get { return "dormitory/gift"; }
    }

    public override bool IsRequireAuth {
      get { return true; }
    }

    public int CharacterMId {
      get { return character_m_id; }
      set { character_m_id = value; }
    }

    public int ItemMId {
      get { return item_m_id; }
      set { item_m_id = value; }
    }

    public int ItemAmount {
      get { return item_amount; }
      set { item_amount = value; }
    }

  }

}
