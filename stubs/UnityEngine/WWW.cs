// Stand-in for UnityEngine.WWW: a real HTTP GET or POST through HttpClient; a coroutine yielding it resumes when it is done.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();
		static readonly List<Task> inFlight = new List<Task>();
		readonly Task task;
		byte[] data = new byte[0];
		string err;

		public WWW(string url) : this(url, null, null) { }
		// With data it is a POST of those bytes, the headers going on the request or its content.
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			HttpRequestMessage req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
			if (postData != null) req.Content = new ByteArrayContent(postData);
			if (headers != null)
				foreach (KeyValuePair<string, string> h in headers)
					if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null) req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
			task = Fetch(req);
			inFlight.Add(task);
		}

		// While requests are out, a frame lasts until one is answered or a frame's time has really passed, as on a device.
		internal static void Pace(float seconds)
		{
			inFlight.RemoveAll(t => t.IsCompleted);
			if (inFlight.Count > 0) Task.WaitAny(inFlight.ToArray(), (int)(seconds * 1000));
		}

		async Task Fetch(HttpRequestMessage req)
		{
			try
			{
				using (HttpResponseMessage r = await client.SendAsync(req))
				{
					data = await r.Content.ReadAsByteArrayAsync();
					if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
			}
			catch (Exception e) { err = e.Message; }
		}

		public bool isDone { get { return task.IsCompleted; } }
		public string error { get { return isDone ? err : null; } }
		public byte[] bytes { get { return isDone ? data : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		// Downloads here are plain bytes, never a built asset bundle, so no bundle can be made of them (as Unity gives null for such data).
		public AssetBundle assetBundle { get { return null; } }

		public void Dispose() { }

		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
		// No cache is kept: the file is downloaded each time.
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
	}
}
