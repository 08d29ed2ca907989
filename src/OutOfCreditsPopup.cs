using UnityEngine;

/// <summary>
/// Feels clunky to add things to store controller that don't apply to every single possible store case,
/// so I added this limited chunk instead.
/// 
/// This is for specific things the OOC store does.
/// </summary>
public class OutOfCreditsPopup : MonoBehaviour {

	#region MonoBehaviour
	void Start() {
		NotificationCenter.DefaultCenter.AddObserver(this, "OnPurchaseCompleted");
	}


	#endregion

	#region Event Listeners
	void OnPurchaseCompleted() {
		NGUITools.SetActive(gameObject, false);
	}
	#endregion
	
}
