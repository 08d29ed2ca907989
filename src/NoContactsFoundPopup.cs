/*
 * An empty MonoBehaviour with no fields or callbacks, so attaching it adds no behaviour.
 */
using UnityEngine;

public class NoContactsFoundPopup : MonoBehaviour {
	#region UI callbacks
	#endregion
}
