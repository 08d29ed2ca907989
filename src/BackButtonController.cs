using System.Collections.Generic;
using UnityEngine;
using System;

public class BackButtonController : MonoSingletonSelfGenerating<BackButtonController> {

	private List<Type> buttons;

	private void Awake(){
		DontDestroyOnLoad(gameObject);
	}

	// Use this for initialization
	void Start () {
		// Button types in order of priority
		buttons = new List<Type> {typeof(QuitConfirmButton),typeof(LoadSceneButton)};
	}
	
	// Update is called once per frame
	void Update () {
		if(backButtonPressed()) {
			triggerTask();
		}
	}

	bool backButtonPressed() {
		return (Input.GetKeyUp(KeyCode.Escape));
	}

	void triggerTask() {

		// Ignore if nothing to trigger (prevents null errors - all apps should handle this already)
		if(buttons == null || buttons.Count <= 0) return;

		// Are we in a game - end game
		if (Solitaire.Instance) {
			if(Solitaire.Instance.playing == Solitaire.PlayState.PLAYING) {
				Solitaire.Instance.finishGame();
				return;
			} else if (Solitaire.Instance.playing == Solitaire.PlayState.AUTO_COMPLETE) {
				return;
			}
		}

		// Are there any active (enabled) exit buttons on the stack - trigger it
		foreach(Type buttonClass in buttons) {

			var searchComponent = FindObjectOfType(buttonClass) as Component;

			// Got it so hit up the action and close the app (found in order of buttons list)
			if(searchComponent != null) {
				GameObject buttonObject = searchComponent.gameObject;

				// Check if enabled first - if it is return - otherwise keep searching buttons for one that is enabled
				UIButton buttonControl = buttonObject.GetComponent<UIButton>();
				if(buttonControl != null) {
					if(!buttonControl.isEnabled) {
						continue;
					}
				}

				// If enabled use send message to make it to the EventDelegate
				buttonObject.SendMessage("OnClick");

				// Only want one per execution - if it exists then we are done
				return;
			}

		}

	}

}
