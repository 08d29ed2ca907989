/*
 * Drives one tutorial callout: a star that tweens from an anchor point toward a baseline, a window
 * scale tween and a star colour tween. Playing forward opens the callout and playing in reverse
 * closes it. Awake caches the forward delays and durations, so reverse playback can overwrite the
 * tweens and a later forward play puts them back. The star's start and end positions are
 * recomputed from pointA on each enable and on every saved-layout change, and each frame the
 * window tail follows pointA horizontally.
 */
using UnityEngine;

public class TutorialAnimationHandle : MonoBehaviour {
	public TweenPosition        starPosition;
	public TweenScale           windowScale;
	public TweenColor           starColor;
	public Transform            pointA;
	public UIAnchor           	pointAnchor;
	
	public float                xOffset = -20f;
    public GameObject           windowTail;
    public Transform            windowCenterNode;
    public Transform            baseLineTop;
    public Transform            baseLineBottom;
    public UIWidget             background;

    /// <summary>
    /// Forward values, captured once in Awake. The reverse branches of the Play methods overwrite
    /// the matching tween fields.
    /// </summary>
    private float               starPosDelay;
    private float               starPosDuration;
    private float               windowScaleDelay;
    private float               windowScaleDuration;
    private float               starColorDelay;
    private float               yOffset;

    void Awake()
    {
        starPosDelay = starPosition.delay;
        starPosDuration = starPosition.duration;
        windowScaleDelay = windowScale.delay;
        starColorDelay = starColor.delay;
        windowScaleDuration = windowScale.duration;
        // Background height after its own y scale and this object's y scale. RepositionPointB adds
        // it to the bottom baseline.
        yOffset = background.relativeSize.y * background.cachedTransform.localScale.y * transform.localScale.y;
    }

    void OnDisable()
    {
        gameObject.RemoveEventListener("RaiseOnLayoutChanged", UISavedLayoutsManager.Instance.gameObject, HandleOnLayoutChanged);
    }

    void OnEnable()
    {
        // Registers with immediate priority, then syncs the positions at once instead of waiting
        // for the next layout event.
        gameObject.AddEventListener("RaiseOnLayoutChanged", UISavedLayoutsManager.Instance.gameObject, HandleOnLayoutChanged, Com.QuanoVan.Util.Events.GalviliaEvents.HandlerPriority.IMMEDIATE);
        HandleOnLayoutChanged(null);
    }

    void Update()
    {
        UpdateWindowTail();
    }

    void HandleOnLayoutChanged(IEventObject obj)
    {
        // pointA's local position is divided per axis by this object's scale. Example: pointA x
        // 100 at scale 2 gives from.x 50.
        starPosition.from = new Vector3(pointA.localPosition.x / transform.localScale.x,
                                        pointA.localPosition.y / transform.localScale.y,
                                        pointA.localPosition.z / transform.localScale.z);
        RepositionPointB();
    }

    void RepositionPointB()
    {
        // Target x is pointA's x shifted by xOffset. Target y is baseLineTop when pointA is above
        // zero, otherwise baseLineBottom plus yOffset; the offset applies only to the bottom.
        // Example: pointA (100, -50), xOffset -20 and scale 1 give x 80 and y at the bottom
        // baseline plus yOffset.
        Vector3 newTargetPosition = new Vector3(
                                        (pointA.transform.localPosition.x + xOffset) / transform.localScale.x,
                                        ((pointA.transform.localPosition.y > 0) ? baseLineTop.transform.localPosition.y : baseLineBottom.transform.localPosition.y + yOffset) / transform.localScale.y,
                                        0);
        starPosition.to = newTargetPosition;
    }

	public void PlayAll(bool forward)
	{
	    // The star position must be set up before PlayWindowScale, because its reverse delay reads
	    // windowScale.delay before that call overwrites it.
	    PlayStarPosition(forward);
        PlayWindowScale(forward);
        PlayStarColor(forward);
	}

    public void HideUI(bool isActive)
    {
        NGUITools.SetActive(gameObject, isActive);
    }

    public void PlayStarPosition(bool forward)
    {
        HandleOnLayoutChanged(null);
        // The reverse delay comes from whatever windowScale.delay the previous play left. After a
        // forward play with a 0.7 delay, it becomes 0.5.
        starPosition.delay = !forward ? (windowScale.delay / 1.4f) : starPosDelay;
        starPosition.duration = !forward ? starPosDuration : starPosDuration;
        
        starPosition.Play(forward);
    }
    public void PlayWindowScale(bool forward)
    {
        // In reverse, the window collapses almost instantly after 0.2 seconds.
        windowScale.delay = !forward ? 0.2f : windowScaleDelay;
        windowScale.duration = !forward ? 0.01f : windowScaleDuration;
        windowScale.Play(forward);
    }
    public void PlayStarColor(bool forward)
    {   
        // The reverse colour change waits for the cached forward window-scale delay.
        starColor.delay = !forward ? windowScaleDelay : starColorDelay;
        starColor.Play(forward);
    }

    void UpdateWindowTail()
    {
        // The tail first takes pointA's world x. Its local x is then clamped to 41..325, and its
        // local y and z are set to zero.
        windowTail.transform.position = new Vector3(
            pointA.transform.position.x,
            windowTail.transform.position.y,
            windowTail.transform.position.z
        );

        windowTail.transform.localPosition = new Vector3(
            Mathf.Clamp(windowTail.transform.localPosition.x, 41, 325),
            0,
            0
        );
    }

    public void AnchorToTransform(Transform t)
    {
        pointAnchor.transformObject = t;
        pointAnchor.InactiveInitialize();
    }

    /// <summary>
    /// Depth-first search for the first UIWidget on t or its descendants. Once pointAnchor has a
    /// widget container, later calls and the remaining sibling branches stop, so an existing
    /// container is never replaced.
    /// </summary>
    public void AnchorToClosestWidget(Transform t)
    {
        if (pointAnchor.widgetContainer != null)
        {
            return;
        }

        UIWidget widget;
        widget = t.GetComponent<UIWidget>();

        if (widget != null)
        {
            pointAnchor.widgetContainer = widget;
            pointAnchor.InactiveInitialize();
            return;
        }

        if (pointAnchor.widgetContainer == null)
        {
            for (int i = 0; i < t.childCount; i++)
            {
                if (pointAnchor.widgetContainer != null)
                {
                    break;
                }
                AnchorToClosestWidget(t.GetChild(i));
            }
        }
    }
}
