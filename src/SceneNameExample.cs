/*
 * Applies the scene-name attribute once with the default enableOnly of true, and once with false.
 */
using UnityEngine;

public class SceneNameExample : MonoBehaviour {

	[SceneName()]
	public string sceneName;
	
	[SceneName(false)]
	public string sceneName2;
}
