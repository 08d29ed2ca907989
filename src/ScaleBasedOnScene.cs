/*
 * On enable, sets the local scale to the vector paired by index with the loaded scene's name; if
 * no name matches, the scale is left as it was.
 */
using UnityEngine;

public class ScaleBasedOnScene : MonoBehaviour {
	[SerializeField]
	string[] sceneNames;
	
	[SerializeField]
	Vector3[] correspondingScales;
	
	void OnEnable()
	{
		string s = Application.loadedLevelName;
		
		for(int i = 0; i < sceneNames.Length; i++)
		{
			if(sceneNames[i].Equals(s))
			{
				transform.localScale = correspondingScales[i];
			}
		}
	}
}
