/*
 * The game's settings: store and third-party keys looked up by name, the game server's address
 * (127.0.0.1 on the port in SOLITAIRE_SERVER_PORT, 5080 by default), the support addresses, and
 * the texts and links used to share the game. Third-party ids are left empty.
 */
using System;
using System.Collections.Generic;

public class AppConfig
{
	public class Build
	{
		public string appName;
	}

	public string gameName = "Solitaire";
	public string gamePathName = "Solitaire";
	public Build Free_Android = new Build() { appName = "Solitaire" };

	public string facebook_app_id = string.Empty;
	public string APPLOVIN_SDK_KEY = string.Empty;

	public string supportEmail = "support@game.com";

	public string recommenderUrl = "http://cdn.example/solitaire";
	public string facebookRecommenderUrl = "http://cdn.example/solitaire?ref=facebook";
	public string facebookViralText = "Come play Solitaire with me!";
	public string smsViralText = "Come play Solitaire with me!";
	public string emailSubjectViralText = "Play Solitaire with me";
	public string emailBodyViralText = "I am playing Solitaire. Come and join me!";
	public string pinterestViralText = "Playing Solitaire!";
	public string pinterestViralImage = "viral/image?network=pinterest";
	public string twitterViralImage = "viral/image?network=twitter";

	private Dictionary<string, string> keys = new Dictionary<string, string>() {
		{ "googlePlayKey", string.Empty },
		{ "chartboostAppId", string.Empty },
		{ "chartboostAppSignature", string.Empty },
		{ "amazonApplicationKey", string.Empty },
		{ "packageName", "com.example.solitaire" },
		{ "marketUrl", "market://details?id=com.example.solitaire" },
		{ "noAdsUpgrade", "solitaire_no_ads" },
	};

	public string Key(string name)
	{
		return keys.ContainsKey(name) ? keys[name] : null;
	}

	public string GetServerURL()
	{
		string port = Environment.GetEnvironmentVariable("SOLITAIRE_SERVER_PORT");
		return "http://127.0.0.1:" + (string.IsNullOrEmpty(port) ? "5080" : port) + "/";
	}

	// Players who have paid get the VIP address from the knobs.
	public string GetSupportEmail(int totalPurchase)
	{
		return totalPurchase > 0 ? App.Storage.getKnobs().getVipEmailAddress() : supportEmail;
	}
}
