using UnityEngine;
using Xunit;

public class AppStartTests : EngineTest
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
}
