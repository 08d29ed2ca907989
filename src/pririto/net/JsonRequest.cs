/*
 * One request to the game's server: execute sends the arguments as a JSON body through WWW (a plain
 * GET when there are none); completed turns true once the answer is in or the timeout in seconds has
 * passed; fireCallback logs it when the app logs server traffic and hands the method and the decoded
 * reply, null without an answer, to the callback. Whole numbers come back as int when they fit.
 * Cleanup drops a request nobody waits for any more.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using MiniJSON;

namespace pririto.net
{
	public class JsonRequest : Request
	{
		public bool destroy;

		private Dictionary<string, object> args;
		private Action<string, Dictionary<string, object>> callback;
		private int timeout;
		private bool silent;
		private WWW www;
		private DateTime started;

		public JsonRequest(string url, string method, Dictionary<string, object> args, Action<string, Dictionary<string, object>> callback, int timeout, bool destroy, bool silent)
			: base(url, method, null)
		{
			this.args = args;
			this.callback = callback;
			this.timeout = timeout;
			this.destroy = destroy;
			this.silent = silent;
		}

		public bool completed
		{
			get { return www != null && (www.isDone || (DateTime.UtcNow - started).TotalSeconds > timeout); }
		}

		public void execute()
		{
			started = DateTime.UtcNow;
			if (args == null)
			{
				www = new WWW(getFullUrl());
				return;
			}
			Dictionary<string, string> headers = new Dictionary<string, string>();
			headers.Add("Content-Type", "application/json");
			www = new WWW(getFullUrl(), Encoding.UTF8.GetBytes(Json.Serialize(args)), headers);
		}

		public void fireCallback()
		{
			string text = www.isDone ? www.text : null;
			Dictionary<string, object> response = string.IsNullOrEmpty(text) ? null : Json.Deserialize(text) as Dictionary<string, object>;

			if (!silent && App.Instance != null && App.Instance.LogServer)
				Debug.Log("Server " + getFullUrl() + ": " + (string.IsNullOrEmpty(text) ? (www.isDone ? www.error : "timed out") : text));

			if (callback != null)
				callback(method, response);
		}

		public void Cleanup()
		{
			www = null;
			callback = null;
		}
	}
}
