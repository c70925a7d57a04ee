/*
 * Request data for the "deck/update_main_deck" path, carrying one deck index that is sent
 * unchecked. IsRequireAuth is true, and the property reads or writes the index directly.
 */
using System;
using UnityEngine;

namespace Product.DM.Private {
  [Serializable]
  public class DeckUpdateMainDeckRequest : ApiRequestData {
    [SerializeField]
    private int index;


    public DeckUpdateMainDeckRequest(int index) {
      n = true;
      this.index = index;
    }

    public override string Path {
      get { return "deck/update_main_deck"; }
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
