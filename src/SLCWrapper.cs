/*
 * Loads scenes through Application.LoadLevel after starting a load timer labelled "current ->
 * target", saving player state, and clearing queued and active windows.
 */
using UnityEngine;

public class SLCWrapper
{
    /// <summary>
    /// 
    /// This should always be used for level loading for debug statistics
    /// </summary>
    /// <param name="sceneName">Scene name.</param>
    public static void LoadLevel(string sceneName)
    {
        ExecuteBeforeLevelLoad(sceneName);
        Application.LoadLevel(sceneName);
    }

    public static void LoadLevel(int levelIndex)
    {
        // Loads by index carry a fixed label, because the target scene's name is not known here.
        ExecuteBeforeLevelLoad("loaded via number index");
        Application.LoadLevel(levelIndex);
    }

    static void ExecuteBeforeLevelLoad(string sceneName)
    {
        MonoSingletonSelfGenerating<LoadTimer>.Instance.StartTimer(UnityEngine.Application.loadedLevelName + " -> " + sceneName, true);
        // Save state before it is too late.
        App.Player.SaveState();
        // Clearing here logs any windows still queued and stops them from being shown after the
        // load.
        AbstractWindowsManager.Instance.ClearQueueAndDisableCurrentWindow();
    }
}
