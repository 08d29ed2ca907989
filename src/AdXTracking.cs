#if !(UNITY_EDITOR)
#endif
using System.Collections.Generic;
using UnityEngine;
using PlayerManagement;

/*
 * 
 * Documentation:
 * http://www.abtracking.com/Doc/US/UnitySDK/UnitySDK.html
 * 
 */
public class AdXTracking : Tracker
{
	
	private string clientId;
	private static AndroidJavaObject plugin;
	private string currency = "USD";
	
	public AdXTracking(string clientId) {
		this.clientId = clientId;
	}
	
	private static void SendAdXEvent(string clientID, string eventname, string valuestr, string currency) 
	{

		if(Application.platform == RuntimePlatform.Android) {
			// Get static instances of Adx java classes
			AndroidJavaClass gClass = new AndroidJavaClass("com.pririto.plugins.AdxPlugin");
			plugin = gClass.CallStatic<AndroidJavaObject>("instance");
			if(plugin == null) {
				return;
           	}
			// Send Adx event
			plugin.Call("sendEvent", eventname, valuestr, currency);
				
		}	
	}
	
	public void getReferral()
	{
		if(Application.platform == RuntimePlatform.Android) {
			// Get static instances of Adx java classes
			AndroidJavaClass gClass = new AndroidJavaClass("com.pririto.plugins.AdxPlugin");
			plugin = gClass.CallStatic<AndroidJavaObject>("instance");
			if(plugin == null) {
				return;
           	}
			// Request the referral
			plugin.Call("getReferral");
				
		}		
	}
	
	public override void trackEvent(string eventName, string propertyName, string propertyValue)
	{	
		Log("AdXTracking: Tracking " + eventName + " : " + propertyValue);
		SendAdXEvent(clientId, eventName, propertyValue, currency);
	}
	
	public override void increment(string eventName, string eventValue)
	{
	}
	
	public override void peopleIncrement(string eventName, string eventValue)
	{
	}
	
	public override void trackCharge(string quantity, Dictionary<string, object> data) 
	{
	}
	
	public override void trackEvent(string eventName, Dictionary<string,object> data)
	{
	}
	
	public override void peopleProperty(string propertyName, string propertyValue) 
	{
	}
	
	public override void superProperty(string propertyName, string propertyValue) 
	{
	}
	
	public override void identify(string id) 
	{
	}
}
