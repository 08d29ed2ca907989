/*
 * The game's REST client for its server at App.Config.GetServerURL(). DoGet, DoPost and DoPut queue a
 * JsonRequest; the requests go out one at a time, each driven by a NetworkThreadingHandler that calls
 * Dequeue when it is done, which starts the next. A PUT goes as a POST naming the method in its body.
 * Callbacks get the method and the decoded reply, or null when the server did not answer. Reachable is
 * false after a request got no answer and true again after one that did.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using pririto.net;

public class ApiRequester
{
	private const int DEFAULT_TIMEOUT = 10;

	private Queue<JsonRequest> queue = new Queue<JsonRequest>();
	private bool reachable = true;

	public bool Reachable()
	{
		return reachable;
	}

	public void DoGet(string method, Action<string, Dictionary<string, object>> callback, bool destroy = false, bool silent = false)
	{
		Enqueue(method, null, callback, DEFAULT_TIMEOUT, destroy, silent);
	}

	public void DoPost(string method, Dictionary<string, object> args, Action<string, Dictionary<string, object>> callback, int timeout = DEFAULT_TIMEOUT, bool destroy = false, bool silent = false)
	{
		Enqueue(method, args, callback, timeout, destroy, silent);
	}

	public void DoPut(string method, Dictionary<string, object> args, Action<string, Dictionary<string, object>> callback, int timeout = DEFAULT_TIMEOUT, bool destroy = false, bool silent = false)
	{
		args["_method"] = "PUT";
		Enqueue(method, args, callback, timeout, destroy, silent);
	}

	public void Dequeue()
	{
		queue.Dequeue();
		if (queue.Count > 0)
			Run(queue.Peek());
	}

	private void Enqueue(string method, Dictionary<string, object> args, Action<string, Dictionary<string, object>> callback, int timeout, bool destroy, bool silent)
	{
		string url = App.Config.GetServerURL().TrimEnd('/');
		queue.Enqueue(new JsonRequest(url, method, args, delegate(string m, Dictionary<string, object> response) {
			reachable = response != null;
			if (callback != null)
				callback(m, response);
		}, timeout, destroy, silent));

		if (queue.Count == 1)
			Run(queue.Peek());
	}

	private void Run(JsonRequest request)
	{
		GameObject handler = new GameObject("NetworkThreadingHandler");
		handler.AddComponent<NetworkThreadingHandler>().Request = request;
	}
}
