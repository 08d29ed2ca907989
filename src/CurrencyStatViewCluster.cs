using UnityEngine;

public class CurrencyStatViewCluster : MonoBehaviour
{
	
	[System.Serializable]
	public class UISetup
	{
		// We don't need to set this up in the scene file because CurrencyStatView 
		//  doesn't have any statically placed instances in the file
		private CurrencyStatView currencyStatViewPrefab;
	}

	[SerializeField] private UISetup UI;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	private void CreateStats()
	{
		
	}
}
