/*
 * Boots to the main menu and taps its controls, reloading the menu with ShowMenu whenever its
 * start logic must run again. Urls replaces EngineHost.UrlOpened with a handler that fills a list,
 * which the test compares after a tap. The rate-us and update popups are looked up through
 * GameUI.drawCall rather than UISystem.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The main menu (scene 10), the loader (scene 1) and the Priralin popups: the rate-us popup on the main menu and
// the update popup at boot.
public class MainMenuTests
{
	[Fact]
	public void EachMainMenuButtonLoadsItsSceneThroughTheLoaderAndKeepsTheMenuMusic()
	{
		GameRun.Boot();
		PlayerPrefs.SetInt("RecommendedGame", 1);	// rated: the rate-us popup stays shut on the 8th visit
		Assert.Equal("Unlock full game!", ((UIControl_TextButton)UISystem.GetControlByName("Title_Screen_Store")).GetText());
		string[] buttons = { "Title_Screen_MatchMaking", "Title_Screen_Store", "Title_Screen_Lite_Button", "Title_Screen_Customise", "Title_Screen_Achievements", "Title_Screen_Stats", "Title_Screen_More_Apps" };
		// The two arrays pair by index, and three buttons lead to the store scene. Each tap first
		// loads the loader; ten frames later the target is loaded and the menu music still plays.
		int[] scenes = { Loader.SCENE_MATCHMAKING, Loader.SCENE_STORE, Loader.SCENE_STORE, Loader.SCENE_STORE, Loader.SCENE_ACHIEVEMENTS, Loader.SCENE_STATS, Loader.SCENE_MOREGAMES };
		for (int i = 0; i < buttons.Length; i++)
		{
			ShowMenu();
			Tap(buttons[i]);
			Assert.Equal(Loader.SCENE_LOADER, EngineHost.LoadedScene);
			EngineHost.Frames(10);
			Assert.Equal(scenes[i], EngineHost.LoadedScene);
			Assert.True(GameObject.Find("MusicPlayer").GetComponent<AudioSource>().isPlaying);
		}
	}

	[Fact]
	public void HelpOpensTheHelpPage()
	{
		GameRun.Boot();
		List<string> urls = Urls();
		Tap("Title_Screen_Help");
		// Help opens only the help URL and leaves the main menu loaded.
		Assert.Equal(new string[] { Config.GetString("url_help") }, urls);
		Assert.Equal(Loader.SCENE_MAINMENU, EngineHost.LoadedScene);
	}

	[Fact]
	public void EscapeQuits()
	{
		GameRun.Boot();
		EngineHost.Key(KeyCode.Escape);
		Assert.True(EngineHost.QuitRequested);
	}

	[Fact]
	public void ResumeShowsForASavedGirlAndLoadsTheGameWithoutTheMenuMusic()
	{
		GameRun.Boot();
		Assert.Null(UISystem.GetControlByName("Title_Screen_Resume"));
		GirlAttributes.SetString("Name", "Anna");
		ShowMenu();
		Tap("Title_Screen_Resume");
		for (int i = 0; i < 100 && EngineHost.LoadedScene != Loader.SCENE_GAME; i++) EngineHost.Frame();
		Assert.Equal(Loader.SCENE_GAME, EngineHost.LoadedScene);
		// In the game scene both the static music player and its object are gone.
		Assert.Null(MusicPlayerJ.s_MusicPlayer);
		Assert.Null(GameObject.Find("MusicPlayer"));
	}

	[Fact]
	public void ANewerGameVersionClearsTheSavedGirlAndHidesResume()
	{
		GameRun.Boot();
		GirlAttributes.SetString("Name", "Anna");
		// A stored version one below game_version makes the menu clear the saved girl and hide
		// Resume.
		PlayerPrefs.SetInt("CurrentGameVersion", Config.GetInt("game_version") - 1);
		ShowMenu();
		Assert.Null(UISystem.GetControlByName("Title_Screen_Resume"));
		Assert.Equal("", GirlAttributes.GetString("Name"));
	}

	[Fact]
	public void RateUsWithFewStarsSendsFeedback()
	{
		GameRun.Boot();
		List<string> urls = Urls();
		Tap("Title_Screen_Rate_Us");
		// The popup hides the menu buttons. Two stars label the action "send us feedback", which
		// opens the feedback URL and leaves RecommendedGame at 0.
		Assert.False(UISystem.GetControlByName("Title_Screen_MatchMaking").IsVisible());
		Tap("star_2");
		Assert.Equal("send us feedback", ActionLabel());
		Tap("btn_action");
		Assert.Equal(new string[] { Game.config.GetString("url_send_us_feedback") }, urls);
		Assert.Equal(0, PlayerPrefs.GetInt("RecommendedGame"));
	}

	[Fact]
	public void RateUsWithManyStarsRecommendsTheGameAndCloses()
	{
		GameRun.Boot();
		List<string> urls = Urls();
		Tap("Title_Screen_Rate_Us");
		Tap("star_4");
		Assert.Equal("go", ActionLabel());
		Tap("btn_action");
		// Four stars label it "go", which opens the recommend URL, sets RecommendedGame to 1,
		// closes the popup and shows the menu again.
		Assert.Equal(new string[] { Game.config.GetString("url_recommend_amazon") }, urls);
		Assert.Equal(1, PlayerPrefs.GetInt("RecommendedGame"));
		Assert.Null(GameUI.drawCall.FindControl<Priralin.UIControl>("rate_us", true));
		Assert.True(UISystem.GetControlByName("Title_Screen_MatchMaking").IsVisible());
	}

	[Fact]
	public void RateUsOpensByItselfOnEveryEighthVisitUntilRated()
	{
		GameRun.Boot();
		Assert.Null(GameUI.drawCall.FindControl<Priralin.UIControl>("rate_us", true));
		// With the count at 7, the next show is the eighth visit and opens the popup. At 15 the
		// show would open it again, but RecommendedGame 1 keeps it shut.
		PlayerPrefs.SetInt("VAR_TimesVisitedMainMenu", 7);
		ShowMenu();
		Assert.NotNull(GameUI.drawCall.FindControl<Priralin.UIControl>("rate_us", true));
		Tap("btn_later");
		Assert.Null(GameUI.drawCall.FindControl<Priralin.UIControl>("rate_us", true));
		PlayerPrefs.SetInt("VAR_TimesVisitedMainMenu", 15);
		PlayerPrefs.SetInt("RecommendedGame", 1);
		ShowMenu();
		Assert.Null(GameUI.drawCall.FindControl<Priralin.UIControl>("rate_us", true));
	}

	[Fact]
	public void ANewerVersionOnTheServerStopsBootOnTheUpdatePopup()
	{
		// The server reports 5.0, so boot stays on its scene with the update popup, whose button
		// opens the update URL.
		AppControlServer server = new AppControlServer(0, "5.0", 0);
		server.Start();
		System.Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + server.Port);
		try
		{
			GameRun.Boot();
			Assert.Equal(Loader.SCENE_BOOT, EngineHost.LoadedScene);
			List<string> urls = Urls();
			Tap("btn_update");
			Assert.Equal(new string[] { Game.config.GetString("url_update_amazon") }, urls);
		}
		finally
		{
			// Clearing the proxy lets the next GameRun.Start point requests at the closed local
			// port again.
			System.Environment.SetEnvironmentVariable("http_proxy", null);
			server.Stop();
		}
	}

	// The main menu again (as when the user comes back to it), with its first frame run.
	static void ShowMenu()
	{
		EngineHost.LoadScene(Loader.SCENE_MAINMENU);
		EngineHost.Frames(2);
	}

	static void Tap(string name)
	{
		GameRun.Tap(name);
		// One frame after the tap lets the control react before the asserts.
		EngineHost.Frame();
	}

	static List<string> Urls()
	{
		List<string> urls = new List<string>();
		// Each call replaces the host's handler, so only the latest list fills.
		EngineHost.UrlOpened = delegate(string url) { urls.Add(url); };
		return urls;
	}

	static string ActionLabel()
	{
		// The button's child label holds the action text.
		return GameUI.drawCall.FindControl<Priralin.UIControl_Button>("btn_action", true).FindControl<Priralin.UIControl_Label>("label").text;
	}
}
