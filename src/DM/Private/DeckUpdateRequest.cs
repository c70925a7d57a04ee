/*
 * Request data for the "deck/update" path, wrapping a whole Deck object; IsRequireAuth is true.
 */
using System;
using UnityEngine;

namespace Product.DM.Private {
  [Serializable]
  public class DeckUpdateRequest : ApiRequestData {
    [SerializeField]
    private Deck deck;


    public DeckUpdateRequest(Deck deck) {
      n = true;
      this.deck = deck;
    }

    public override string Path {
      get { return "deck/update"; }
    }

    public override bool IsRequireAuth {
      get { return true; }
    }

    public Deck Deck {
      // Returns null when the stored deck's ThisIsNotNull is false. The stored reference must be
      // non-null, since ThisIsNotNull is read on it directly.
      get { return deck.ThisIsNotNull ? deck : null; }
      set { deck = value; }
    }

  }

}
