using System.Collections.Generic;
using pririto.storage;
using UnityEngine;
using Xunit;

public class AppStartTests : ServerAreaTest
{
	[Fact]
	public void StartMakesTheComponentsLoadsThePlayerAndPostsDataLoaded()
	{
		Observer observer = Observer.Of(SolitaireApp.EVENT_ON_DATA_LOADED);

		StartApp();

		Assert.IsType<PurchasesComponent>(App.GetComponent(typeof(PurchasesComponent)));
		Assert.IsType<AdsComponent>(App.GetComponent(typeof(AdsComponent)));
		Assert.Equal(1, App.Player.level);
		Assert.Equal(1, observer.count);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	// The company's Facebook plugin is found on the device: the login is offered, the connect button shows, and a tap
	// reaches the Facebook login, whose "not signed in" the game logs, offering the login still.
	[Fact]
	public void TheConnectButtonShowsAndReachesTheFacebookLogin()
	{
		StartApp();
		GameObject button = Go("connect");
		button.AddComponent<ConnectToFacebook>();
		Assert.True(button.activeSelf);

		string log = BonusTests.Log(() => button.SendMessage("OnClick"));
		Assert.Contains("FbSDK NOT Logged in! (result.Text: ) (result.Error: not signed in)", log);
		Assert.Equal(FacebookPlugin.TASK_LOGIN, FacebookPlugin.AvailableTask);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	// The server's update_prompt (in the knobs the game keeps) names version 2, newer than the device's 1: the prompt shows
	// at the first server update; closed, an optional one stays closed at the next, a forced one (no close button) shows again.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void TheUpdatePromptShowsOnceOrWhenForcedEveryTime(bool force)
	{
		DataStoring storing = new DataStoring();
		storing.CreateBaseDirectory();
		storing.SaveData(new Dictionary<string, object> { { "update_prompt", new Dictionary<string, object> { { "enabled", true }, { "version", 2 }, { "force", force } } } }, StorageManager.KNOBS);
		try
		{
			UpdateAppPrompt prompt = Window<UpdateAppPrompt>(PopupRoot());
			Set(prompt, "message", Go("message", prompt.transform).AddComponent<UILabel>());
			Set(prompt, "clickButton", Go("button", prompt.transform).AddComponent<UILabel>());
			UIButtonActivate close = Go("close", prompt.transform).AddComponent<UIButtonActivate>();
			close.target = prompt.gameObject;
			close.state = false;
			StartServer();
			StartSyncedApp();
			Assert.True(prompt.gameObject.activeSelf);
			Assert.Equal(!force, close.gameObject.activeSelf);

			NGUITools.SetActive(prompt.gameObject, false);
			Observer notes = Observer.Of("OnServerUpdate");
			ServerHandler.Instance.RequestDataFlush();
			Assert.True(PlayerLoop.RunUntil(() => notes.count == 1, 5f));
			Assert.Equal(force, prompt.gameObject.activeSelf);
			Assert.Empty(PlayerLoop.Exceptions);
		}
		finally { storing.DeleteBaseDirectory(); }
	}
}
