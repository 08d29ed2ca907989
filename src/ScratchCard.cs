/*
 * Runs a scratch-off card. SetUpScratcher runs Init once and then ResetCard, and selects the prize
 * group, reward text and reveal animation for the card type. Dragging on the card clears
 * disc-shaped areas of alpha in a private copy of the theme's scratch-layer texture and counts
 * each cleared pixel. When the count reaches 90% of the texture, or the scratch button is pressed,
 * HandleReveal hides the layer, shows the reward animation and, after three seconds, the close and
 * new-card buttons. The button handlers slide the card out, grant credits for the non-upsell
 * types, clear the ScratchCardHandler, and CloseWindow deactivates the card when the tween ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScratchCard : MonoBehaviour {
    /// <summary>
    /// ScratchPoint compares squared offsets with this value, so it clears offsets with x² + y²
    /// &lt; 300, a disc about 17 pixels in radius.
    /// </summary>
    private const int TOUCHSIZE = 300;
    public GameObject scratchButton;
    public GameObject newCardButton;
    public GameObject closeButton;
    public UILabel closeButtonLabel;
    public TweenPosition cardTweenPos;
    public ParticleSystem scratchDust;
    public ParticleSystem currencyEmitter;
    public ParticleSystem confettiEmitter;
    public UITexture cardBG;
    public UITexture uiTexture;
    public UILabel rewardLabel;
    public UILabel amountLabel;
    public UILabel costLabel;
    public GameObject[] prizeGroup = new GameObject[3];
    public GameObject[] animationGroup = new GameObject[3];
    public GameObject instantUpsellButton;
    public GameObject scratcherUpsellWindow;
    public Color unScratchColor = Color.gray;
    public AudioSource audioSource;
    public AudioClip[] scratchSounds;

    /// <summary>
    /// Number of pixels cleared on this card. Each pixel is counted at most once, because only
    /// pixels with nonzero alpha are cleared and counted.
    /// </summary>
    private int revealScratchCount;
    private int scratchRevealThreshold;
    private Texture2D textureF;
    private Vector3 prevMousePos;
    private Vector3 localPoint;
    private int scratchWidth;
    private int scratchHeight;
    private GameObject scratchAreaGO;
    /// <summary>
    /// Is the user interacting?
    /// </summary>
    private bool isDragging = false;
    private bool _isRevealed = false;
    private bool isInitialized;
    /// <summary>
    /// Start and end positions for cardTweenPos. The slide-out goes from the center to endPosition,
    /// and CloseWindow sets the next tween to run from startPosition back to the center.
    /// </summary>
    private Vector3 startPosition = new Vector3(0, 991, 0);
    private Vector3 endPosition = new Vector3(0, -1075, 0);
    private decimal reward;
    private float timeStartedScratch;
    private int animationIndex;
    private ScratchCardType scratchCardType;
    private bool prohibitScratching;

    private void Init(){
        NGUITools.SetActive(currencyEmitter.gameObject, false);
        NGUITools.SetActive(confettiEmitter.gameObject, true);
        // The one-time setup is guarded because SetUpScratcher calls Init for every card. Without
        // the guard the click handler would be added again and a new texture copy made each time.
        if(!isInitialized){
            cardBG.mainTexture = GameColorTheme.currentGameColorTheme.ScratchCardTexture;
            scratchAreaGO = uiTexture.gameObject;
            UIEventListener.Get(instantUpsellButton).onClick += OnClickInstantUpsell;
            // The texture is copied so that clearing pixels never changes the theme's shared
            // asset.
            textureF = Instantiate(GameColorTheme.currentGameColorTheme.ScratchLayerTexture) as Texture2D;
            // While prohibitScratching is true, pressing starts no drag loop and ResetCard does
            // not repaint the layer, so the reveal comes from the scratch button.
            prohibitScratching = true;
            scratchWidth = textureF.width;
            scratchHeight = textureF.height;
            // Reveal threshold: 90% of all pixels, e.g. 9000 for a 100×100 layer.
            scratchRevealThreshold = (int)(scratchWidth * scratchHeight * 0.90f);
            uiTexture.mainTexture = textureF;
            isInitialized = true;
        }
    }
    public void ResetCard(){
        Debug.LogWarning("RESET SCRATCH CARD");
        NGUITools.SetActive(scratchAreaGO, true);
        NGUITools.SetActive(newCardButton, false);
        NGUITools.SetActive(closeButton, false);
        _isRevealed = false;
        revealScratchCount = 0;
        for(int i = 0; i < prizeGroup.Length; i++){
            NGUITools.SetActive(prizeGroup[i], false);
        }
        // Restoring full alpha for every pixel and uploading it makes the layer opaque again for a
        // new card.
        if(!prohibitScratching){
            SetAllPixelAlpha(1);       
            textureF.Apply();
        }
        NGUITools.SetActive(scratchButton, true);
    }
    public void SetUpScratcher(PurchaseModel purchase, ScratchCardType scratchCardType){
        Init();
        ResetCard();
        closeButtonLabel.text = Localization.Localize("COLLECT", "COLLECT");

        reward = purchase.ScratchCardAmount;
        this.scratchCardType = scratchCardType;
        // Each case turns on one prize group and uses the same index for the reveal animation in
        // animationGroup.
        switch(scratchCardType){
            case ScratchCardType.FREE_CREDITS_10:
                NGUITools.SetActive(prizeGroup[0], true);
                rewardLabel.text = "+" + reward.ToString(Game.numberFormat);
                animationIndex = 0;
                break;
            case ScratchCardType.FREE_CREDITS_25:
                NGUITools.SetActive(prizeGroup[1], true);
                rewardLabel.text = "+" + reward.ToString(Game.numberFormat);
                animationIndex = 1;
                break;
            case ScratchCardType.FREE_CREDITS_50:
                NGUITools.SetActive(prizeGroup[2], true);
                rewardLabel.text = "+" + reward.ToString(Game.numberFormat);
                animationIndex = 2;
                break;
            case ScratchCardType.JACKPOT:
                NGUITools.SetActive(prizeGroup[3], true);
                rewardLabel.text = "+" + reward.ToString(Game.numberFormat);
                animationIndex = 3;
                break;
            case ScratchCardType.INSTANT_BONUS_UPSELL:
                NGUITools.SetActive(prizeGroup[4], true);
                rewardLabel.text = Localization.Localize("two_for_one", "Two for the price of one!");
                // The upsell shows the purchase's credits plus the bonus, e.g. 1000 + 1000 shown
                // as 2000, and its close button says CONTINUE instead of COLLECT.
                amountLabel.text = (purchase.Credits + reward).ToString(Game.numberFormat);
                costLabel.text = Localization.Localize("for_lower", "for") + " $" + purchase.SalePrice;
                animationIndex = 4;
                closeButtonLabel.text = Localization.Localize("CONTINUE", "CONTINUE");
                break;
            default:
                // An unknown type gets a zero reward and leaves animationIndex at its previous
                // value.
                reward = 0;
                Debug.LogWarning("As Jordan always says, this should never happen.");
            break;
        }
    }
    /// <summary>
    /// A press sets isDragging and a release clears it. The ProcessDragging loop runs until the
    /// release.
    /// </summary>
    void OnTouchDown(GameObject sender, bool isDown){
        isDragging = isDown;
        if(isDown && ! prohibitScratching){
            StartCoroutine(ProcessDragging());
        }
    }
    /// <summary>
    /// Scratches once per frame at the last touch for as long as the press lasts.
    /// </summary>
    IEnumerator ProcessDragging(){
        while (isDragging){
            ProcessTouch();
            yield return null;
        }
    }
    void ProcessTouch(){
        //Get the Point of contact and RayCasthit
        localPoint = UICamera.lastTouchPosition;
        RaycastHit hit = UICamera.lastHit;
        //Get 2D point on texture
        Vector2 pixelUV = hit.textureCoord;
        //Scale it with the texture size, Basically this is our coordinate
        // on the texture
        pixelUV.x *= scratchWidth;
        pixelUV.y *= scratchHeight;
        ScratchPoint((int)pixelUV.x,(int)pixelUV.y);
    }
    void SetAllPixelAlpha(int alphaValue){
        //Go through all the pixels on the texture and set their alpha
        for (int x=0;x<scratchWidth;x++){
            for (int y=0;y<scratchHeight;y++){
                Color tempC = textureF.GetPixel(x,y);
                tempC.a = alphaValue;
                textureF.SetPixel(x,y,tempC);
            }
        }
    }
    void ScratchPoint(int uvCoordX, int uvCoordY){
        //The idea is that, we have a 2D vector, and we use the
        // squared dist to find the points that fall within the
        // dist we want.
        for (int x=-TOUCHSIZE;x<=TOUCHSIZE;x++){
            for (int y=-TOUCHSIZE;y<=TOUCHSIZE;y++){
                //the point on the texture that is going to be changed..
                int scratchX = uvCoordX+x;
                int scratchY = uvCoordY+y;
                //2D discance forumula
                Vector2 pxDist = new Vector2(x,y);
                //get the squared distance
                float dist = pxDist.sqrMagnitude;
                //If it's going to be within the radius cleeeaarrr those pixels
                if (dist < TOUCHSIZE){
                    ClampPixels(scratchX,scratchY);
                }
            }
        }
        textureF.Apply();
    }
    void ClampPixels(int X, int Y){
        //Clamp the adjust the pixels  to be within the width/height of the texture.
        if(X <= 0){
            X = 0;
        }
        if(X >= scratchWidth){
            X = scratchWidth - 1;
        }
        if(Y <= 0){
            Y = 0;
        }
        if(Y >= scratchHeight){
            Y = scratchHeight - 1;
        }
        ClearPixelAt(X,Y);
    }
    void ClearPixelAt(int X, int Y){
        Color tempC = textureF.GetPixel(X,Y);
        if (tempC.a != 0){  
            // Dust and sound are triggered for every newly cleared pixel. PlayRandomScratchSound
            // limits the sound to once every 0.42 seconds.
            PlayScratchDust();
            PlayRandomScratchSound();
            tempC.a = 0;
            textureF.SetPixel(X,Y,tempC);
            revealScratchCount ++;
            // _isRevealed stops the reveal from firing again as more pixels past the threshold are
            // cleared.
            if(!_isRevealed && revealScratchCount >= scratchRevealThreshold){
                HandleReveal();
            }
        }
    }
    void HandleReveal(){
        Debug.LogWarning("SCRATCH COMPLETE");
        _isRevealed = true;
        // Hiding the scratch area also hides the layer that is left, whether the threshold was
        // reached or the scratch button was pressed.
        NGUITools.SetActive(scratchButton, false);
        NGUITools.SetActive(scratchAreaGO, false);
        OnCompleteReveal();
    }
    void OnCompleteReveal(){
        StartCoroutine(yieldOnComplete());
    }
    /// <summary>
    /// Unloads unused assets, waits for the end of the frame, shows the reward animation, then
    /// waits three seconds before offering the close and new-card buttons.
    /// </summary>
    IEnumerator yieldOnComplete(){
        Resources.UnloadUnusedAssets();
        yield return new WaitForEndOfFrame();
        Debug.LogWarning("REVEAL REWARD GROUP");
        NGUITools.SetActive(animationGroup[animationIndex], true);
        yield return new WaitForSeconds(3.0f);
        TurnOnCloseButton();
    }

    
//Button Handlers
#region Button Handlers
    void NoRewardAnimateOut(){
        PlayCloseAnimation();
        ScratchCardHandler.Instance.Clear();
    }
    /// <summary>
    /// Grants the reward and then queues the upsell window with the store window manager.
    /// </summary>
    void RewarAndNewScratchCard(){
        Debug.LogWarning("ADD NEW SCRATCH CARD");
        RewardAnimateOut();
        StoreWindowManager.Instance.Add(scratcherUpsellWindow);
    }
    void RewardAnimateOut(){
        Debug.LogWarning("REWARD AND CLEAR");
        PlayCloseAnimation();
        // The instant-bonus upsell grants nothing here. Its reward goes through
        // PurchaseCurrentUpsell in OnClickInstantUpsell.
        if (scratchCardType != ScratchCardType.INSTANT_BONUS_UPSELL)
        {
            App.Player.AddCredits(reward);
            // Posting this notification makes listeners such as the currency stat views refresh
            // their labels.
            NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats"); //notify labels
        }

        ScratchCardHandler.Instance.Clear();
        
    }
    void PlayCloseAnimation(){
        //HIDE BUTTONS
        NGUITools.SetActive(closeButton, false);
        NGUITools.SetActive(newCardButton, false);
        NGUITools.SetActive(animationGroup[animationIndex], false);
        cardTweenPos.from = Vector3.zero;
        cardTweenPos.to = endPosition;
        cardTweenPos.Reset();
        cardTweenPos.Play(true);
        // CancelInvoke drops any CloseWindow still pending from an earlier close, so only one is
        // scheduled. It runs 0.1 seconds after the tween's delay plus duration.
        CancelInvoke();
        Invoke("CloseWindow", cardTweenPos.duration + cardTweenPos.delay + .1f);
    }

    void OnClickScratchButton(){
        HandleReveal();
    }
    void OnClickInstantUpsell(GameObject sender){
        PlayCloseAnimation();
        ScratchCardHandler.Instance.PurchaseCurrentUpsell(reward);
    }
#endregion
    void CloseWindow(){
        // Sets the tween for the next opening, sliding from startPosition to the center, before
        // the card is deactivated.
        cardTweenPos.from = startPosition;
        cardTweenPos.to = Vector3.zero;
        NGUITools.SetActive(gameObject, false);
    }
    void TurnOnCloseButton(){
        NGUITools.SetActive(closeButton, true);
        NGUITools.SetActive(newCardButton, true);
    }
    void PlayRandomScratchSound(){
        if(Time.time - timeStartedScratch > .42f){
            // Random.Range with integers excludes the upper bound, so only clips 0 and 1 are
            // chosen. scratchSounds needs at least two entries.
            int rand = Random.Range(0, 2);
            audioSource.PlayOneShot(scratchSounds[rand]);
            timeStartedScratch = Time.time;
        }
    }
    void PlayScratchDust(){
        Vector3 pos = Vector3.zero;
        // The dust moves to the world point of the last UI hit but keeps its own depth.
        pos = UICamera.lastHit.point;
        pos.z = scratchDust.transform.position.z;
        this.scratchDust.transform.position = pos;
        this.scratchDust.Play();
    }
        
}
