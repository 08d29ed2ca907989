/*
 * Lets a saved-layout transform follow its layout only while InGame is true and otherwise hold the
 * local position it had on Awake.
 */
using UnityEngine;

public class InGameLayoutTransform : UISavedLayoutTransform{

	private bool inGame;
	private Vector3 startingPosition = Vector3.zero;
	
	public bool InGame {
		get {return inGame;}
		set {
			inGame = value;
			// Every assignment, even of the same value, calls OnLayoutChanged.
			OnLayoutChanged();
		}
	}

	protected override void Awake()
	{
		UnityEngine.Debug.Log(this.transform.localPosition);
		// Captured before base.Awake runs, so any move made there is not recorded.
		startingPosition = this.transform.localPosition;
		base.Awake();
	}
	
	protected override void Reposition (UISavedLayoutType layout) {
		//overrides.
		GameLayoutChange(layout);
	}
	
	public void GameLayoutChange(UISavedLayoutType layout){
		
		if(InGame){
			base.Reposition(layout);
		}else{
			this.transform.localPosition = startingPosition;
		}
	}
	
}
