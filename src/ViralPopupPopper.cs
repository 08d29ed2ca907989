/*
 * Editor-only debug keys: Y opens the share popup in pinterest mode, and M grants 100 credits and
 * shows the granted-items window.
 */
using UnityEngine;
using com.pririto.mjs;

public class ViralPopupPopper : MonoBehaviour
{
	[SerializeField] private int facebookLevel = 2;
	[SerializeField] private int pinterestLevel = 6;
	private int GapBetweenShows{
		get{
			// With the default levels this is 6 − 2 = 4.
			return (pinterestLevel - facebookLevel);
		}
	}

	void Start ()
	{
	}
	
	void OnDataReady()
	{
	}
	
	private void CheckVirals()
	{
	}

	void Update()
	{
		if(Application.isEditor && Input.GetKeyUp(KeyCode.Y))
		{
			Debug.LogError("YYYYYYYYYYYYYYYYYYYYY");
			ShareViralPopup.Mode = "pinterest";
			ConnectionlessPopupManager.EnableWindow<ShareViralPopup>(128, true);
		}
		
		if(Application.isEditor && Input.GetKeyUp(KeyCode.M))
		{
			Debug.LogError("MMMMMMMMMMMMMMMMMMM");
			App.Player.AddCredits(100);
			ItemsGrantedWindow.Show("YOU HAVE EARNED", 100);
		}
	}
}
