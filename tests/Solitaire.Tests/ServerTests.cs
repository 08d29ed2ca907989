/*
 * Tests the game's server sync against a local game server that each test starts on its own port.
 * The constructor picks a free loopback port and puts it in SOLITAIRE_SERVER_PORT before any test
 * body runs, so anything that reads the variable during the test gets that port. StartServer must
 * run before StartSyncedApp when a test needs replies. Call lets a test read or change server data
 * directly, as the backend would. Dispose stops the server only if it was started, then puts the
 * variable back.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

// Runs each test against its own game server stand-in on a free port, never the default one.
public abstract class ServerAreaTest : EngineTest
{
	/// <summary>
	/// Restored in Dispose; when the variable was unset this is null, and setting null deletes it
	/// again.
	/// </summary>
	readonly string savedPort = Environment.GetEnvironmentVariable("SOLITAIRE_SERVER_PORT");
	readonly GameServer.Server server = new GameServer.Server();
	/// <summary>
	/// Set only by StartServer, so a test that never starts the server, like the offline one, never
	/// has Stop called on it.
	/// </summary>
	bool serverRunning;
	protected readonly int port;

	protected ServerAreaTest()
	{
		// Binding port 0 makes the system pick a free port; the probe is stopped at once so the
		// server can bind that port.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		// Set in the constructor, before any StartApp in a test body.
		Environment.SetEnvironmentVariable("SOLITAIRE_SERVER_PORT", port.ToString());
	}

	protected void StartServer() { server.Start(port); serverRunning = true; }

	public override void Dispose()
	{
		base.Dispose();
		if (serverRunning) server.Stop();
		Environment.SetEnvironmentVariable("SOLITAIRE_SERVER_PORT", savedPort);
	}

	// A call to the stand-in as the backend itself would make it (another device, an award granted).
	protected JsonObject Call(string method, string path, string body)
	{
		using (HttpClient client = new HttpClient())
		{
			HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(method), "http://127.0.0.1:" + port + path);
			// A null body sends no content, and so no JSON content type.
			if (body != null) request.Content = new StringContent(body, Encoding.UTF8, "application/json");
			// Blocks on Send and on Result. The status code is not checked, so any reply body that
			// parses as a JSON object is returned; anything else throws in Parse or AsObject.
			return JsonNode.Parse(client.Send(request).Content.ReadAsStringAsync().Result).AsObject();
		}
	}

	protected static SolitaireApp StartSyncedApp()
	{
		SolitaireApp app = StartApp(0.1f);
		// Fails the test unless the app's first server call finishes within five seconds of player
		// loop.
		Assert.True(PlayerLoop.RunUntil(() => App.initialServerCallDone, 5f));
		return app;
	}
}

public class ServerTests : ServerAreaTest
{
	[Fact]
	public void FlushedPlayerComesBackMergedWithTheServersIds()
	{
		StartServer();
		StartSyncedApp();
		// An app that never reached the server keeps the id " " (see the offline test), so other
		// values show the first call filled in the player.
		Assert.NotEqual(" ", App.Player.id);
		Assert.NotEqual("00-00-00", App.Player.support);

		// Counts OnServerUpdate notifications from here on, so the count of 1 below is this
		// flush's reply.
		Observer notes = Observer.Of("OnServerUpdate");
		App.Player.level = 7;
		App.Player.SetCredits(123456);
		ServerHandler.Instance.RequestDataFlush();
		Assert.True(PlayerLoop.RunUntil(() => notes.count == 1, 5f));

		Assert.Equal(7, App.Player.level);
		Assert.Equal(123456m, App.Player.credits);
		// Reads the server's record through the import route, by the support id and link code the
		// app now holds.
		JsonObject stored = Call("POST", "/api/players/import", "{\"support_id\":\"" + App.Player.support + "\",\"link_code\":\"" + App.Player.linkCode + "\"}");
		Assert.Equal(App.Player.id, (string)stored["player"]["id"]);
		Assert.Equal(7, (int)stored["player"]["level"]);
		// The merged id is also written to PlayerPrefs under player_id.
		Assert.Equal(App.Player.id, PlayerPrefs.GetString("player_id"));
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void AFlushAskedForWhileOneIsOutFollowsItsReply()
	{
		StartServer();
		StartSyncedApp();
		Observer notes = Observer.Of("OnServerUpdate");
		App.Player.level = 3;
		// The second flush is asked for before the first reply arrives. Two updates must follow,
		// and the stored level must be 4, so the second request carried the later value.
		ServerHandler.Instance.RequestDataFlush();
		App.Player.level = 4;
		ServerHandler.Instance.RequestDataFlush();
		Assert.True(PlayerLoop.RunUntil(() => notes.count == 2, 5f));
		// Posting an existing id returns the server's stored record.
		JsonObject stored = Call("POST", "/api/players", "{\"id\":\"" + App.Player.id + "\"}");
		Assert.Equal(4, (int)stored["player"]["level"]);
	}

	// A request marked to drop at a scene change (as club contributions are) is dropped there; the queue goes on with the next.
	[Fact]
	public void ARequestPendingWhenAnotherSceneLoadsIsDroppedAndTheNextIsAnsweredOnce()
	{
		StartServer();
		StartSyncedApp();
		int answers = 0;
		App.ApiRequester.DoPut("/api/clubs/" + App.Player.id, new Dictionary<string, object>(), null, 10, true);
		// One frame lets the PUT go out before the scene changes.
		PlayerLoop.RunFrame();
		Application.LoadLevel("lobby");
		PlayerLoop.RunFrames(3);
		// Queued after the scene load. Counting answers catches a reply that arrives twice as well
		// as one that never arrives.
		App.ApiRequester.DoGet("/api/clubs/" + App.Player.id, (m, r) => answers++);
		PlayerLoop.RunSeconds(3);
		Assert.Equal(1, answers);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void AnAwardFromTheServerIsGrantedOnce()
	{
		StartServer();
		StartSyncedApp();
		// The award is created on the server; the flush below brings it into ServerHandler.Awards.
		Call("POST", "/api/players/" + App.Player.id + "/awards", "{\"id\":\"gift-1\",\"kind\":\"credits\",\"amount\":500}");
		Observer notes = Observer.Of("OnServerUpdate");
		ServerHandler.Instance.RequestDataFlush();
		Assert.True(PlayerLoop.RunUntil(() => notes.count == 1, 5f));
		decimal credits = App.Player.credits;

		// The second cash-out of the same id must add nothing: 500 is credited once.
		ServerHandler.Instance.CashOutAward("gift-1");
		ServerHandler.Instance.CashOutAward("gift-1");
		Assert.Equal(credits + 500, App.Player.credits);

		// After the next sync the award is gone from the local list and the credits are unchanged,
		// so the award was not granted again.
		ServerHandler.Instance.RequestDataFlush();
		Assert.True(PlayerLoop.RunUntil(() => notes.count == 2, 5f));
		Assert.DoesNotContain(ServerHandler.Awards, a => a.id == "gift-1");
		Assert.Equal(credits + 500, App.Player.credits);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void RestoringProgressTakesOverTheSavedPlayerOrShowsTheError()
	{
		StartServer();
		// The saved player exists before the app starts, so the app makes its own fresh player at
		// level 1.
		JsonObject saved = (JsonObject)Call("POST", "/api/players", "{\"level\":9,\"experience_bind\":\"40\",\"credits\":4242,\"keys\":6}")["player"];
		StartSyncedApp();
		string id = App.Player.id;
		Transform root = PopupRoot(queueRuns: false);
		ErrorPopup error = Window<ErrorPopup>(root);
		error.messageLabel = new GameObject("message").AddComponent<UILabel>();
		SuccessProgressPopup success = Window<SuccessProgressPopup>(root);
		SaveProgressPopUp save = Window<SaveProgressPopUp>(root);
		UILabel info = new GameObject("info").AddComponent<UILabel>();
		Set(save, "linkCodeInfoLabel", info);
		RestoreProgressPopUp restore = Window<RestoreProgressPopUp>(root);
		foreach (string f in new[] { "supportIdLabel", "linkCodeLabel" }) Set(restore, f, new GameObject(f).AddComponent<UILabel>());
		GameObject wrongInput = new GameObject("wrong input");
		Set(restore, "errorMessage", wrongInput.AddComponent<UILabel>());
		GameObject send = new GameObject("send");
		// Kept inactive while its fields are set, so the component wakes only when the object is
		// activated, with eventName and local already in place.
		send.SetActive(false);
		OnClickDispatchEvent click = send.AddComponent<OnClickDispatchEvent>();
		Set(click, "eventName", "sendRestoreProgressInfo");
		Set(click, "local", false);
		send.SetActive(true);
		// Reopens the restore popup, types both fields, then clicks send.
		Action<string, string> enter = (support, code) =>
		{
			restore.gameObject.SetActive(true);
			restore.OnSupportIdInput(support);
			restore.OnLinkCodeInput(code);
			send.SendMessage("OnClick");
		};

		// A malformed support id is rejected on the device: the wrong-input label shows, the popup
		// stays open, and no error popup appears.
		enter("12345678", "000000");
		PlayerLoop.RunSeconds(0.5f);
		Assert.True(wrongInput.activeSelf && restore.gameObject.activeSelf);
		Assert.Empty(error.messageLabel.text);
		// A real support id with the wrong link code reaches the server. The error popup shows
		// error_restore_message and the player is unchanged: same id, level 1.
		enter((string)saved["support"], "000000");
		Assert.True(PlayerLoop.RunUntil(() => error.messageLabel.text == "error_restore_message", 5f));
		Assert.Equal(id, App.Player.id);
		Assert.Equal(1, App.Player.level);

		// The right pair replaces the local player with the saved one: id, level, credits and
		// keys.
		enter((string)saved["support"], (string)saved["link_code"]);
		Assert.True(PlayerLoop.RunUntil(() => App.Player.level == 9, 5f));
		Assert.Equal((string)saved["id"], App.Player.id);
		Assert.Equal(4242m, App.Player.credits);
		Assert.Equal(6, App.Player.Properties.keys);
		// Confirming success fills the save popup's info label with the restored link code.
		success.onClickOK();
		Assert.Contains((string)saved["link_code"], info.text);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void WithTheServerDownTheGameRunsAndSyncsOnceItIsBack()
	{
		// Created before StartApp so the first failure is counted.
		Observer notes = Observer.Of("OnServerFailed");
		StartApp(0.1f);
		Assert.True(PlayerLoop.RunUntil(() => notes.count == 1, 5f));
		Assert.False(App.ApiRequester.Reachable());
		// Two more seconds with no server must still leave the first call undone and the
		// placeholder id " " in place.
		PlayerLoop.RunSeconds(2f);
		Assert.False(App.initialServerCallDone);
		Assert.Equal(" ", App.Player.id);

		StartServer();
		// Once the server is up, a flush completes the first call and the server counts as
		// reachable again.
		ServerHandler.Instance.RequestDataFlush();
		Assert.True(PlayerLoop.RunUntil(() => App.initialServerCallDone, 5f));
		Assert.True(App.ApiRequester.Reachable());
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void TheLeaderboardsButtonReachesPlayGamesWhereNobodyIsSignedIn()
	{
		StartApp();
		// No server and no signed-in user; the click must still make the Play Games platform
		// active without throwing.
		Go("leaderboards").AddComponent<GoogleAchievementsButton>().SendMessage("OnClick");
		Assert.IsType<GooglePlayGames.PlayGamesPlatform>(Social.Active);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	// A reply is trusted only when the server is ahead: a higher level, or the same level with more experience.
	[Theory]
	[InlineData(3, "100", false)]
	[InlineData(8, "0", true)]
	[InlineData(5, "900", true)]
	[InlineData(5, "50", false)]
	public void TheServersPlayerIsTakenOnlyWhenItIsAhead(int level, string experience, bool taken)
	{
		StartApp(0.1f);
		// Local player: level 5, experience 100, 1000 credits, no keys.
		App.Player.id = "p1";
		App.Player.level = 5;
		App.Player.experience = 100;
		App.Player.SetCredits(1000);
		App.Player.UpdateData(new Dictionary<string, object> { { "id", "p2" }, { "support", "1-2-3" }, { "link_code", "424242" },
			{ "level", level }, { "experience_bind", experience }, { "credits", 77777 }, { "keys", 9 } });

		// The id is kept whatever the reply says, while the link code is always taken. Traced
		// cases: level 3 is behind; level 8 is ahead at any experience; level 5 with 900 is ahead
		// of 100; level 5 with 50 is not. When the reply is taken, credits and keys come with it.
		Assert.Equal("p1", App.Player.id);
		Assert.Equal("424242", App.Player.linkCode);
		Assert.Equal(taken ? level : 5, App.Player.level);
		Assert.Equal(taken ? 77777m : 1000m, App.Player.credits);
		Assert.Equal(taken ? 9 : 0, App.Player.Properties.keys);
	}
}
