/*
 * Drives one JsonRequest through idle, running and finished states on a game object that survives
 * scene loads. Update starts the request once it is assigned, polls its completed flag, fires its
 * callback, then destroys the object and dequeues App.ApiRequester. If a scene other than the one
 * present at Awake loads and the request's destroy flag is set, the request is cleaned up and
 * dropped instead.
 */
using UnityEngine;
using pririto.net;
using com.amazon.device.iap.cpt;

public class NetworkThreadingHandler : MonoBehaviour
{
    enum StateHandler
    {
        Idle,
        Running,
        Finished
    };

    public JsonRequest Request;
    StateHandler currentState;
    string loadedScene = string.Empty;

    void Awake()
    {
        loadedScene = Application.loadedLevelName;
        DontDestroyOnLoad(this.gameObject);
    }

	void Start() {
		currentState = StateHandler.Idle;
	}

	void OnLevelWasLoaded(){
        if (Request != null && Request.destroy && loadedScene != Application.loadedLevelName) { 
            Request.Cleanup();
            Request = null;
            App.ApiRequester.Dequeue();
            enabled = false;
            Destroy(this.gameObject);
        }
    }

	//Update is called every frame
	void Update () {
		switch(currentState){
		case StateHandler.Finished:
			Request = null;
			Destroy(this.gameObject);
            App.ApiRequester.Dequeue();
			break;
		case StateHandler.Running:
			// Running is entered only after Request was non-null in Idle, and the state moves to
			// Finished before the callback, so it fires once.
			if(Request.completed){
				currentState = StateHandler.Finished;
				Request.fireCallback();
			}
			break;
		case StateHandler.Idle:
            if (Request != null)
            {
                currentState = StateHandler.Running;
                Request.execute();
            }
			break;
		}

	}
}
