/*
 * Declares an empty MonoBehaviour component that adds no members.
 */
using Prime31;
using UnityEngine;
using System.Collections.Generic;
using GameCenterDict = System.Collections.Generic.Dictionary<string, object>;

public class GameCenterEventListener : MonoBehaviour
{
}
