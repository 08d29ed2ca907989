/*
 * Runs in edit mode to make sure the scene holds the App prefab for the game picked in
 * _GameToBootstrap. If no App exists, it loads game/<Name>/<Name>App from Resources and
 * instantiates it. In the editor, Update watches for the picked game changing, destroys the
 * existing App and loads the new one. Nothing is done while playing.
 */
using UnityEngine;
using System;

[ExecuteInEditMode()]
public class GameAppBootstrapper : MonoBehaviour {
	[SerializeField] public AllTheGames _GameToBootstrap;
	AllTheGames _LastGameToBootstrap;

	[HideInInspector()]
	public string GamePathName{
		get{return _GameToBootstrap.ToString();}
	}

	void Awake(){
		TryToLoadApp();
	}

	void Update(){
		if(Application.isPlaying){
			return;
		}
		// _LastGameToBootstrap is updated only when an App exists or loads, so a missing prefab is
		// retried on every editor Update.
		if(_LastGameToBootstrap != _GameToBootstrap){
			if(HasApp()){
				DestroyImmediate(ExistingApp.gameObject); ;
				Debug.LogError("Destroyed old <Game>App");
			}
			TryToLoadApp();
		}
	}

	private void TryToLoadApp(){
		if(Application.isPlaying){
			return;
		}
		if(!HasApp()){
			// For a game named X the path is game/X/XApp.
			string path = "game/" + GamePathName + "/" + GamePathName + "App";
			GameObject app = Resources.Load (path) as GameObject;
			if(app == null){
				Debug.LogError(this.gameObject + " tried to load a " + GamePathName + "App for you, but no " +
					GamePathName + "App prefab exists in game/" + GamePathName + "/ -- please move your <Game>App prefab to that location. -Sam :)");
				return;
			}
			GameObject go = UnityEngine.Object.Instantiate(app) as GameObject;
			go.name = this.GamePathName + "App (store copy)";
			Debug.LogError	 (this.gameObject + " loaded a " + go.name + " for you! :)");
		}

		_LastGameToBootstrap = _GameToBootstrap;
	}

	private bool HasApp(){
		bool hasApp = false;
		if(null != this.ExistingApp){
			hasApp = true;
		}
		return hasApp;
	}

	private App ExistingApp{
		get{
			return FindObjectOfType<App>();
		}
	}
}
