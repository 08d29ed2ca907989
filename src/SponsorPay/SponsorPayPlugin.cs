/*
 * Declares SponsorPay response data types and a SponsorPayPlugin component whose initialization,
 * fetch, start and SDK callback methods have empty bodies. Fetching reports a static flag that
 * nothing here sets, and Instance always returns null, so callers that go through Instance get
 * null and must check for it.
 */
using UnityEngine;
using MiniJSON;
using System;
using SponsorPay;

namespace SponsorPay
{
	/// <summary>
	/// Adds an error message and an offers flag to the inherited success flag.
	/// </summary>
	public class BrandEngageResponse : AbstractResponse
	{
		
		public string error{ get; set; }
		public bool offersAvailable{ get; set; }
	}

	public class InterstitialResponse : AbstractResponse
	{
		
		public string error{ get; set; }
		public bool adsAvailable{ get; set; }
	}

	public class InterstitialAdStatus : AbstractResponse
	{
		
		public string error{ get; set; }
		public string closeReason{ get; set; }
	}

	/// <summary>
	/// Pairs a RequestError with the coin transaction it belongs to.
	/// </summary>
	public class VCSResponse : AbstractResponse
	{
		
		public RequestError error{ get; set; }
		public DeltaOfCoins transaction{ get; set; }
	}

	/// <summary>
	/// Holds the ltid string together with the coin change as a double.
	/// </summary>
	public class DeltaOfCoins
	{
		
		public string ltid{ get; set; }

		public double deltaOfCoins{ get; set; }
	}

	/// <summary>
	/// Base class that supplies the success flag to all four response types.
	/// </summary>
	public class AbstractResponse
	{
		
		public bool success{ get; set; }
	}
}

public class SponsorPayPlugin : SponsorPayPluginMonoBehaviour
{
	
	
	/// <summary>
	/// Nothing in this class assigns the flag, so Fetching returns its default of false.
	/// </summary>
	private static bool fetching;
	private static bool failedToPullOffers;
	
	private static SponsorPayPlugin _instance;
	private static GameObject _objectContainer;
	private static bool initialized;

	public static bool OffersAvailable = false;

	public static bool Fetching() {
		return fetching;
	}

	public void Init() {
		
	}
	
	public void StartBrandEngage()
	{
		
		
	}

	public void Fetch() {
		
		

	}

	private void fetchForVideos() {
		
		
        
	}

	/// <param name="message">Message.</param>
	public void OnNativeExceptionReceivedFromSDK(string message) {
		
	}
	
	/// <param name="offersAvailable">If set to <c>true</c> offers available.</param>
	public void OnSPBrandEngageResponseReceived(bool offersAvailable)
	{

		
	}
	
	/// <param name="message">Message.</param>
	public void OnSPBrandEngageErrorReceived(string message)
	{


	}

	/// <param name="message">Message.</param>
	public void OnMBEResultReceived(string message)
	{
		
		

	}

	/// <param name="deltaOfCoins">Delta of coins.</param>
	/// <param name="lastTransactionId">Last transaction identifier.</param>
	public void OnSPDeltaOfCoinsReceived(double deltaOfCoins, string lastTransactionId)
	{
		


	}

	/// <param name="error">Error.</param>
	public void OnSPDeltaOfCoinsRequestFailed(SponsorPay.RequestError error)
	{
		
	}
	
	/// <param name="action">Action.</param>
	public void SubscribeToDownload( Action<bool> action ) {

		
	}
	
	public void OnLevelWasLoaded() {
		
	}
	
	
	public void Awake() {
    }
	
	/// <summary>
	/// Always null; any caller must check for null before using the result.
	/// </summary>
	public static SponsorPayPlugin Instance{
		get {
			return null;
		}
		
	}
	
}
