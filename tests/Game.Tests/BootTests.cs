using System.Globalization;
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

	// The server's latest version against 4.0: a newer one stops boot on the update popup, whatever the device's
	// decimal mark; an answer that is no number lets boot go on.
	[Fact]
	public void ANewerVersionStopsBootOnTheUpdatePopupAndAnAnswerThatIsNoNumberLetsItGoOn()
	{
		// Saved so the finally block can put it back even if an assert fails.
		CultureInfo culture = CultureInfo.CurrentCulture;
		GameRun.WithServer(delegate(AppControlServer server)
		{
			try
			{
				server.LatestVersion = "5";
				GameRun.Start(Loader.SCENE_BOOT);
				// Set after Start and before the frames run, so the server's answer is parsed
				// under a culture whose decimal mark is a comma.
				CultureInfo.CurrentCulture = new CultureInfo("de-DE");
				EngineHost.Frames(60);
				Assert.Equal(Loader.SCENE_BOOT, EngineHost.LoadedScene);
				Assert.NotNull(ScreenView.Find("updateScreen"));
			}
			finally
			{
				// Restored so later code on this thread is not left running under de-DE.
				CultureInfo.CurrentCulture = culture;
			}

			server.LatestVersion = "down for maintenance";
			GameRun.Boot();
			Assert.Equal(Loader.SCENE_MAINMENU, EngineHost.LoadedScene);
		});
	}
}
