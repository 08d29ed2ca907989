/*
 * Declares an empty subclass of Prime31's MonoBehaviourGUI with no members.
 */
using UnityEngine;


public class StoreKitGUIManager : Prime31.MonoBehaviourGUI
{
}
