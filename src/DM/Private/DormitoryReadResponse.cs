/*
 * A response listing Character entries, each pairing a master id with a read flag.
 */
using System;
using UnityEngine;

namespace Product.DM.Private {
  [Serializable]
  public class DormitoryReadResponse : ApiResponseData {
    [SerializeField]
    private Character[] characters;


    public DormitoryReadResponse(Character[] characters) {
      n = true;
      this.characters = characters;
    }

    public Character[] Characters {
      // Nulls entries in place that are null or have ThisIsNotNull false, then returns the same
      // non-null array.
      get { for (int i = 0;i < characters.Length;i++) { if (characters[i] == null || !characters[i].ThisIsNotNull) { characters[i] = null; } }
return characters; }
      set { characters = value; }
    }

  }

}
