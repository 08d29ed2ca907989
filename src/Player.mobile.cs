/*
 * Holds the local player's profile (credits, experience, level, purchase totals, VIP points and
 * assorted counters), persists it through PlayerPrefs and merges it with server data. Initialize
 * calls Load, which either reads the stored profile or builds a fresh one, then creates
 * PlayerProperties and writes everything back through SaveState. UpdateData applies a server
 * dictionary: a few fields are copied directly, properties receives the diff, and
 * ProcessRemainingAttributes compares level and then experience to decide whether TrustServerData
 * overwrites local progress. Encode builds the outgoing dictionary, and credit changes are clamped
 * at zero and raise a read-once flag exposed by JustOOC.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class Player : ScriptableObject
{
	/// <summary>
	/// PlayerPrefs marker written by ConvertVIPLevel; once it exists, LoadFromLocal reads stored
	/// vipPoints instead of converting from total_purchased again.
	/// </summary>
	private const string converted_vip_level = "p_cvipl";

	public string id;
	public string uuid;
	public string support;

	/// <summary>
	/// SetCredits and AddCredits clamp this at zero, while load and server paths assign it
	/// directly.
	/// </summary>
	private decimal _credits;

	[SerializeField]
	private decimal _experience;

	public DateTime created_at;
	public string playerBucket;

	public int clientCreated;
	public int level;
	public int no_ads;

	[SerializeField]
	private int lifetimePlays;
	public int bonuses_collected;
	public string linkCode;
	private string email;

	private Dictionary<string, string> network_promo;

	public float total_purchased;
	private int num_purchase;
	private float lastPurchasePrice;
	private int adsCount;

	/// <summary>
	/// Set whenever credits fall below the minimum bet; cleared only by reading JustOOC.
	/// </summary>
	private bool justOOC;

	private bool receivedHDAward;
	
	private int vipPoints;

	/// <summary>
	/// A stored value of 1 or more tells Load that a saved profile exists; Save writes
	/// clientCreated under this same key, and CreateNewPlayer sets that field to 1.
	/// </summary>
	private string key_created = "player_client_created";

	public DateTime		last_daily_credits	= DateTime.MinValue;
	/// <summary>
	/// Defaults to 172800 seconds, which is two days, before the object is created.
	/// </summary>
	public DateTime		last_purchase		= DateTime.UtcNow.AddSeconds(-172800);
	public string		max_item_purchased	= " ";
	public Dictionary<string, decimal> playerStats = new Dictionary<string, decimal>();

	[SerializeField]
	private PlayerProperties properties;

	// used by the Social Utils for new user
	public bool isNew = true;

	public Player()
	{}

	void OnEnable()
	{
		// keep this here so that all platforms' singleton instances will be destroyed and recreated when scripts compiled on screen resize
	}
	
	/// <summary>
	/// Must run before UpdateData, Encode or SaveState, because Load is where properties is
	/// assigned and those methods dereference it.
	/// </summary>
	public void Initialize ()
	{
		Load();
	}

	/// <summary>
	/// A failure in properties.Save is logged and does not stop the final PlayerPrefs.Save, so the
	/// player fields written by Save are still flushed.
	/// </summary>
	public void SaveState()
	{
		Save();

		try {
			properties.Save();
		} catch(Exception e) {
			Debug.LogError("Player :: WARNING exception while saving player properties : "+e.ToString()+", "+e.StackTrace);
		}

		PlayerPrefs.Save();
	}

	public void UpdateData (IDictionary	diff)
	{
		// The server id is accepted only while id still holds the " " placeholder set by
		// CreateNewPlayer, so a real id is never replaced.
		if (diff.Contains("id") && id == " ") {
			id = diff["id"].ToString();
		}

		if (diff.Contains("support")) {
			support = diff["support"].ToString();
		}
		
		if (diff.Contains("link_code")) {
			linkCode = diff["link_code"].ToString();
		}

		// Seeded only once, while the field is still at DateTime.MinValue; if the server has no
		// value, it becomes 86400 seconds (24 hours) ago.
		if (last_daily_credits == DateTime.MinValue) {
			if (diff.Contains("last_daily_credits")) {
				diff["last_daily_credits"].ToString().TryParseDate(out last_daily_credits);
			}
			else {
				last_daily_credits = DateTime.UtcNow.AddSeconds(-86400);
			}
		}

		properties.UpdateData(diff);

		// Runs after properties has taken the diff; the Save below persists whatever was applied.
		ProcessRemainingAttributes(diff);

		Save();
	}

	public void SetCredits (decimal amount)
	{
		// For example, SetCredits(-50) stores 0, and if Economy.getBet(0) is 100 the flag is
		// raised; the flag is never cleared here.
		_credits = boundValue(amount);

		
		if (_credits < GetMinimumBet()) {
			justOOC = true;
		}
	}


	/// <summary>
	/// Widens to decimal and follows the decimal overload; with 30 credits, AddCredits(-40) gives
	/// -10, which is stored as 0.
	/// </summary>
	public void AddCredits (int amount)
	{
		decimal creditsSum = _credits + (decimal)amount;
		_credits = boundValue(creditsSum);

		if (_credits < GetMinimumBet()) {
			justOOC = true;
		}
	}

	public void AddCredits (decimal amount)
	{
		decimal creditsSum = _credits + amount;
		_credits = boundValue(creditsSum);

		if (_credits < GetMinimumBet()) {
			justOOC = true;
		}
	}

	/// <summary>
	/// Only a lower bound exists: negatives become 0 and any other value passes through unchanged.
	/// </summary>
	public decimal boundValue(decimal value)
	{
		if (value < 0)
			return 0;
		return value;
	}

	public decimal GetMinimumBet()
	{
		return (decimal)Economy.getBet(0);
	}

	/// <summary>
	/// Experience and total purchase are sent as strings under the keys that
	/// ProcessRemainingAttributes and TrustServerData read back. Country is added only when
	/// non-empty, free_item only when the local flag key exists, and properties appends its own
	/// entries to the same dictionary by ref.
	/// </summary>
	public Dictionary<string, object> Encode ()
	{
		Dictionary<string, object> encoded = new Dictionary<string, object>();
		
		encoded.Add("level", 			level);
		encoded.Add("experience_bind", 	experience.ToString());
		encoded.Add("credits", 			credits);
		encoded.Add("no_ads",			no_ads);
		encoded.Add("total_purchase",	TotalPurchase.ToString());
		encoded.Add("total_winnings",	PlayerPrefs.GetInt("total_winnings", 0));
		encoded.Add("lifetime_plays",	lifetimePlays);
		encoded.Add("google_ad_id",		DeviceIdPlugin.GetGoogleAdId());
		encoded.Add("client_version",	DeviceIdPlugin.GetClientVersion());

		if (DeviceIdPlugin.GetCountry() != string.Empty) {
			encoded.Add("country",			DeviceIdPlugin.GetCountry());
		}

		encoded.Add("email",			Email);
		encoded.Add("last_daily_credits", last_daily_credits);
		encoded.Add("vip_points",		vipPoints);
		if(PlayerPrefs.HasKey("player_got_free_item"))
			encoded.Add("free_item",		1);

		properties.Encode(ref encoded);
		
		return encoded;
	}

	public object GetDeviceProperties ()
	{
		Dictionary<string, object> deviceProperties = new Dictionary<string, object>();
		
		deviceProperties.Add("mac", DeviceProperties.MacAddress);
		deviceProperties.Add("model", DeviceProperties.DeviceModel);
		deviceProperties.Add("os", DeviceProperties.OSVersion);
		deviceProperties.Add("language", DeviceProperties.LanguageCode);
		deviceProperties.Add("platform", DeviceProperties.Platform);	
		deviceProperties.Add("idfa", DeviceProperties.Idfa);
		string notificationToken = DeviceProperties.notificationToken;
		// The token is omitted entirely rather than sent empty.
		if (!string.IsNullOrEmpty(notificationToken)) {
			deviceProperties.Add("notification_token", notificationToken);
		}
		return deviceProperties;
	}

	private string createNewUserId ()
	{
		return DeviceIdPlugin.GetDeviceId();
	}

	private string ParseUUID()
	{
		string storedUuid = PlayerPrefs.GetString("player_uuid");

		return storedUuid;
	}

	/// <summary>
	/// Save stores credits as a string; if that string cannot be parsed, the method falls back to
	/// reading an int under the same key, defaulting to 0.
	/// </summary>
	private decimal ParseCredits ()
	{
		decimal credits = 0;
		
		try {
			credits = decimal.Parse(PlayerPrefs.GetString("player_credits"));
		}
		catch (System.Exception) {
			credits = decimal.Parse(PlayerPrefs.GetInt("player_credits", 0).ToString());
		}

		return credits;
	}

	private decimal ParseExperience ()
	{
		decimal experience = 0;
		
		try {
			experience = decimal.Parse(PlayerPrefs.GetString("player_experience"));
		}
		catch (System.Exception) {
			experience = decimal.Parse(PlayerPrefs.GetInt("player_experience", 0).ToString());
		}
		
		return experience;
	}

	/// <summary>
	/// Replaces the whole dictionary, converting each JSON value to decimal through its string
	/// form, so a non-numeric value throws.
	/// </summary>
	private void ParsePlayerStats (IDictionary definition)
	{
		playerStats = new Dictionary<string, decimal>();

		foreach (KeyValuePair<string, object> entry in definition as Dictionary<string, object>) {
			playerStats.Add(entry.Key, decimal.Parse(entry.Value.ToString()));
		}
	}

	private void ParseNetworkPromo(IDictionary objects)
	{
		network_promo = new Dictionary<string, string>();

		foreach (KeyValuePair<string, object> entry in objects as Dictionary<string, object>) {
			network_promo.Add(entry.Key, entry.Value.ToString());
		}
	}

	/// <summary>
	/// Properties are created only after the profile has been loaded or built, and SaveState runs
	/// at once, so a new player's created flag is persisted straight away.
	/// </summary>
	void Load()
	{
		bool isNewPlayer = false;

		if (PlayerPrefs.GetInt(key_created, 0) >= 1) {
			LoadFromLocal();
		}
		else {
			CreateNewPlayer();

			isNewPlayer = true;
		}

		CreateCustomProperties(isNewPlayer);

		SaveState();
	}

	void ProcessRemainingAttributes (IDictionary diff)
	{
		// Nothing happens without a level in the diff. A forced update is applied once and the
		// flag is consumed. Otherwise a higher level wins, and on equal levels a higher experience
		// wins. For example, local level 5 with 200 experience loses to server level 5 with 350,
		// while server level 4 is ignored. A full tie applies nothing.
		if (!diff.Contains("level")) {
			return;
		}

		if (forceUpdateFromServer) {
			forceUpdateFromServer = false;

			TrustServerData(diff);

			return;
		}

		int level = int.Parse(diff["level"].ToString());

		if (this.level > level) {
			return;
		}

		if (this.level < level) {
			TrustServerData(diff);

			return;
		}

		// A missing experience_bind counts as 0, so local progress with any positive experience is
		// kept.
		decimal experience = 0;

		if (diff.Contains("experience_bind")) {
			experience = decimal.Parse(diff["experience_bind"].ToString());
		}

		if (this.experience > experience) {
			return;
		}

		if (this.experience < experience) {
			TrustServerData(diff);

			return;
		}
	}

	/// <summary>
	/// Level, credits, experience and total_winnings are overwritten from the server, while total
	/// purchase and lifetime plays are only ever raised. The method ends with SaveState, so the
	/// result is persisted and properties is saved too.
	/// </summary>
	private void TrustServerData(IDictionary	diff)
	{
		int totalWinnings = diff["total_winnings"] != null ? int.Parse(diff["total_winnings"].ToString()) : PlayerPrefs.GetInt("total_winnings", 0);
		PlayerPrefs.SetInt("total_winnings", totalWinnings);

		level 				= diff["level"] 				!= null ? int.Parse(diff["level"].ToString()) 							: level;
		Economy.setLevel(level);
		_credits 			= diff["credits"] 				!= null ? decimal.Parse(diff["credits"].ToString(), System.Globalization.NumberStyles.Any) 					: _credits;
		
		decimal exp = 0;
		if (diff.Contains("experience_bind")) {
			exp = decimal.Parse (diff["experience_bind"].ToString (), System.Globalization.NumberStyles.Any);
		}
		else {
			// Falls back to the integer "experience" key, and otherwise keeps the current value.
			exp = diff.Contains("experience") ? int.Parse(diff["experience"].ToString()) : experience;
		}
		experience = exp;

		if (diff["total_purchase"] != null) {
			float totalPurchased = float.Parse(diff["total_purchase"].ToString());

			if (totalPurchased > TotalPurchase) {
				TotalPurchase = totalPurchased;
			}
		}

		// A missing count is treated as 0, which never beats the local value.
		int totalPlays = diff.Contains("lifetime_plays") ? int.Parse(diff["lifetime_plays"].ToString()) : 0;

		if (totalPlays > lifetimePlays) {
			lifetimePlays = totalPlays;
		}

		if (diff.Contains("free_item")) {
			PlayerPrefs.SetInt("player_got_free_item", 1);
		}

		if (diff.Contains("no_ads")) {
			int islandaLaDistractie = int.Parse(diff["no_ads"].ToString());
			
			// Only values above 1 are taken, so a server value of 0 or 1 leaves the local no_ads
			// unchanged.
			if (islandaLaDistractie > 1) {
				no_ads = islandaLaDistractie;
			}
		}

		if (diff.Contains("vip_points")) {
			vipPoints = int.Parse(diff["vip_points"].ToString());
		}

		// Calls Update here, not UpdateData as the normal merge path does.
		properties.Update(diff);

		SaveState();
	}

	void CreateNewPlayer ()
	{
		// The " " id and the zeroed support and link codes act as placeholders until server data
		// arrives.
		id 					= " ";
		Economy.setLevel(1);
		uuid 				= createNewUserId();
		support 			= "00-00-00";
		
		_credits 			= System.Convert.ToInt64(Economy.initialCredits);
		experience 			= 0;
		created_at 			= DateTime.UtcNow;
		
		// Random.Range with ints excludes 11, so it draws 1 to 10: values 1 to 5 give "A" and 6 to
		// 10 give "B", an even split.
		playerBucket		= UnityEngine.Random.Range(1, 11) < 6 ? "A" : "B";
		last_daily_credits	= DateTime.MinValue;
		clientCreated 		= 1;
		level 				= 1;
		no_ads				= 1;
		lifetimePlays		= 0;
		bonuses_collected	= 0;
		linkCode			= "000000";
		email				= string.Empty;
		
		last_purchase		= DateTime.UtcNow.AddSeconds(-172800);
		max_item_purchased	= " ";
		total_purchased		= 0;
		num_purchase		= 0;
		lastPurchasePrice	= 0;
		playerStats			= new Dictionary<string, decimal>();
		vipPoints			= 0;
		
		isNew				= true;
		network_promo		= new Dictionary<string, string>();
	}

	void CreateCustomProperties (bool isPlayerNew)
	{
		properties = new PlayerProperties(isPlayerNew);
	}

	void LoadFromLocal ()
	{
		id 					= PlayerPrefs.GetString("player_id");
		uuid 				= ParseUUID();
		support 			= PlayerPrefs.GetString("player_support", "00-00-00");
		_credits			= ParseCredits();
		experience			= ParseExperience();
		PlayerPrefs.GetString("player_created_at").TryParseDate(out created_at);
		
		
		// A stored bucket is kept; a random one is drawn only when none is saved.
		playerBucket		= PlayerPrefs.GetString("player_bucket", (UnityEngine.Random.Range(1, 11) < 6 ? "A" : "B"));
		PlayerPrefs.GetString("player_last_daily_credits").TryParseDate(out last_daily_credits);
		clientCreated 		= PlayerPrefs.GetInt("player_client_created");
		level 				= PlayerPrefs.GetInt("player_level");
		no_ads				= PlayerPrefs.GetInt("player_no_ads", 1);
		lifetimePlays		= PlayerPrefs.GetInt("player_lifetime_plays", 0);
		bonuses_collected	= PlayerPrefs.GetInt("player_bonuses_collected", 0);
		linkCode			= PlayerPrefs.GetString("player_link_code", "000000");	
		email				= PlayerPrefs.GetString("player_email", string.Empty);
		
		// Reads back the string that Save writes with DateTime.ToString().
		last_purchase		= DateTime.Parse(PlayerPrefs.GetString("player_last_purchase"));
		max_item_purchased	= PlayerPrefs.GetString("player_max_item_purchased");
		total_purchased		= PlayerPrefs.GetFloat("player_total_purchased", 0f);
		num_purchase		= PlayerPrefs.GetInt("player_num_purchase", 0);
		lastPurchasePrice	= PlayerPrefs.GetFloat("player_last_purchase_price", 0f);

		ParsePlayerStats(MiniJSON.Json.Deserialize(PlayerPrefs.GetString("player_stats", "{}")) as IDictionary);
		ParseNetworkPromo(MiniJSON.Json.Deserialize(PlayerPrefs.GetString("player_network_promo", "{}")) as IDictionary);		

		adsCount			= PlayerPrefs.GetInt("player_ads_count", 0);

        // Stored points are loaded when either key exists; otherwise they are derived from
        // total_purchased.
        if(PlayerPrefs.HasKey(converted_vip_level) || PlayerPrefs.HasKey("player_vip_points"))
			vipPoints			= PlayerPrefs.GetInt("player_vip_points", 0);
		else
			ConvertVIPLevel();
		
		isNew				= false;

		// Returning players have these two tips marked as shown.
		PlayerPrefs.SetInt("outOfFlip_tip", 1);
		PlayerPrefs.SetInt("freeAce_tip", 1);

		// make sure it's updated
		Economy.setLevel(level);
	}
	
	/// <summary>
	/// Dates are written in the sortable "s" format and read back through TryParseDate. The method
	/// also flushes PlayerPrefs and calls CurrencyMode.storeData on each call.
	/// </summary>
	void Save ()
	{
		PlayerPrefs.SetString("player_id",						id);
		PlayerPrefs.SetString("player_uuid",					uuid);
		PlayerPrefs.SetString("player_support",					support);
		PlayerPrefs.SetString("player_credits",					credits.ToString());
		PlayerPrefs.SetString("player_experience", experience.ToString());
		PlayerPrefs.SetString("player_created_at",				created_at.ToString("s"));
		PlayerPrefs.SetString("player_bucket",					playerBucket);
		PlayerPrefs.SetString("player_last_daily_credits",		last_daily_credits.ToString("s"));
		PlayerPrefs.SetString("player_link_code",				linkCode);
		PlayerPrefs.SetString("player_email",					email);
		
		PlayerPrefs.SetInt("player_client_created",				clientCreated);
		PlayerPrefs.SetInt("player_level",						level);
		PlayerPrefs.SetInt("player_no_ads",						no_ads);
		PlayerPrefs.SetInt("player_lifetime_plays",				lifetimePlays);
		PlayerPrefs.SetInt("player_bonuses_collected",			bonuses_collected);

		PlayerPrefs.SetString("player_last_purchase",			last_purchase.ToString());
		PlayerPrefs.SetString("player_max_item_purchased",		max_item_purchased);
		PlayerPrefs.SetFloat("player_total_purchased",			total_purchased);
		PlayerPrefs.SetInt("player_num_purchase",				num_purchase);
		PlayerPrefs.SetFloat("player_last_purchase_price",		lastPurchasePrice);

		PlayerPrefs.SetString("player_stats",					MiniJSON.Json.Serialize(playerStats));
		PlayerPrefs.SetString ("player_network_promo",			MiniJSON.Json.Serialize (network_promo));
		PlayerPrefs.SetInt("player_ads_count",					adsCount);
		PlayerPrefs.SetInt("player_vip_points",					vipPoints);

		PlayerPrefs.Save();

		CurrencyMode.storeData();
	}

	public decimal credits {
		get {
			return _credits;
		}
	}

	public decimal experience {
		get {
			return _experience;
		}
		set {
			_experience = value;
		}
	}

	public int LifetimePlays {
		get {
			return lifetimePlays;
		}
		set {
			lifetimePlays = value;
		}
	}

	public string MaxItemPurchased {
		get {
			return max_item_purchased;
		}
		set {
			max_item_purchased = value;
		}
	}

	public float TotalPurchase {
		get {
			return total_purchased;
		}
		set {
			total_purchased = value;
		}
	}

	public int NumPurchase {
		get {
			return num_purchase;
		}
		set {
			num_purchase = value;
		}
	}

	public float LastPurchasePrice {
		get {
			return lastPurchasePrice;
		}
		set {
			lastPurchasePrice = value;
		}
	}

	public Dictionary<string, decimal> PLAYER_STATS {
		get {
			return playerStats;
		}
		set {
			playerStats = value;
		}
	}

	public Dictionary<string, string> networkPromo {
		get {
			return network_promo;
		}
	}

	public int AdsCount {
		get {
			return adsCount;
		}
		set {
			adsCount = value;
		}
	}

	/// <summary>
	/// Reading resets the flag, so a second read returns false until credits fall below the minimum
	/// bet again.
	/// </summary>
	public bool JustOOC {
		get {
			bool storedValue = justOOC;

			justOOC = false;

			return storedValue;
		}
	}

	/// <summary>
	/// Read-and-clear: it returns true at most once for each time receivedHDAward is set.
	/// </summary>
	public bool ReceivedHDGift()
	{
		if(receivedHDAward)
		{
			receivedHDAward = false;
			return true;
		}
		return false;
	}

	/// <summary>
	/// A non-empty email reported by the device takes precedence over the stored one; the setter
	/// changes only the stored value.
	/// </summary>
	public string Email {
		get {
			string deviceEmail = DeviceIdPlugin.GetEmail();
			
			if (deviceEmail != null && deviceEmail != string.Empty) {
				return deviceEmail;
			}

			return email;
		}
		set {
			email = value;
		}
	}

	/// <summary>
	/// Consumed by ProcessRemainingAttributes, which clears it before applying server data.
	/// </summary>
	public bool forceUpdateFromServer { get; set; }


	/// <summary>
	/// Maps the old level derived from total_purchased to that tier's req_points, clamping to the
	/// last tier when the level is past the end. For example, with 5 tiers an old level of 7 uses
	/// index 4. The marker key is then written and flushed.
	/// </summary>
	private void ConvertVIPLevel() {
		Debug.LogError("CONVERTING VIP POINTS");
		int deprecatedVIPLevel = VipHandler.GetVIPLevelOld(total_purchased);
		int vipPointsConfigCount = VipEconomy.GetVipConfiguration().Count;
		vipPoints = deprecatedVIPLevel < vipPointsConfigCount ? VipEconomy.GetVipConfiguration()[deprecatedVIPLevel]["req_points"] : VipEconomy.GetVipConfiguration()[vipPointsConfigCount - 1]["req_points"];
		PlayerPrefs.SetInt(converted_vip_level, 1);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Performs the same conversion for any given total but only logs the result and changes no
	/// state.
	/// </summary>
	public void PrintVIPLevelConversion(float totalPurchased) {
		int deprecatedVIPLevel = VipHandler.GetVIPLevelOld(totalPurchased);
		int vipPointsConfigCount = VipEconomy.GetVipConfiguration().Count;
		int myVipPoints = deprecatedVIPLevel < vipPointsConfigCount ? VipEconomy.GetVipConfiguration()[deprecatedVIPLevel]["req_points"] : VipEconomy.GetVipConfiguration()[vipPointsConfigCount - 1]["req_points"];
		Debug.LogError("FAKE User total purchase = " + totalPurchased.ToString("$0.00") + " Converted old vip level " + deprecatedVIPLevel +" to " + myVipPoints + " vip points ~~ new vip level " + VipHandler.Instance.GetVIPLevel(myVipPoints));
	}

	public int VipPonts {
		get {
			return vipPoints;
		}
		set {
			vipPoints = value;
		}
	}

	public PlayerProperties Properties {
		get {
			return properties;
		}
		set {
			properties = value;
		}
	}
}
