/*
 * Reports errors of the client to the log.
 */
using System;
using UnityEngine;

namespace pririto.storage
{
	public class D
	{
		public static void LogClientError(string message, Exception e = null)
		{
			Debug.LogError("Client error: " + message + (e == null ? string.Empty : " " + e));
		}
	}
}
