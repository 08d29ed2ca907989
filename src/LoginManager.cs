/*
 * Resets the static welcome flag on start, and on a player's first session that is also a new
 * session waits three frames before opening the bonus collect popup if any bonus source has
 * something to give.
 */
using UnityEngine;
using System.Collections;

public class LoginManager : MonoBehaviour {
	public GameObject Carousel;
	public static bool showingWelcome = false;

	void Start(){
		// A static field keeps its value across scene loads, so it is cleared on every Start.
		showingWelcome = false;
		if ( (App.Player.Properties.isFirstSession) && (App.Player.Properties.NewSession) ){
			StartCoroutine("LoginCheck");
		}
	}

	
	IEnumerator LoginCheck(){
		// These three waits delay the bonus check until three frames have finished.
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();

		if( MoreGamesBonusManager.CanCollect || LoginBonus.GetCollectState() || PostLoadCollectBonus.savedTaps > 0 ){
			ConnectionlessPopupManager.EnableWindow<PostLoadCollectBonus>(128, true);
		}
	}



}
