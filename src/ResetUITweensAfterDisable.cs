/*
 * Replays the tweens on this object, and optionally on its children, from the start on the first
 * frame after the object comes back. OnDisable clears the reset flag; Update then calls Reset,
 * which resets each tweener, plays it forward and sets the flag again, so this happens once per
 * disable.
 */
using UnityEngine;

/// <summary>
/// Stores original positions of various things being moved, and resets them after they've been disabled.
/// </summary>
public class ResetUITweensAfterDisable : MonoBehaviour {

    private UITweener tweener;
    private UITweener[] tweeners;
	public bool clearCallWhenFinished = false;
	
	private bool reset = true;

	public bool includeChildren = true;

	void Awake()
	{
		tweener = gameObject.GetComponent<UITweener>();
		if(includeChildren)
		{
			// Children are collected once in Awake, and the list also holds this object's own
			// tweener, so that one is handled through both fields.
			tweeners = gameObject.GetComponentsInChildren<UITweener>();
		}
	}

    void Update()
	{
		if (!reset)
			Reset();
	}
	
    /// <summary>
    /// Deactivates this object and rewinds its tweeners without playing them.
    /// </summary>
    void DisableSelf()
	{
		NGUITools.SetActive(gameObject, false);
		
        if (tweener)
			tweener.Reset();
        if (tweeners == null)
            return;
        foreach (var t in tweeners)
        {
            if(t)
			    t.Reset();
        }
	}

	void OnDisable ()
	{
		reset = false;
	}
	
	private void Reset ()
	{
		reset = true;
		
		if (tweener)
			ResetTweener(tweener);
		if (tweeners != null)
        {        
			foreach (var t in tweeners)
            {
				if(t)
			        ResetTweener(t);
			}
		}
		
    }
	
	private void ResetTweener (UITweener tweener)
	{
		// Clearing the finish callback and receiver means the replayed tween notifies nothing when
		// it ends.
		if (clearCallWhenFinished)
		{
			tweener.callWhenFinished = string.Empty;
			tweener.eventReceiver = null;
		}
		
		tweener.Reset();
		tweener.Play(true);
	}
	

}
