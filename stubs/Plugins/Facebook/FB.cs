// Stand-in for the Facebook SDK for Unity (FB, Facebook.*): Init completes, nobody is signed in, and
// Login, API and AppRequest answer through their callback with an error result ("not signed in").
using System;
using System.Collections.Generic;
using UnityEngine;
using Facebook;

public class FB
{
	public static bool IsLoggedIn { get { return false; } }
	public static string UserId { get { return ""; } }

	public static void Init(Action onInitComplete) { if (onInitComplete != null) onInitComplete(); }
	public static void Init(Action onInitComplete, string appId, bool cookie, bool logging, bool status, bool xfbml, bool frictionlessRequests)
	{
		Init(onInitComplete);
	}

	public static void Login(string scope, FacebookDelegate callback) { NotSignedIn(callback); }
	public static void API(string query, HttpMethod method, FacebookDelegate callback = null, Dictionary<string, string> formData = null) { NotSignedIn(callback); }
	public static void AppRequest(string message, string[] to, List<object> filters, string[] excludeIds, int? maxRecipients, string data, string title, FacebookDelegate callback)
	{
		NotSignedIn(callback);
	}

	static void NotSignedIn(FacebookDelegate callback) { if (callback != null) callback(new FBResult(null, "not signed in")); }

	public abstract class CompiledFacebookLoader : MonoBehaviour
	{
		protected virtual IFacebook fb { get { return null; } }
	}

	public abstract class RemoteFacebookLoader : MonoBehaviour
	{
		protected virtual string className { get { return null; } }
	}
}

namespace Facebook
{
	public delegate void FacebookDelegate(FBResult result);

	public enum HttpMethod { GET, POST }

	public class FBResult
	{
		public string Text, Error;
		public FBResult(string text, string error) { Text = text; Error = error; }
	}

	public interface IFacebook { }
	public class AndroidFacebook : MonoBehaviour, IFacebook { }
	public class IOSFacebook : MonoBehaviour, IFacebook { }

	// Gives the SDK's component of type T on its own hidden GameObject, made on first use.
	public static class FBComponentFactory
	{
		static GameObject host;
		public static T GetComponent<T>() where T : MonoBehaviour
		{
			if (!host) { host = new GameObject("FacebookSDK"); UnityEngine.Object.DontDestroyOnLoad(host); }
			T c = host.GetComponent<T>();
			return c != null ? c : host.AddComponent<T>();
		}
	}
}

namespace Facebook.MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json) { return global::MiniJSON.Json.Deserialize(json); }
	}
}
