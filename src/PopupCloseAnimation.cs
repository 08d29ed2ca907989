/*
 * Popup closing animation: each enable restores the popup's background, text and collect button. A
 * flash can play coin particles, which post UpdatePlayerStats after the particles' start delay.
 * The flash always deactivates the popup after delayClosePopup seconds, 1.6 by default.
 */
using UnityEngine;

public class PopupCloseAnimation : VaporCloseAnimation
{
    [SerializeField] private float delayClosePopup = 1.6f;
    
	// Use this for initialization
    void OnEnable()
    {
        ResetCloseAnimation();
    }


    public override void ResetCloseAnimation()
    {
        NGUITools.SetActive(background, true);
        NGUITools.SetActive(textContents, true);
        NGUITools.SetActive(collectButton, true);
    }

    protected override void PlayFlash()
    {
        base.PlayFlash();
        if (canEmitCoins)
        {
            coinParticles.Play();
            // Timed with the particles' start delay so the stats update when the coins appear.
            Invoke("UpdateMe", coinParticles.startDelay);
        }

        Invoke("ClosePopup", delayClosePopup);
    }

    void ClosePopup()
    {
        gameObject.SetActive(false);
        bgScale.enabled = false;
        // Coins stay off for later flashes until canEmitCoins is set again.
        canEmitCoins = false;
    }

    void UpdateMe()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
    }
}
