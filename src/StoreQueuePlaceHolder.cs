/*
 * Keeps the game in landscape for as long as the store is open and opens the store if it is not
 * already showing. Once the store camera goes inactive, the placeholder deactivates itself, which
 * ends its per-frame check.
 */
using UnityEngine;

public class StoreQueuePlaceHolder : MonoBehaviour
{
    void OnEnable()
    {
        // If the screen is already LandscapeRight it stays that way; any other orientation is set
        // to Landscape.
        if (Screen.orientation == ScreenOrientation.LandscapeRight)
        {
            Screen.orientation = ScreenOrientation.LandscapeRight;
        }
        else
        {
            Screen.orientation = ScreenOrientation.Landscape;
        }
        ScreenRecognizer.Instance.HandleNewOrientation(ScreenRecognizer.Orientation.LANDSCAPE);
        if (!StoreViewUI.GetInstance().StoreCameraActive())
        {
            StoreViewUI.GetInstance().OpenStore();
        }
    }

    void Update()
    {
        // Polled every frame, so the placeholder is switched off on the first frame after the
        // store closes.
        if (!StoreViewUI.GetInstance().StoreCameraActive())
        {
            NGUITools.SetActive(this.gameObject, false);
        }
    }

}
