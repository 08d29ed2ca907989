/*
 * The card table that TurnDeck works with: the draw deck, the dealt cards and the score. Turning
 * the deck puts the dealt cards back on the draw deck in reverse order.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardGame : MonoBehaviour
{
	public static CardGame instance;
	public static int nScore;

	public Deck oDrawDeck = new Deck();
	public Deck oDealtDeck = new Deck();

	void Awake()
	{
		instance = this;
	}

	public void vTurnDeckClick(bool bTurn)
	{
		if (!bTurn)
			return;
		oDealtDeck.cards.Reverse();
		oDrawDeck.cards.AddRange(oDealtDeck.cards);
		oDealtDeck.cards.Clear();
	}

	public class Deck
	{
		public List<PlayingCard> cards = new List<PlayingCard>();
	}
}
