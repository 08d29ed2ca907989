/*
 * On enable, sets each listed object active or inactive as its entry says when the entry's game
 * type matches Solitaire.gameType; entries that don't match are left alone.
 */
using UnityEngine;

public class DisableEnableGameType : MonoBehaviour {

	void OnEnable () 
    {
        for(int i=0; i < objectsToSet.Length; i++)
        {
            if (Solitaire.gameType == objectsToSet[i].gameType)
            {
                objectsToSet[i].gameObject.SetActive(objectsToSet[i].enabled);
            }
        }
	}
	
    [System.Serializable]
    public class ObjectsToSet
    {
        public GameObject gameObject;
        public bool enabled;
        public Solitaire.GameType gameType;
    }

    public ObjectsToSet[] objectsToSet;
}
