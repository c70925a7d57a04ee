/*
 * An empty response for deck deletion; the constructor only sets n to true.
 */
using System;
using UnityEngine;

namespace Product.DM.Private {
  [Serializable]
  public class DeckDeleteResponse : ApiResponseData {

    public DeckDeleteResponse() {
      n = true;
    }

  }

}
