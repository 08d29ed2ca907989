using UnityEngine;

public class ButtonPosition : MonoBehaviour
{
    public Vector3 moveToPoint;
    public GameObject removeAdButton;

    Vector3 prevHTPB;
    bool storedPrevPos;

    void Start()
    {
    }

    void OnEnable()
    {
        StoreAndMoveToPosition();
    }

    public void StoreAndMoveToPosition( bool isDisabling = false )
    {
        if ( !isDisabling && !AdsWrapper.IsPurchaser() && removeAdButton.activeSelf )
        {
            StoreAndMoveBackToPrev();
            return;
        }

        // if we haven't been moved before, store our current position in the prevPos variable
        if ( !storedPrevPos )
        {
            storedPrevPos = true;
            prevHTPB = this.transform.localPosition;
        }

        // and move to the provided moveToPoint
        this.transform.localPosition = new Vector3( moveToPoint.x, moveToPoint.y, moveToPoint.z );
    }

    // make sure to put the button back in its most recently saved spot.
    void StoreAndMoveBackToPrev()
    {
        // if we haven't been moved before, store our current position in the prevPos variable
        if ( !storedPrevPos )
        {
            storedPrevPos = true;
            prevHTPB = this.transform.localPosition;
        }

        // and move back to the stored previous position
        this.transform.localPosition = prevHTPB;
    }
}
