/*
 * Request data for the "deck/update_name" path, carrying a deck index and a new name.
 * IsRequireAuth is true, and both values are read and written directly.
 */
using System;
using UnityEngine;

namespace Product.DM.Private {
  [Serializable]
  public class DeckUpdateNameRequest : ApiRequestData {
    [SerializeField]
    private int index;

    [SerializeField]
    private string name;


    /// <summary>
    /// The name is copied as given, including a null or empty string.
    /// </summary>
    public DeckUpdateNameRequest(int index, string name) {
      n = true;
      this.index = index;
      this.name = name;
    }

    public override string Path {
      get { return "deck/update_name"; }
    }

    public override bool IsRequireAuth {
      get { return true; }
    }

    public int Index {
      get { return index; }
      set { index = value; }
    }

    public string Name {
      get { return name; }
      set { name = value; }
    }

  }

}
