/*
 * Clicking this object while the draw pile is empty deducts 15 points and hands the deck turn to
 * the game.
 */
using UnityEngine;

public class TurnDeck : MonoBehaviour {
	void OnMouseDown()
	{
		if (CardGame.instance.oDrawDeck.cards.Count == 0 )
		{
            CardGame.nScore -= 15;
            // A score of 10 becomes -5, then 0.
            if (CardGame.nScore <= 0)
                CardGame.nScore = 0;
            print("####### Score = " +CardGame.nScore);
            CardGame.instance.vTurnDeckClick(true);
		}
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
