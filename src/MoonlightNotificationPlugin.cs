/*
 * Declares a MonoBehaviour with no members, so attaching it adds no behavior.
 */
using UnityEngine;
using pririto.plugins;

public class MoonlightNotificationPlugin : MonoBehaviour {
	
}
