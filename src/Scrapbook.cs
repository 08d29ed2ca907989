/*
 * Assigns one NGUI atlas to a set of scrap sprites, either from a field or from a downloaded asset
 * bundle. In the editor, ticking loadAtlasNow applies the assigned atlas once.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
public class Scrapbook : MonoBehaviour {
	
    public UIAtlas atlas;
    public bool loadAtlasNow;
	public UISprite[] scraps = new UISprite[8];

	public void init(UIAtlas atlas) {
		this.atlas = atlas;
		foreach (UISprite scrap in scraps) {
			scrap.atlas = atlas;
		}
	}
	
	void LateUpdate() {
		// used in editor mode
        if (!loadAtlasNow) return;
        // Cleared first, so the atlas is applied only once per tick.
        loadAtlasNow = false;
		init(atlas);
    }
	
	public void loadRemoteAtlas(string url, int version = 1) {
		StartCoroutine(downloadRemoteAtlas(url, version));
	}
	
	IEnumerator downloadRemoteAtlas(string url, int version) {

		while (!Caching.ready) yield return null;
		
		// Start a download of the given URL
		WWW getter = WWW.LoadFromCacheOrDownload (url, version);

	    // Wait for download to complete
	    yield return getter;
		
		// On a failed download the current atlas is kept.
		if (getter.error != null || getter.assetBundle == null) {
			getter.Dispose();
			yield break;
		}
		AssetBundle bundle = getter.assetBundle;
	    // Takes the first UIAtlas in the bundle.
	    UIAtlas scrapbookImage = (UIAtlas) bundle.LoadAll(typeof(UIAtlas))[0];
		// Unload(false) releases the bundle but keeps the atlas already loaded from it.
		bundle.Unload(false);
		getter.Dispose();
		init(scrapbookImage);
	}
	
}
