/*
 * Requests an interstitial ad each time this window is enabled, tagged as quit-button or
 * automatic. Automatic windows hide themselves again half a second later.
 */
using UnityEngine;
using System.Collections;

public class DisplayAdWindow : MonoBehaviour
{
    public bool fromQuitButton;

    void OnEnable()
    {
        InterstitialContext context = fromQuitButton ? InterstitialContext.QUITBUTTON : InterstitialContext.AUTO;

        AdsWrapper.ShowInterstitial(context);

        if (!fromQuitButton)
        {
            StartCoroutine(yieldDisable());
        }
    }

    IEnumerator yieldDisable()
    {
        yield return new WaitForSeconds(0.5f);
        NGUITools.SetActive(gameObject, false);
    }
}
