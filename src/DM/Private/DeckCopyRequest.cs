/*
 * Request data for the "deck/copy" path, naming a source deck index and a target deck index.
 * IsRequireAuth is true, and both indexes are sent as given.
 */
using System;
using UnityEngine;

namespace Product.DM.Private {
  [Serializable]
  public class DeckCopyRequest : ApiRequestData {
    [SerializeField]
    private int from_index;

    [SerializeField]
    private int to_index;


    /// <summary>
    /// Neither index is range-checked, and equal from and to values are accepted here.
    /// </summary>
    public DeckCopyRequest(int from_index, int to_index) {
      n = true;
      this.from_index = from_index;
      this.to_index = to_index;
    }

    public override string Path {
      get { return "deck/copy"; }
    }

    public override bool IsRequireAuth {
      get { return true; }
    }

    public int FromIndex {
      get { return from_index; }
      set { from_index = value; }
    }

    public int ToIndex {
      get { return to_index; }
      set { to_index = value; }
    }

  }

}
