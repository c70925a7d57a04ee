/*
 * Request data for the "deck/delete" path, carrying one deck index that is sent unchecked.
 * IsRequireAuth is true, and the property reads or writes the index directly.
 */
using System;
using UnityEngine;

namespace Product.DM.Private {
  [Serializable]
  public class DeckDeleteRequest : ApiRequestData {
    [SerializeField]
    private int index;


    public DeckDeleteRequest(int index) {
      n = true;
      this.index = index;
    }

    public override string Path {
      get { return "deck/delete"; }
    }

    public override bool IsRequireAuth {
      get { return true; }
    }

    public int Index {
      get { return index; }
      set { index = value; }
    }

  }

}
