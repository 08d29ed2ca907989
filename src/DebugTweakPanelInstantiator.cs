/*
 * Adds a tweak panel prefab as a child only on company devices and otherwise destroys its own
 * GameObject. Because dontShow is static, one choice applies to every instance for the rest of the
 * session.
 */
using UnityEngine;

public class DebugTweakPanelInstantiator : MonoBehaviour {

    [SerializeField] private GameObject tweakPanelPrefab;
    static bool dontShow = false;

	// Use this for initialization
	void Start () 
    {
        if (!AllowedDevices.CompanyDevice() || dontShow){
            Destroy(this.gameObject); return;
        }
        NGUITools.AddChild(this.gameObject, tweakPanelPrefab);
	}

    public void DontShow(bool state){
        dontShow = state;
        // True removes existing panels; false only clears the flag, so no panel appears again
        // until some instance's Start runs.
        if (state){
            transform.DestroyChildren();
        }
    }

}
