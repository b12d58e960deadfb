using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void BootParsesTheConfigAndReachesTheMainMenu()
	{
		GameRun.Boot();

		Assert.Equal(Loader.SCENE_MAINMENU, EngineHost.LoadedScene);
		Assert.True(Game.IsMVG());
		Assert.Equal(200, PlayerAttributes.GetMoney());
		Assert.True(DialogueSheet.Instance().CountEntries() > 0);
		Assert.IsType<InAppPurchaseManager_AndroidAmazon>(InAppPurchaseManager.Get());
	}
}
