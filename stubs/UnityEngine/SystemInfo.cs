// Stand-in for UnityEngine.SystemInfo: facts about this machine, read from .NET.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public static class SystemInfo
	{
		public static string deviceModel { get { return Environment.MachineName; } }
		public static string operatingSystem { get { return Environment.OSVersion.VersionString; } }
		public static string deviceUniqueIdentifier
		{
			// A machine-name hash, not Unity's device identifier.
			get { return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); }
		}
	}
}
