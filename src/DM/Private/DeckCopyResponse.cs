/*
 * An empty response for deck copy; its constructor only sets n to true.
 */
using System;
using UnityEngine;

namespace Product.DM.Private {
  [Serializable]
  public class DeckCopyResponse : ApiResponseData {

    public DeckCopyResponse() {
      n = true;
    }

  }

}
