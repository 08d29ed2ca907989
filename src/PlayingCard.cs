/*
 * Represents one playing card as NGUI sprites. The card property packs a face value and a suit
 * into one index, and setting it chooses the sprite names. The revealed, x-ray and card-back flags
 * all pass through updateDisplay, which decides whether the back or the face is visible.
 */
using UnityEngine;

public class PlayingCard : MonoBehaviour
{
	public static int NUM_FACE_VALUES = 13;
	/// <summary>
	/// Indexed by faceValue, 0 to 12, so index 0 is the ace and indexes 10 to 12 are the court
	/// cards.
	/// </summary>
	public static string[] FACE_VALUE_LABELS = { "A", "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K" };
	public static int[] BLACKJACK_SCORES = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 10, 10, 10 };
	
	public static int NUM_SUITS = 4;
	/// <summary>
	/// Indexed by suit in the same order as SUIT_SPRITES, with diamond and heart red.
	/// </summary>
	public static Color[] SUIT_COLORS = { Color.red, Color.black, Color.red, Color.black };
	public static string[] SUIT_COLORS_STR = { "red", "black", "red", "black" };
	public static string[] SUIT_SPRITES = { "diamond", "club", "heart", "spade" };
	public static string[] FACE_SPRITES = { "jack", "queen", "king" };
	
	public UILabel faceValueLabelTop;
	public UISprite faceValueSpriteTop;
	public UISprite suitSpriteTop;
	public UISprite suitSpriteCenter;
	public UISprite faceSpriteCenter;
	public UISprite cardBackSprite;
	public UISprite cardFaceSprite;
	public TweenPosition slideTween;
	public GameObject xrayHighlight;
	
	public CardStack cardStack
	{
		get;
		set;
	}
	
	public int faceValue
	{
		get;
		protected set;
	}
	
	public int suit
	{
		get;
		protected set;
	}
	
	public int card {
		get {
			// Packs the card as faceValue + suit*13, e.g. the king of clubs is 12 + 1*13 = 25.
			return faceValue + suit*NUM_FACE_VALUES;
		}
		set {
			// Unpacks an index, e.g. 25 gives face 12 and suit 1; the modulos keep larger values
			// in range, so 60 gives face 8 and suit 0.
			faceValue = value % NUM_FACE_VALUES;
			suit = (value / NUM_FACE_VALUES) % NUM_SUITS;
			
			faceValueSpriteTop.spriteName = string.Format("{0}_{1}", SUIT_COLORS_STR[suit], FACE_VALUE_LABELS[faceValue]);
			faceValueSpriteTop.MakePixelPerfect();
			
			suitSpriteTop.spriteName = suitSpriteCenter.spriteName = SUIT_SPRITES[suit];
			suitSpriteCenter.MakePixelPerfect();
			
			// Court cards show a face picture in the centre instead of the large suit symbol.
			if (faceValue >= 10)
			{
				suitSpriteCenter.gameObject.SetActive(false);
				faceSpriteCenter.gameObject.SetActive(true);
				faceSpriteCenter.spriteName = string.Format("{0}_{1}", FACE_SPRITES[faceValue - 10], SUIT_SPRITES[suit]);
			}
			else
			{
				suitSpriteCenter.gameObject.SetActive(true);
				faceSpriteCenter.gameObject.SetActive(false);
			}
		}
	}
	
	public int blackjackScore
	{
		get { return BLACKJACK_SCORES[faceValue]; }
	}
	
	private bool revealed = false;
	public bool getRevealed() {
		return this.revealed;
	}
	public void setRevealed(bool rev) {
		this.revealed = rev;
		updateDisplay();
	}
	
	private bool xrayed = false;
	
	private bool showCardBack = true;
	public void setShowCardBack(bool show) {
		this.showCardBack = show;
		this.updateDisplay();
	}
	
	/// <summary>
	/// Each layer sits one depth above the previous one, so the card back (depth+5) is drawn over
	/// all face parts.
	/// </summary>
	public void setDepth(int depth) {
		cardFaceSprite.depth = depth;
		faceValueSpriteTop.depth = depth+1;
		suitSpriteTop.depth = depth+2;
		suitSpriteCenter.depth = depth+3;
		faceSpriteCenter.depth = depth+4;
		cardBackSprite.depth = depth+5;
	}
	
	public bool getXRayed() {
		return xrayed;
	}
	
	public void setXRayed(bool xr) {
		this.xrayHighlight.SetActive(xr);
		xrayed = xr;
		updateDisplay();
	}
	
	public bool selectMode
	{
		get;
		set;
	}

	private void updateDisplay()
	{
		// The back is shown only when card backs are enabled and the card is neither revealed nor
		// x-rayed.
		bool isBack = showCardBack && !this.revealed && !this.xrayed;
		cardBackSprite.gameObject.SetActive(isBack);
		faceValueSpriteTop.gameObject.SetActive(!isBack);
		suitSpriteTop.gameObject.SetActive(!isBack);
		suitSpriteCenter.gameObject.SetActive(!isBack && faceValue < 10);
		faceSpriteCenter.gameObject.SetActive(!isBack && faceValue >= 10);
	}
}
