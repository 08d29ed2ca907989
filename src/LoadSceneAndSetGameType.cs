using UnityEngine;

/// <summary>
/// Helper class to help set the GameType in the Game class for Solitaire before transitioning scenes.
/// </summary>
public class LoadSceneAndSetGameType : MonoBehaviour
{
	
    public string levelName;
    public Solitaire.GameType GameType;

    void OnClick()
    {
        Solitaire.gameType = GameType;
        if (!string.IsNullOrEmpty(levelName))
        {
            Application.LoadLevel(levelName);
        }
    }
}
