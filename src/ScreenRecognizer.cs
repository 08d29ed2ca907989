/*
 * Controls which screen orientations the app may use and keeps the player's preferred orientation
 * in PlayerPrefs as an int. On Start and after each level load, loadGameOrientation acts only the
 * first time for this instance. It either has LockOrientation pin a fixed orientation that matches
 * the device's current pose, or applies the saved preference through YieldForceOrientation. Both
 * paths finish the same way: Screen.orientation is set to AutoRotation, then ControlAutoRotation
 * enables only the rotations the chosen Orientation allows. The coroutines wait at least a frame
 * before touching Screen, so changes land after the caller's frame.
 */
using UnityEngine;
using System.Collections;

public class ScreenRecognizer : MonoSingleton<ScreenRecognizer> 
{
	/// <summary>
	/// The numeric values match the PlayerPrefs encoding for BOTH, PORTRAIT and LANDSCAPE. KINDLE
	/// has no stored form; see GetIntFromOrientation.
	/// </summary>
	public enum Orientation
	{
		PORTRAIT = 1,
		LANDSCAPE = 2,
		BOTH = 0,
        KINDLE = 3,
	}

	private static bool mIsTablet = false;
    private Orientation deviceStartDO;

    /// <summary>
    /// Decodes a stored preference. Any value other than 1 or 2, including 3 and negatives, falls
    /// back to BOTH.
    /// </summary>
    private static Orientation GetOrientationFromInt(int i)
    {
        switch(i)
        {
            case 0:
                return Orientation.BOTH;
            case 1:
                return Orientation.PORTRAIT;
           case 2:
                return Orientation.LANDSCAPE;
            default:
                return Orientation.BOTH;
        }
    }

    /// <summary>
    /// Encodes for PlayerPrefs. KINDLE hits the default and is stored as 0, so it reads back as
    /// BOTH.
    /// </summary>
    private static int GetIntFromOrientation(Orientation o)
    {
        switch (o)
        {
            case Orientation.BOTH:
                return 0;
            case Orientation.PORTRAIT:
                return 1;
            case Orientation.LANDSCAPE:
                return 2;
            default:
                return 0;
        }
    }

    private static Orientation PreferredOrientation
    {
        get 
        { 
            // With no saved key the default 0 yields BOTH.
            int i = PlayerPrefs.GetInt("PreferredScreenOrientation", 0);
            return GetOrientationFromInt(i);
        }
        set { PlayerPrefs.SetInt("PreferredScreenOrientation", GetIntFromOrientation(value)); }
    }

    /// <summary>
    /// Runs the change as a coroutine, so it happens a frame later. The preferred flag decides
    /// whether the choice is saved.
    /// </summary>
    public void HandleNewOrientation(Orientation or, bool preferred = true)
    {
        StartCoroutine(YieldForceOrientation(or, preferred));
    }

    public IEnumerator YieldForceOrientation(Orientation orient, bool setPreferred = true)
    {
        // Waits one frame before saving or rotating.
        yield return null;
        if (setPreferred)
        {
            PreferredOrientation = orient;
        }
        Debug.LogWarning(orient.ToString());
        // Any fixed orientation is released first, so that the autorotate flags set next decide
        // which rotations are allowed.
        Screen.orientation = ScreenOrientation.AutoRotation;
        ControlAutoRotation(orient);
    }

    public static int OrientationIndex
    {
        // Round-trips through the stored int, so KINDLE and a missing preference both give 0.
        get { return GetIntFromOrientation(PreferredOrientation); }
    }

    /// <summary>
    /// When true, the first load locks to tabletOrientation. When false, the saved preference is
    /// applied.
    /// </summary>
    public bool useLockScreen = true;
    public Orientation tabletOrientation = Orientation.LANDSCAPE;
    public Orientation phoneOrientation = Orientation.PORTRAIT;

    /// <summary>
    /// Set after the first loadGameOrientation, so later level loads on the same instance leave the
    /// orientation alone.
    /// </summary>
    private bool gameOriantationLoaded = false;

    /// <summary>
    /// The margin of error for the screen height and width.
    /// </summary>
    public float screenSizeMargin = 6f;

    private void Start()
    {
        loadGameOrientation();

    }

    void OnLevelWasLoaded(int level)
    {
        loadGameOrientation();
    }

