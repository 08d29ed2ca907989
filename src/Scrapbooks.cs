/*
 * Picks one of several remote scrapbook bundles on Start and has the Scrapbook load its atlas.
 */
using UnityEngine;
using System.Collections;

public class Scrapbooks : MonoBehaviour {
	
	public Scrapbook scrapbook;
	
	//paths for asset bundles, fetched over https
	string[] urls = new string[] {
		"https://cdn.example/assets/scrapbook1.unity3d",
		"https://cdn.example/assets/scrapbook2.unity3d",
		"https://cdn.example/assets/scrapbook3.unity3d",
		"https://cdn.example/assets/scrapbook4.unity3d",
		"https://cdn.example/assets/scrapbook5.unity3d",
		"https://cdn.example/assets/scrapbook6.unity3d",
		"https://cdn.example/assets/scrapbook7.unity3d",
	};
	
	public void Start() {
		// Every entry uses version 1, so the cache copy of a bundle is reused once it has been
		// stored.
		scrapbook.loadRemoteAtlas(urls[ RandomSet.singleInRange(0, urls.Length-1) ], 1);
	}
	
	public IEnumerator downloadScrapbooks() {
		
		WWW getter = new WWW("https://stg.example/unitybundles/scrapbook2.unity3d");
		yield return getter;
	}
}
