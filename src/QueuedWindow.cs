/*
 * Marks a window as queue-aware and sets its dimming and click-through behaviour.
 */
using UnityEngine;

public class QueuedWindow : MonoBehaviour
{
    [SerializeField]public WindowDarkenType DarkenBackgroundType;
    [HideInInspector]public bool AllowClickThrough;
}
