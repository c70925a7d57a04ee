/*
 * Holds the player's decks. The array Update replaces the whole list with a copy, and the
 * single-deck Update overwrites the deck with the same Index or appends the deck when none
 * matches.
 */
using System.Collections.Generic;

namespace Product.DM.Private
{
	/// <summary>
	/// デッキデータ
	/// </summary>
	public class DeckData
	{
		public List<Deck> Decks { get; private set; }

		public DeckData()
		{
			Decks = new List<Deck>();
		}

		/// <summary>
		/// すべてのデッキデータを更新
		/// </summary>
		public void Update(Deck[] decks)
		{
			Decks = new List<Deck>(decks);
		}

		/// <summary>
		/// デッキデータを更新
		/// </summary>
		public void Update(Deck deck)
		{
			for (int i = 0; i < Decks.Count; i++)
			{
				if (Decks[i].Index == deck.Index)
				{
					Decks[i] = deck;
					return;
				}
			}

			Decks.Add(deck);
		}
	}
}
