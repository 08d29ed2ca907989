/*
 * When clicked, opens the quit confirmation popup through ConnectionlessPopupManager.
 */
using UnityEngine;

public class QuitConfirmButton : MonoBehaviour {
	void OnClick () {
		ConnectionlessPopupManager.EnableWindow<QuitConfirmPopup>(128, true);
	}
}
