/*
 * Keeps the player on the game's server. RequestDataFlush posts the saved player (Player.Encode with
 * its properties, plus id, uuid and device) to /api/players; the reply's player is merged through
 * Player.UpdateData, its awards join Awards and App.OnServerUpdatedData runs, while no answer posts
 * "OnServerFailed". A flush asked for while one is out follows its reply, unless forced. AddAward
 * lists an award here and on the server; CashOutAward grants a listed award once and strikes it on
 * the server. importProgress takes over the player saved under a support id and link code and posts
 * "OnServerImportResponded", or "OnServerImportFailed" when there is none or no answer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ServerHandler : DefaultHandler
{
	private const string PLAYERS = "/api/players";

	public static List<Award> Awards = new List<Award>();

	private static ServerHandler _instance;

	private bool flushing;
	private bool flushAgain;

	public static ServerHandler Instance
	{
		get
		{
			if (_instance == null) {
				GameObject handler = new GameObject("ServerHandler");
				DontDestroyOnLoad(handler);
				_instance = handler.AddComponent<ServerHandler>();
			}
			return _instance;
		}
	}

	public void RequestDataFlush(bool force = false)
	{
		if (flushing && !force) {
			flushAgain = true;
			return;
		}
		flushing = true;

		Player p = App.Player;
		Dictionary<string, object> data = p.Encode();
		data["id"] = p.id;
		data["uuid"] = p.uuid;
		data["device"] = p.GetDeviceProperties();
		App.ApiRequester.DoPost(PLAYERS, data, OnFlushResponse, 10, false, false);
	}

	private void OnFlushResponse(string method, Dictionary<string, object> response)
	{
		flushing = false;
		if (!UpdateFromServer(response))
			NotificationCenter.DefaultCenter.PostNotification(this, "OnServerFailed");

		if (flushAgain) {
			flushAgain = false;
			RequestDataFlush();
		}
	}

	public void AddAward(Award award)
	{
		Awards.Add(award);

		Dictionary<string, object> data = new Dictionary<string, object>();
		data.Add("id", award.id);
		data.Add("kind", award.kind);
		data.Add("amount", award.amount);
		App.ApiRequester.DoPost(PlayerPath() + "/awards", data, null, 10, false, false);
	}

	public void CashOutAward(string id)
	{
		for (int i = 0; i < Awards.Count; i++) {
			if (Awards[i].id != id)
				continue;

			ConsumableAmountPair reward = AwardController.GeneratePairFromAward(Awards[i]);
			Awards.RemoveAt(i);
			RewardPlayer(reward.Key, reward.Value);
			App.ApiRequester.DoPost(PlayerPath() + "/awards/" + WWW.EscapeURL(id) + "/cash_out", new Dictionary<string, object>(), null, 10, false, false);
			return;
		}
	}

	public void importProgress(string supportId, string linkCode)
	{
		Dictionary<string, object> data = new Dictionary<string, object>();
		data.Add("support_id", supportId);
		data.Add("link_code", linkCode);
		App.ApiRequester.DoPost(PLAYERS + "/import", data, OnImportResponse, 10, false, false);
	}

	private void OnImportResponse(string method, Dictionary<string, object> response)
	{
		if (response != null && response.ContainsKey("player")) {
			App.Player.id = ((IDictionary)response["player"])["id"].ToString();
			App.Player.forceUpdateFromServer = true;
		}
		NotificationCenter.DefaultCenter.PostNotification(this, UpdateFromServer(response) ? "OnServerImportResponded" : "OnServerImportFailed");
	}

	private bool UpdateFromServer(Dictionary<string, object> response)
	{
		if (response == null || !response.ContainsKey("success") || !(bool)response["success"])
			return false;

		App.Player.UpdateData((IDictionary)response["player"]);

		foreach (object entry in (List<object>)response["awards"]) {
			Dictionary<string, object> fields = (Dictionary<string, object>)entry;
			Award award = new Award();
			award.id = fields["id"].ToString();
			award.kind = (string)fields["kind"];
			award.amount = System.Convert.ToDecimal(fields["amount"]);
			if (!Awards.Exists(a => a.id == award.id))
				Awards.Add(award);
		}

		App.Instance.OnServerUpdatedData();
		return true;
	}

	private string PlayerPath()
	{
		return PLAYERS + "/" + WWW.EscapeURL(App.Player.id);
	}
}
