/*
 * Opens the store scene after a fresh boot and checks what it lists for the free build, how
 * purchases through the Amazon IAP calls end, the like item's coins and the way back to the main
 * menu. Items are found by title: Titles reads the title of each BuyOption_i in turn, and TapItem
 * turns a title's position back into that control and taps its centre. In these tests a purchase
 * goes through when GrantNextPurchaseForTest is called before the tap, and is refused without it.
 * The tests then run frames or wait so the store's answer and the screens that follow are handled.
 */
using System.Collections.Generic;
using com.amazon.device.iap.cpt;
using UnityEngine;
using Xunit;

// The store (scene 14) after a boot: its listing, the Amazon stand-in's answers, the like item, the way back.
public class StoreTests
{
	/// <summary>
	/// Put in front of item names to form the product ids passed to GetPurchasedQuantity.
	/// </summary>
	const string Prefix = "com.example.myvirtualgirlfriend.";

	static void OpenStore()
	{
		GameRun.Boot();
		EngineHost.LoadScene(Loader.SCENE_STORE);
		EngineHost.Frames(2);
	}

	// The titles of the listed items, in order.
	static List<string> Titles()
	{
		List<string> titles = new List<string>();
		// Stops at the first missing BuyOption index, so a title's position in the list equals its
		// control's index.
		for (int i = 0; UISystem.GetControlByName("BuyOption_" + i) != null; i++)
			titles.Add(Text("Store_TextTitle_" + i));
		return titles;
	}

	static string Text(string name)
	{
		UIControl_TextWithBackground c = UISystem.GetControlByName(name) as UIControl_TextWithBackground;
		// Null both for a missing control and for a control of another type.
		return c != null ? c.GetText() : null;
	}

	static void TapItem(string title)
	{
		Rect r = UISystem.GetControlByName("BuyOption_" + Titles().IndexOf(title)).GetDimensions();
		EngineHost.Tap(r.x + r.width / 2, r.y + r.height / 2);
	}

	[Fact]
	public void TheFreeVersionListsTheUnlocksWithPricesAndTheLikeButNoCoinPacks()
	{
		OpenStore();

		List<string> titles = Titles();
		Assert.Contains("Unlock Full Game", titles);
		Assert.Contains("Full Game + Double Levels", titles);
		Assert.DoesNotContain("1000 Coins", titles);
		Assert.Equal("Like Us On Facebook", titles[titles.Count - 1]);
		int bundle = titles.IndexOf("Full Game + Double Levels");
		Assert.Equal("Unlock full game\nLevel up twice as fast", Text("Store_TextDescription_" + bundle));
		Assert.Equal("$3.99", Text("Store_TextPrice_" + bundle));
		Assert.Null(UISystem.GetControlByName("Store_Restore"));
	}

	[Fact]
	public void APurchaseTheStoreAnswersUnpaidGrantsNothing()
	{
		OpenStore();

		TapItem("Unlock Full Game");
		EngineHost.Frames(5);

		Assert.True(Build.IsFreeVersion());
		Assert.Equal(0, InAppPurchaseManager.Get().GetPurchasedQuantity(Prefix + "unlockfullgame"));
		Assert.Null(UISystem.GetControlByName("Store_TextThanks"));
		// Money stays at the 200 that a boot starts with.
		Assert.Equal(200, PlayerAttributes.GetMoney());
	}

	[Fact]
	public void TheLikeOpensThePageAndGivesHundredCoinsOnce()
	{
		OpenStore();
		List<string> urls = new List<string>();
		EngineHost.UrlOpened = delegate(string url) { urls.Add(url); };

		TapItem("Like Us On Facebook");
		// The second tap opens the page again but gives no more coins: 200 plus 100 once makes
		// 300.
		TapItem("Like Us On Facebook");

		Assert.Equal(new string[] { Config.GetString("url_fblike"), Config.GetString("url_fblike") }, urls);
		Assert.Equal(300, PlayerAttributes.GetMoney());
		Assert.NotNull(UISystem.GetControlByName("Store_ImageOwned_" + Titles().IndexOf("Like Us On Facebook")));
	}

	[Fact]
	public void BackReturnsToTheMainMenu()
	{
		OpenStore();

		Rect r = UISystem.GetControlByName("Store_Back").GetDimensions();
		EngineHost.Tap(r.x + r.width / 2, r.y + r.height / 2);
		EngineHost.Frames(10);

		Assert.Equal(Loader.SCENE_MAINMENU, EngineHost.LoadedScene);
	}

	[Fact]
	public void AGrantedUnlockMakesTheFullVersionAndACoinPackAddsItsCoins()
	{
		OpenStore();

		AmazonIapV2Impl.GrantNextPurchaseForTest();
		TapItem("Unlock Full Game");
		EngineHost.Frames(5);
		Assert.False(Build.IsFreeVersion());
		Assert.Equal("Thanks for your purchase of\nUnlock Full Game\nIt has now been delivered!", Text("Store_TextThanks"));
		// Waits for the thanks message to pass before reading the listing again. After the unlock,
		// coin packs appear and the bundle that includes the unlock is no longer offered.
		EngineHost.Wait(5);

		List<string> titles = Titles();
		Assert.Contains("1000 Coins", titles);
		Assert.DoesNotContain("Full Game + Double Levels", titles);
		Assert.NotNull(UISystem.GetControlByName("Store_ImageOwned_" + titles.IndexOf("Unlock Full Game")));

		AmazonIapV2Impl.GrantNextPurchaseForTest();
		TapItem("1000 Coins");
		EngineHost.Wait(5);
		// The bought quantity is read back rather than assumed to be 1, and each unit adds 1000 to
		// the starting 200.
		int bought = InAppPurchaseManager.Get().GetPurchasedQuantity(Prefix + "coins_1000");
		Assert.True(bought > 0);
		Assert.Equal(200 + 1000 * bought, PlayerAttributes.GetMoney());
		Assert.True(PlayerPrefs.HasKey("2xcurr"));
	}

	[Fact]
	public void AfterTheUnlockTheMenuSaysStoreAndCustomiseOpensTheEditor()
	{
		OpenStore();
		GirlAttributes.SetString("Name", "Anna");
		AmazonIapV2Impl.GrantNextPurchaseForTest();
		TapItem("Unlock Full Game");
		EngineHost.Wait(5);
		Rect r = UISystem.GetControlByName("Store_Back").GetDimensions();
		EngineHost.Tap(r.x + r.width / 2, r.y + r.height / 2);
		EngineHost.Frames(10);

		// Once the build is unlocked, the menu's store button reads Store and the lite button is
		// gone.
		Assert.Equal("Store", ((UIControl_TextButton)UISystem.GetControlByName("Title_Screen_Store")).GetText());
		Assert.Null(UISystem.GetControlByName("Title_Screen_Lite_Button"));
		r = UISystem.GetControlByName("Title_Screen_Customise").GetDimensions();
		EngineHost.Tap(r.x + r.width / 2, r.y + r.height / 2);
		EngineHost.Frames(10);
		Assert.Equal(Loader.SCENE_CHARACTEREDITOR, EngineHost.LoadedScene);
	}
}
