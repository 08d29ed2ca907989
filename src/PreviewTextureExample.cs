/*
 * Applies the texture preview once to a Texture field with the default expiry, and once to a URL
 * string with a 60-second expiry.
 */
using UnityEngine;

public class PreviewTextureExample : MonoBehaviour {

	[PreviewTexture()]
	public	Texture hoge;
	
	[PreviewTexture(60)]
	public	string textureURL = "https://www.hogehoge.com/image.png";
}
