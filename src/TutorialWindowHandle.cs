/*
 * Popup shell for tutorials: enabling it shows the queued tutorial, and the OnTutorialComplete
 * notification deactivates it.
 */
using UnityEngine;

public class TutorialWindowHandle : MonoBehaviour 
{
	void Start () 
    {
	    NotificationCenter.DefaultCenter.AddObserver(this, "OnTutorialComplete");
	}

    void OnEnable()
    {
        UITutorialManager.Instance.ShowQueued();
    }

    void OnTutorialComplete()
    {
        NGUITools.SetActive(gameObject, false);
    }
}
