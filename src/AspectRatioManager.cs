/*
 * Letterboxes the NGUI root when the screen is narrower than the cutoff ratio for its orientation:
 * it turns on the matching letterbox panel and raises the root's manual height. Start reads the
 * UIRoot and applies this once, and Update applies it again whenever the pixel size changes. After
 * each pass platformManager is sent CheckIfOrientationChanged.
 */
using UnityEngine;

// need a uiroot for the script to work
[RequireComponent (typeof (UIRoot))]

public class AspectRatioManager : MonoBehaviour {	
	UIRoot uiRoot;
	int defaultUIRootHeight = 480;
    
    public int  landscapeUIRootBaseHeight  = 480;
    public float  landscapeLetterBoxCutoffRatio  = 1.39f;
    public UIPanel  portraitLetterBoxPanel ;
	
    public int  portraitUIRootBaseHeight  = 480;
    public float  portraitLetterBoxCutoffRatio  = 0.66f;
    public UIPanel  landscapeLetterBoxPanel ;
	
    public float  aspectRatio  = 1.333333f; // 4:3
    
    /// <summary>
    /// Static, so every instance of this class shares it.
    /// </summary>
    static private bool  letterBoxed  = false;
    
    private int  lastScreenSizeX ;
    private int  lastScreenSizeY ;
    public GameObject  platformManager;
    // Use this for initialization
    
    private void Start () {		
		uiRoot = gameObject.GetComponent<UIRoot>();
		defaultUIRootHeight = uiRoot.manualHeight;
		SetAspect();
	}
	
	// this function calculates aspect ratio of our display to determine if the current device screen should
	// force letterboxes on the horizontal side, or vertically.
	private void SetAspect()
	{ 
		// Width divided by height: 1024x768 gives 1.333 and 1920x1080 gives 1.778.
		aspectRatio = (float)Screen.width/Screen.height;
		lastScreenSizeX = Screen.width ;
        lastScreenSizeY = Screen.height ;
		
		// Landscape only; a square screen falls through to the portrait test.
		if (aspectRatio < landscapeLetterBoxCutoffRatio && Screen.width > Screen.height)
		{						
			letterBoxed = true;
			// check letterboxed panel disable before enabling the proper letterbox
			// disable portrait
			if (portraitLetterBoxPanel)
			{
				NGUITools.SetActive(portraitLetterBoxPanel.gameObject, false);
			}
			// enable landscape
			if (landscapeLetterBoxPanel)
			{
				NGUITools.SetActive(landscapeLetterBoxPanel.gameObject, true);
			}
			
			// change our ui root manual height here..
			float ratioaAdj = (landscapeLetterBoxCutoffRatio - aspectRatio) * 500f ;
			uiRoot.manualHeight = landscapeUIRootBaseHeight + (int)ratioaAdj;
		}
		else 
		if (aspectRatio < portraitLetterBoxCutoffRatio && Screen.height >= Screen.width)
		{
			letterBoxed = true;
			// check letterboxed panel disable before enabling the proper letterbox
			// disable landscape
			if (landscapeLetterBoxPanel)
			{
				NGUITools.SetActive(landscapeLetterBoxPanel.gameObject, false);
			}
			// enable portrait
			if (portraitLetterBoxPanel)
			{
				NGUITools.SetActive(portraitLetterBoxPanel.gameObject, true);
			}
			// change our ui root manual height here..
			float ratioaAdj = (portraitLetterBoxCutoffRatio - aspectRatio) * 1000f ;;
			uiRoot.manualHeight = portraitUIRootBaseHeight + (int)ratioaAdj;
		}
		else 
		{
			// Screens that are wide enough, such as 1920x1080 at 1.778, get both panels hidden and
			// the plain base height for their orientation.
			letterBoxed = false;
			if (portraitLetterBoxPanel)
			{
				NGUITools.SetActive(portraitLetterBoxPanel.gameObject, false);
			}
			if (landscapeLetterBoxPanel)
			{
				NGUITools.SetActive(landscapeLetterBoxPanel.gameObject, false);
			}
			
			// device that don't need letterboxes are rescaled but within limits for mobile HD and SD
			if (Screen.height < Screen.width)
			{
				uiRoot.manualHeight = landscapeUIRootBaseHeight;
			}
			else
			{
				uiRoot.manualHeight = portraitUIRootBaseHeight;	
			}
		}
		
		// make sure orientation layout is set correctly
		if(platformManager)
		{
			// SendMessage requires a receiver by default, so the target needs a method with that
			// name.
			platformManager.SendMessage("CheckIfOrientationChanged");
		}	
	}
	
	//	check to see if screen dimension changed
	// changed the section that checks for the screen resolution change, instead of checking the
	// aspect ratio, we check for the screen resolution of the game
	private void Update()
	{
		// SetAspect stores the size, so this fires once per resolution or rotation change rather
		// than every frame.
		if (lastScreenSizeX != Screen.width || lastScreenSizeY != Screen.height)
		{
			SetAspect();
		}	
	}
}
