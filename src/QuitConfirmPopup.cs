/*
 * This is an empty component, and its type identifies the popup window that QuitConfirmButton
 * opens.
 */
using UnityEngine;

public class QuitConfirmPopup : MonoBehaviour {
}
