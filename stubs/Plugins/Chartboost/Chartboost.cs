// Stand-in for the Chartboost SDK (ChartboostSDK.*): no ad is ever loaded or shown. Each cache or show
// request answers on the next frame, from the Chartboost component, through didFailToLoadInterstitial.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
	public class Chartboost : MonoBehaviour
	{
		public static Action<CBLocation> didDismissInterstitial, didCloseInterstitial, didClickInterstitial, didCacheInterstitial, didDisplayInterstitial;
		public static Action<CBLocation> didDismissMoreApps, didCloseMoreApps, didClickMoreApps, didCacheMoreApps, didDisplayMoreApps;
		public static Action<CBLocation, CBImpressionError> didFailToLoadInterstitial, didFailToLoadMoreApps;

		static List<CBLocation> requests = new List<CBLocation>();

		public static void cacheInterstitial(CBLocation location) { requests.Add(location); }
		public static void showInterstitial(CBLocation location) { requests.Add(location); }

		void Update()
		{
			CBLocation[] due = requests.ToArray();
			requests.Clear();
			foreach (CBLocation l in due)
			{
				Debug.Log("Chartboost: no interstitial available at " + l);
				if (didFailToLoadInterstitial != null) didFailToLoadInterstitial(l, CBImpressionError.NoAdFound);
			}
		}
	}

	public class CBLocation
	{
		string name;
		CBLocation(string name) { this.name = name; }
		public static CBLocation locationFromName(string name) { return new CBLocation(name); }
		public override string ToString() { return name; }
	}

	public enum CBImpressionError { NoAdFound }

	public static class CBExternal
	{
		/// <summary>
		/// Only logs appId and ignores appSignature; the real SDK starts its session with both.
		/// </summary>
		public static void init(string appId, string appSignature) { Debug.Log("Chartboost: init " + appId); }
		/// <summary>
		/// Empty here; the real SDK uses this name for the object that receives its native
		/// callbacks.
		/// </summary>
		public static void setGameObjectName(string name) { }
	}
}
