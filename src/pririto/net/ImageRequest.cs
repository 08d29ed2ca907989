/*
 * Fetches a remote picture into the local image cache (a file named localName under
 * persistentDataPath) and hands it to onLoaded as a Texture2D, null when it could not be had. With
 * loadLocal a picture that is cached already is read at once into imageTexture and nothing is
 * fetched. The downloads run on LoadRemoteResource. ImageInLocal tells whether a picture is cached;
 * LoadLocally reads one.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

namespace pririto.net
{
	public class ImageRequest
	{
		public Texture2D imageTexture;

		private string url;
		private string localName;
		private Action<Texture2D> onLoaded;

		public ImageRequest(string url, string localName, Action<Texture2D> onLoaded, bool localize = false, bool saveToServer = false, bool loadLocal = false)
		{
			this.url = url;
			this.localName = localName;
			this.onLoaded = onLoaded;

			if (loadLocal && ImageInLocal(localName))
				imageTexture = LoadLocally(url, localName);
			else
				LoadRemoteResource.Instance.StartCoroutine(Download());
		}

		private IEnumerator Download()
		{
			WWW www = new WWW(url);
			yield return www;

			Texture2D texture = new Texture2D(2, 2);
			if (string.IsNullOrEmpty(www.error) && texture.LoadImage(www.bytes))
			{
				File.WriteAllBytes(LocalPath(localName), www.bytes);
				imageTexture = texture;
			}

			if (onLoaded != null)
				onLoaded(imageTexture);
		}

		public static bool ImageInLocal(string localName)
		{
			return File.Exists(LocalPath(localName));
		}

		public static Texture2D LoadLocally(string url, string localName)
		{
			if (!ImageInLocal(localName))
				return null;

			Texture2D texture = new Texture2D(2, 2);
			texture.LoadImage(File.ReadAllBytes(LocalPath(localName)));
			return texture;
		}

		private static string LocalPath(string localName)
		{
			return Path.Combine(Application.persistentDataPath, localName);
		}
	}
}