    /// <summary>
    /// Sets a fixed orientation in the requested family. It keeps upside-down portrait or
    /// LandscapeRight if the screen is already there, and otherwise uses Portrait or LandscapeLeft.
    /// KINDLE matches no case and leaves the screen unchanged.
    /// </summary>
    public static void TurnOrientation(Orientation O)
    {
        switch (O)
        {
            case Orientation.PORTRAIT:
                if (Screen.orientation == ScreenOrientation.PortraitUpsideDown)
                {
                    Screen.orientation = ScreenOrientation.PortraitUpsideDown;
                }
                else
                {
                    Screen.orientation = ScreenOrientation.Portrait;
                }
                break; ;
            case Orientation.LANDSCAPE:
                if (Screen.orientation == ScreenOrientation.LandscapeRight)
                {
                    Screen.orientation = ScreenOrientation.LandscapeRight;
                }
                else
                {
                    Screen.orientation = ScreenOrientation.LandscapeLeft;
                }
                break; ;
            case Orientation.BOTH:
                Screen.orientation = ScreenOrientation.AutoRotation;
                break; ;
        }
    }

    private void loadGameOrientation()
    {
        // Either branch only starts a coroutine, so the orientation changes on a later frame, not
        // during this call.
        if (!gameOriantationLoaded)
        {
            if (useLockScreen)
            {
                StartCoroutine(this.LockOrientation(tabletOrientation));

            }
            else
            {
                // Reapplies and re-saves the stored preference, which leaves its value unchanged.
                StartCoroutine(YieldForceOrientation(PreferredOrientation, true));
            }

            gameOriantationLoaded = true;
        }
    }

    public void SetPreferredOrientation()
    {
        StartCoroutine(RestorePreferredOrientation());
        
    }

    /// <summary>
    /// Works like YieldForceOrientation, but reads the saved preference and never writes it.
    /// </summary>
    public IEnumerator RestorePreferredOrientation()
    {
        yield return null;
        Screen.orientation = ScreenOrientation.AutoRotation;
        ControlAutoRotation(PreferredOrientation);
    }

    /// <summary>
    /// Sets the four autorotate flags for the given family; they limit rotation while
    /// Screen.orientation is AutoRotation. KINDLE allows only LandscapeLeft and Portrait.
    /// </summary>
    public static void ControlAutoRotation(Orientation O)
    {
        switch (O)
        {
            case Orientation.PORTRAIT:
                Screen.autorotateToLandscapeLeft =  false;
                Screen.autorotateToLandscapeRight = false;
                Screen.autorotateToPortrait = true;
                Screen.autorotateToPortraitUpsideDown = true;
                break;
            case Orientation.LANDSCAPE:
                Screen.autorotateToLandscapeLeft = true;
                Screen.autorotateToLandscapeRight = true;
                Screen.autorotateToPortrait = false;
                Screen.autorotateToPortraitUpsideDown = false;
                break;
            case Orientation.BOTH:
                Screen.autorotateToLandscapeLeft = true;
                Screen.autorotateToLandscapeRight = true;
                Screen.autorotateToPortrait = true;
                Screen.autorotateToPortraitUpsideDown = true;
                break;
            case Orientation.KINDLE:
                Screen.autorotateToLandscapeLeft = true;
                Screen.autorotateToLandscapeRight = false;
                Screen.autorotateToPortrait = true;
                Screen.autorotateToPortraitUpsideDown = false;
                break;
        }
    }

    /// <summary>
    /// Pins the screen to whichever orientation of the requested family the device is physically
    /// in, so turning rotation on afterwards causes no flip. Example: LANDSCAPE with the device
    /// held LandscapeRight sets LandscapeRight, while a flat or unknown pose falls back to
    /// LandscapeLeft.
    /// </summary>
    private IEnumerator LockOrientation(Orientation O)
    {
        switch (O)
        {
            case Orientation.LANDSCAPE:
                if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft)
                {
                    Screen.orientation = ScreenOrientation.LandscapeLeft;
                }
                else if (Input.deviceOrientation == DeviceOrientation.LandscapeRight)
                {
                    Screen.orientation = ScreenOrientation.LandscapeRight;
                }
                else
                {
                    Screen.orientation = ScreenOrientation.LandscapeLeft;
                }
                break;
            // If the device reports neither portrait pose, the current screen orientation is left
            // as it is.
            case Orientation.PORTRAIT:
                if (Input.deviceOrientation == DeviceOrientation.Portrait)
                {
                    Screen.orientation = ScreenOrientation.Portrait;
                }
                else if (Input.deviceOrientation == DeviceOrientation.PortraitUpsideDown)
                {
                    Screen.orientation = ScreenOrientation.PortraitUpsideDown;
                }
                break;
            case Orientation.BOTH:
                Screen.orientation = ScreenOrientation.AutoRotation;
                break;
        }
        // Holds the fixed orientation for half a second, then hands control back to autorotation
        // limited to O.
        yield return new WaitForSeconds(0.5f);
        Screen.orientation = ScreenOrientation.AutoRotation;
        ControlAutoRotation(O);

    }
}
