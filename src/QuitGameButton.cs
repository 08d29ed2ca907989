using UnityEngine;
using PlayerManagement;

/// <summary>
/// Quits the game when the button is clicked.
/// </summary>
public class QuitGameButton : MonoBehaviour
{
    public void OnClick()
    {
        OnQuitGamePressed();
    }

    public void OnQuitGamePressed()
    {
#if (UNITY_EDITOR)
        UnityEditor.EditorApplication.isPlaying = false;
#else
        Application.Quit();
#endif
	}
}
