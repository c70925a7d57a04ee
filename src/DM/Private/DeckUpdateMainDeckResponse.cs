/*
 * An empty response for the main-deck update; the constructor only sets n to true.
 */
using System;
using UnityEngine;

namespace Product.DM.Private {
  [Serializable]
  public class DeckUpdateMainDeckResponse : ApiResponseData {

    public DeckUpdateMainDeckResponse() {
      n = true;
    }

  }

}
