/*
 * An empty response for the deck rename; the constructor only sets n to true.
 */
using System;
using UnityEngine;

namespace Product.DM.Private {
  [Serializable]
  public class DeckUpdateNameResponse : ApiResponseData {

    public DeckUpdateNameResponse() {
      n = true;
    }

  }

}
