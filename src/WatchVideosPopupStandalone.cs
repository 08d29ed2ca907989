/*
 * Singleton popup component; its enable handler is empty.
 */
using UnityEngine;

public class WatchVideosPopupStandalone : MonoSingleton<WatchVideosPopupStandalone>
{
    void OnEnable()
    {
    }

}
