using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// disable all the others when this game object is enabled. 
/// Optionally re-enables them when this game object is disabled.
/// 
/// Attach to a game object that toggles show/hide of other game objects (typically a popup)
/// </summary>
public class OnEnableDisableOthers : MonoBehaviour
{
    // Serialized
    [SerializeField] GameObject[] others;
    [SerializeField] bool restoreOtherOriginalStates = true;

    // Cached
	Dictionary<GameObject, bool> otherStates = new Dictionary<GameObject, bool>();

    void GenerateOtherOriginalStates() {
        otherStates.Clear();
        foreach (GameObject go in others) {
            otherStates.Add(go, go.activeSelf);
        }
    }
	
    void OnEnable()
    {
        GenerateOtherOriginalStates();
        foreach (GameObject other in others)
        {
            NGUITools.SetActive(other, false);
        }
    }

    void OnDisable()
    {
        if (restoreOtherOriginalStates)
        {
            foreach (KeyValuePair<GameObject, bool> pair in otherStates) {
                NGUITools.SetActive(pair.Key, pair.Value);
            }
        }
        else
        {
            foreach (GameObject other in others)
            {
                NGUITools.SetActive(other, true);
            }
        }
    }

}
