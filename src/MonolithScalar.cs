/*
 * Scales this object uniformly so that NGUI's UIRoot manual height maps onto a reference height
 * for the current orientation. Start finds the root, subscribes to layout changes, and applies the
 * scale once. Update reapplies it whenever manualHeight changes or refreshNow is ticked, and
 * because of ExecuteInEditMode this also works in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MonolithScalar: MonoBehaviour {
	
	// fields /////////////////////////////////////////////////////////////
	public bool refreshNow = false;
	public float height = 1080f;
	public float heightPortrait = 1920f;
	
	private UIRoot root;
	/// <summary>
	/// This starts at 0, so the first Update call recomputes the scale unless manualHeight is 0.
	/// </summary>
	private float cachedManualHeight = 0f;
	
	/////////////////////////////////////////////////////////////////////////
	void Start() {
		root = NGUITools.GetRoot(gameObject).GetComponent<UIRoot>();
		// listen for events
		EventExtension.AddEventListener(gameObject, "RaiseOnLayoutChanged", UISavedLayoutsManager.Instance.gameObject, new System.Action<IEventObject>(HandleOnLayoutChanged), 1);
		// enforce initial layout state
		HandleOnLayoutChanged(null);
	}
	
	/////////////////////////////////////////////////////////////////////////
	void OnDestroy() {
            // remove listeners
            if(UISavedLayoutsManager.Instance && UISavedLayoutsManager.Instance.gameObject) {
		EventExtension.RemoveEventListener(gameObject, "RaiseOnLayoutChanged", UISavedLayoutsManager.Instance.gameObject, new System.Action<Com.QuanoVan.Util.Events.GalviliaEvents.EventObject>(HandleOnLayoutChanged));
            }
	}
	
	/////////////////////////////////////////////////////////////////////////
	void Update() {
		if(cachedManualHeight != root.manualHeight) {
			HandleOnLayoutChanged(null);
			cachedManualHeight = root.manualHeight;
		}
		if(refreshNow) {
			// The flag is cleared before recomputing, so ticking it in the inspector triggers
			// exactly one refresh.
			refreshNow = false;
			HandleOnLayoutChanged(null);
		}
	}
	
	/////////////////////////////////////////////////////////////////////////
	public void HandleOnLayoutChanged(IEventObject obj) {
		// For example, with manualHeight 1080 a landscape layout gives 1080/1080 = 1, while a
		// portrait layout gives 1080/1920 = 0.5625.
		var scale = 0f;
		// deal with runtime layout changes between portrait and landscape
		if(UISavedLayoutsManager.currentLayoutType == UISavedLayoutType.Landscape) {
			scale = root.manualHeight / height;
		} else {
			scale = root.manualHeight / heightPortrait;
		}
		transform.localScale = new Vector3(scale,scale,scale);
	}
}
