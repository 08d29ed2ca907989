/*
 * Holds one pile of a solitaire layout as an ordered list, bottom card first, and decides, places
 * and animates the cards on it. A move is checked with canUserPlayCard or canUserPlayStack. Cards
 * then leave through takeStackFromIndex and join another stack through addCard or addStack, which
 * point each card back at its new stack. arrangeStack sets every card's target position, face,
 * collider and depth from the pile type, and playSlideAnim runs the tweens it set up. Undo takes
 * three calls per stack: makeUndoSnapshot before a move, saveUndoState once the move counts, and
 * restoreUndoState to roll back.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardStack : MonoBehaviour
{
    /// <summary>
    /// The enum value indexes FACE_DOWN, STACKING_OFFSET and STACKING_DEPTHS, so each of those
    /// arrays holds one entry per type in declaration order.
    /// </summary>
    public Type type;
    /// <summary>
    /// Read only for PLAY_STACK: a face value 12 card may start an empty pile only when this stack
    /// is set and holds no cards.
    /// </summary>
    public CardStack onStack;

    private List<PlayingCard> cards = new List<PlayingCard>();
    /// <summary>
    /// DEALT_PILE cards from this index on fan out by SPLAY_OFFSET; the default of 1000 keeps any
    /// smaller pile fully stacked.
    /// </summary>
    private int splayRoot = 1000;
    /// <summary>
    /// Filled by makeUndoSnapshot and promoted by saveUndoState. These lists hold references to the
    /// same card objects, so an undo restores only which cards are here and their order, not the
    /// state of each card.
    /// </summary>
    private List<PlayingCard> snapshotCards = new List<PlayingCard>();
    private int snapshotSplayRoot = 1000;
    private List<PlayingCard> undoCards = new List<PlayingCard>();
    private int undoSplayRoot = 1000;

    public enum Type
    {
        DRAW_PILE = 0,
        DEALT_PILE = 1,
        FOUNDATION = 2,
        HIDDEN_STACK = 3,
        PLAY_STACK = 4,
        PLAYER_HAND = 5
    }

    public static bool[] FACE_DOWN = { true, false, false, true, false, false };
    /// <summary>
    /// Offset from one card to the next. The array is per instance because arrangeStack rewrites
    /// the PLAY_STACK entry separately for each stack to compress tall piles.
    /// </summary>
    private Vector3[] STACKING_OFFSET = {
        new Vector3(0, 0, -0.1f),
        new Vector3(0, 0, -0.1f),
        new Vector3(0.5f, 0.5f, -0.1f),
        new Vector3(0.5f, -15f, -0.1f),
        new Vector3(0.5f, -33f, -0.1f),
        new Vector3(0.5f, -21f, -0.1f)
    };
    /// <summary>
    /// Base render depth per type; each card adds ten times its index, so higher cards draw on top.
    /// </summary>
    public static int[] STACKING_DEPTHS = { 10, 10, 10, 10, 80, 600 };
    public static Vector3 SPLAY_OFFSET = new Vector3(50, 0.5f, -0.1f);
    public static Vector3 PLAY_STACK_OFFSET = new Vector3(0, 0, -0.1f);
    public static Vector3 PLAYER_HAND_OFFSET = new Vector3(0, 0, -10);
    public static Vector3 REVEALED_OFFSET = new Vector3(0, -55, -0.1f);

    private static float MAX_Y_PLAY_STACK = -336;
    private static float FIRST_CARD_Y_PLAY_STACK = 81;
    public static float animStagger = 0;
    public static float animStaggerGap = 0.016f;

    /// <summary>
    /// Only the bottom card of the moving run is compared with this stack's top card. A foundation
    /// takes exactly one card: face value 0 on an empty pile, or the next value in the pile's suit.
    /// A play stack takes the next lower value in the other color.
    /// </summary>
    public bool canUserPlayStack(CardStack stack)
    {
        if (stack.cards.Count == 0) return false;

        if(type == Type.FOUNDATION && stack.cards.Count == 1)
        {
            if(cards.Count == 0)
            {
                if (stack.cards[0].faceValue == 0) return true;
            } else
            {
                if(stack.cards[0].suit == cards[0].suit && stack.cards[0].faceValue == (cards[cards.Count - 1].faceValue + 1))
                {
                    return true;
                }
            }
        }

        if(type == Type.PLAY_STACK)
        {
            if (cards.Count == 0 && stack.cards[0].faceValue == 12 && onStack != null && onStack.stackSize() == 0) return true;
            if (cards.Count > 0 &&
                 stack.cards[0].faceValue == (cards[cards.Count - 1].faceValue - 1) &&
                 PlayingCard.SUIT_COLORS[stack.cards[0].suit] != PlayingCard.SUIT_COLORS[cards[cards.Count - 1].suit])
            {
                return true;
            }
        }

        return false;
    }

    public bool canUserPlayCard(PlayingCard card)
    {
        if (type == Type.FOUNDATION)
        {
            if (cards.Count == 0)
            {
                if (card.faceValue == 0) return true;
            }
            else
            {
                if (card.suit == cards[0].suit && card.faceValue == (cards[cards.Count - 1].faceValue + 1))
                {
                    return true;
                }
            }
        }

        if (type == Type.PLAY_STACK)
        {
            if (cards.Count == 0 && card.faceValue == 12 && onStack != null && onStack.stackSize() == 0) return true;
            if (cards.Count > 0 &&
                 card.faceValue == (cards[cards.Count - 1].faceValue - 1) &&
                 PlayingCard.SUIT_COLORS[card.suit] != PlayingCard.SUIT_COLORS[cards[cards.Count - 1].suit])
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Sets the back-reference but does not rearrange; callers follow with arrangeStack, as
    /// addStack does.
    /// </summary>
    public void addCard(PlayingCard card)
    {
        cards.Add(card);
        card.cardStack = this;
    }

    /// <summary>
    /// Leaves positions untouched and does not clear the card's cardStack.
    /// </summary>
    public void removeCard(PlayingCard card)
    {
        cards.Remove(card);
    }

    public void addStack(List<PlayingCard> stack)
    {
        foreach (PlayingCard card in stack)
        {
            addCard(card);
        }
        arrangeStack();
    }

    public List<PlayingCard> takeStackFromCard(PlayingCard c)
    {
        // The card must be in this stack, because IndexOf gives -1 otherwise and the copy loop
        // throws on cards[-1]. takeLastCard throws the same way on an empty stack.
        return takeStackFromIndex(cards.IndexOf(c));
    }

    public List<PlayingCard> takeLastCard()
    {
        return takeStackFromIndex(cards.Count - 1);
    }

    public List<PlayingCard> takeStackFromIndex(int start)
    {
        List<PlayingCard> stack = new List<PlayingCard>();
        for (int i = start; i < cards.Count; i++)
        {
            stack.Add(cards[i]);
        }
        // The returned cards still point at this stack until the receiver's addCard reassigns
        // them; the cards that remain snap into place without animation.
        cards.RemoveRange(start, cards.Count - start);
        arrangeStack(true);
        return stack;
    }

    public PlayingCard topCard()
    {
        // Throws on an empty stack, so check stackSize first.
        return cards[cards.Count - 1];
    }

    public void clearStack()
    {
        cards.Clear();
    }

    public int stackSize()
    {
        return cards.Count;
    }

    public bool canUndoStack()
    {
        return undoCards.Count > 0;
    }
    
    public void arrangeStack(bool immediate = false)
    {
        if(type == Type.PLAY_STACK && cards.Count > 0)
        {
            // The pile starts at the first card's y, but never lower than 81. At 55 units per
            // card, if the last card would fall below -336, the spacing shrinks to fit. Example: a
            // start of 81 with nine cards reaches -414, so spacing becomes -(81+336)/9, about
            // -46.3; seven cards reach only -304, so spacing stays -55.
            float playStackY = cards[0].transform.localPosition.y < FIRST_CARD_Y_PLAY_STACK ? FIRST_CARD_Y_PLAY_STACK : cards[0].transform.localPosition.y;
            float distance = playStackY + (cards.Count * -55);
            if (distance < MAX_Y_PLAY_STACK)
            {
                float difference = System.Math.Abs(MAX_Y_PLAY_STACK - playStackY);
                STACKING_OFFSET[4] = new Vector3(0.5f, (-1.0f * difference) / cards.Count, -0.1f);
            }
            else
            {
                STACKING_OFFSET[4] = new Vector3(0.5f, -55f, -0.1f);
            }
        }
              
        // Running position of the next card, starting at the stack position; the player hand is
        // moved by -10 in z.
        Vector3 v = transform.localPosition + (type == Type.PLAYER_HAND ? PLAYER_HAND_OFFSET : PLAY_STACK_OFFSET);
        for (int i = 0; i < cards.Count; i++)
        {
            cards[i].setShowCardBack(FACE_DOWN[(int)type]);

            // Immediate placement snaps the position and the tween together; otherwise only the
            // tween endpoints change, and the card moves when playSlideAnim runs.
            if (immediate)
            {
                cards[i].slideTween.Reset();
                cards[i].slideTween.from = v;
                cards[i].slideTween.to = v;
                cards[i].transform.localPosition = v;
            }
            else
            {
                cards[i].slideTween.from = cards[i].transform.localPosition;
                cards[i].slideTween.to = v;
            }

            if (type == Type.PLAYER_HAND)
            {
                cards[i].transform.collider.enabled = false;
            }
            else
            {
                cards[i].transform.collider.enabled = true;
            }
            cards[i].setDepth(STACKING_DEPTHS[(int)type] + i * 10);
            // The offset added here places the next card, so card i's own state sets the gap after
            // it. Dealt cards from splayRoot on fan sideways; in a hidden stack, a revealed,
            // x-rayed or selected card leaves a wider gap.
            if (type == Type.DEALT_PILE && i >= splayRoot)
            {
                v += SPLAY_OFFSET;
            } else
            {
                if (type == Type.HIDDEN_STACK && (cards[i].getRevealed() || cards[i].getXRayed() || cards[i].selectMode))
                {
                    v += REVEALED_OFFSET;
                } else
                {
                    v += STACKING_OFFSET[(int)type];
                }
            }
        }
    }

    public void playSlideAnim(bool stagger = false)
    {
        foreach (PlayingCard card in cards)
        {
            card.slideTween.Reset();
            if (stagger)
            {
                // animStagger is static, so the delay grows by 0.016 per staggered card across all
                // stacks and calls, and it is not reset here.
                card.slideTween.delay = animStagger;
                animStagger += animStaggerGap;
            }
            else
            {
                card.slideTween.delay = 0;
            }

            card.slideTween.Play(true);
        }
    }

    public void markCurrentCardAsSplayRoot()
    {
        // Index of the current top card; on an empty stack this gives -1, so every later dealt
        // card fans.
        splayRoot = cards.Count - 1;
    }

    public int getSplayRoot()
    {
        return splayRoot;
    }

    public void setSplayRoot(int val)
    {
        splayRoot = val;
    }

    public void setStackPosition(Vector3 pos)
    {
        transform.localPosition = pos;
        arrangeStack();
    }

    public void translateStackPosition(Vector3 delta)
    {
        transform.localPosition += delta;
        arrangeStack(true);
    }

    private Vector3 stackOrigin;

    public void markStackOrigin()
    {
        // Call this before translateStackFromOrigin, which offsets from this saved point instead
        // of adding up deltas.
        stackOrigin = transform.localPosition;
    }

    public void translateStackFromOrigin(Vector3 delta)
    {
        transform.localPosition = stackOrigin + delta;
        arrangeStack(true);
    }

    /// <summary>
    /// Uses the same spacing rules as arrangeStack, applied to the top card's tween target, so the
    /// result is right only after arrangeStack has run on the current cards. An empty stack returns
    /// the bare stack position, without arrangeStack's z offset.
    /// </summary>
    public Vector3 getNextCardPosition() {
        if(cards.Count == 0)
        {
            return transform.localPosition;
        }
        if (type == Type.DEALT_PILE && cards.Count > splayRoot)
        {
            return cards[cards.Count - 1].slideTween.to + SPLAY_OFFSET;
        } else {
            if (type == Type.HIDDEN_STACK && (cards[cards.Count - 1].getRevealed() || cards[cards.Count - 1].getXRayed() || cards[cards.Count - 1].selectMode))
            {
                return cards[cards.Count - 1].slideTween.to + REVEALED_OFFSET;
            }
            else
            {
                return cards[cards.Count - 1].slideTween.to + STACKING_OFFSET[(int)type];
            }
        }
    }
    
    public void makeUndoSnapshot()
    {
        snapshotCards.Clear();
        snapshotCards.AddRange(cards);
        snapshotSplayRoot = splayRoot;
    }

    /// <summary>
    /// Promotes whatever snapshot was taken last; if none was taken, the undo state becomes empty.
    /// </summary>
    public void saveUndoState()
    {
        undoCards.Clear();
        undoCards.AddRange(snapshotCards);
        undoSplayRoot = snapshotSplayRoot;

    }

    /// <summary>
    /// Cards are re-added through addCard so each one points back here. The undo list is kept, so
    /// canUndoStack stays true and the same state can be restored again.
    /// </summary>
    public void restoreUndoState()
    {
        cards.Clear();
        for (int i = 0; i < undoCards.Count; i++)
        {
            addCard(undoCards[i]);
        }
        splayRoot = undoSplayRoot;
        arrangeStack();
        playSlideAnim();
    }

    public void xrayStack(bool doit)
    {
        // Only sets the flag; hidden-stack spacing changes on the next arrangeStack.
        foreach(PlayingCard card in cards) {
            card.setXRayed(doit);
        }
    }

    public List<int> getSuspendData()
    {
        List<int> suspends = new List<int>();
        foreach(PlayingCard retFax in cards)
        {
            suspends.Add(retFax.card);
        }
        return suspends;
    }
}
