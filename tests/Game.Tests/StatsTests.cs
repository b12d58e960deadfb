/*
 * Checks two menu scenes against prefs written right after a boot: the stats screen's counts, and
 * the achievements board's icons and entry view. Each test boots, sets prefs, loads the scene
 * directly and runs two frames before reading controls. The helpers find controls by name and tap
 * the centre of their rectangle. SceneAfterLoader runs frames until the loader scene has handed
 * over.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The stats screen (scene 8) and the achievements board (scene 11), reached after a boot with the prefs an earlier
// game run wrote.
public class StatsTests
{
	[Fact]
	public void StatsScreenShowsTheCountsOfEarlierRunsAndReturnsToTheMainMenu()
	{
		GameRun.Boot();
		PlayerPrefs.SetInt("Stats_GirlsDated", 3);
		PlayerPrefs.SetInt("Stats_MoneySpent", 150);
		PlayerPrefs.SetInt("Stats_Shaken", 12);
		EngineHost.LoadScene(Loader.SCENE_STATS);
		EngineHost.Frames(2);

		// The two columns are parallel lines, so a label's index in the left text is its count's
		// index in the right. Labels must match exactly, trailing space included.
		string[] labels = Text("Stats_Text_Left").Split('\n');
		string[] counts = Text("Stats_Text_Right").Split('\n');
		Assert.Equal(labels.Length, counts.Length);
		Assert.Equal("3", counts[System.Array.IndexOf(labels, "Girls dated ")]);
		Assert.Equal("150", counts[System.Array.IndexOf(labels, "Total money spent ")]);
		Assert.Equal("12", counts[System.Array.IndexOf(labels, "Shaken")]);

		Tap("Stats_ButtonReturn");
		Assert.Equal(Loader.SCENE_MAINMENU, SceneAfterLoader());
	}

	[Fact]
	public void BoardShowsTheAwardedAchievementsAndTheTappedOnesTitle()
	{
		GameRun.Boot();
		PlayerPrefs.SetInt("achievement_awarded_13", 1);
		PlayerPrefs.SetInt("achievement_awarded_16", 1);
		EngineHost.LoadScene(Loader.SCENE_ACHIEVEMENTS);
		EngineHost.Frames(2);

		List<UIControl> icons = Controls("Achievements_Board");
		Assert.Equal(Config.GetInt("achievement_count"), icons.Count);
		// Icons are taken in achievement order, so icon i stands for achievement i; only 13 and 16
		// should be visible.
		for (int i = 0; i < icons.Count; i++) Assert.Equal(i == 13 || i == 16, icons[i].IsVisible());

		Tap(icons[13].GetDimensions());
		Assert.Equal("Shaken, Not Stirred", Text("Achievements_Title"));
		Assert.True(UISystem.GetControlByName("Achievements_Icon").IsVisible());

		Tap("Achievements_ButtonBack");
		Assert.True(icons[16].IsVisible());
		Assert.Equal(Loader.SCENE_ACHIEVEMENTS, EngineHost.LoadedScene);
	}

	[Fact]
	public void AnAchievementNotYetAwardedShowsItsTextWithoutItsIcon()
	{
		GameRun.Boot();
		EngineHost.LoadScene(Loader.SCENE_ACHIEVEMENTS);
		EngineHost.Frames(2);

		Tap(Controls("Achievements_Button")[0].GetDimensions());
		Assert.Equal("Love and Peace", Text("Achievements_Title"));
		Assert.False(UISystem.GetControlByName("Achievements_Icon").IsVisible());

		// It takes two Escape presses from the opened entry to reach the main menu.
		EngineHost.Key(KeyCode.Escape);
		EngineHost.Key(KeyCode.Escape);
		Assert.Equal(Loader.SCENE_MAINMENU, SceneAfterLoader());
	}

	// Runs frames while the loader brings the next scene in.
	private static int SceneAfterLoader()
	{
		// Stops after 100 frames even if the loader is still showing; it then returns the loader
		// scene, so the caller's assertion fails.
		for (int i = 0; i < 100 && EngineHost.LoadedScene == Loader.SCENE_LOADER; i++) EngineHost.Frame();
		return EngineHost.LoadedScene;
	}

	private static List<UIControl> Controls(string name)
	{
		List<UIControl> list = new List<UIControl>();
		// Several controls share one name, so this scans all of them and keeps the matches in
		// GetAllControls order.
		UnityScript.Lang.Array all = UISystem.GetAllControls();
		for (int i = 0; i < all.length; i++)
			if (((UIControl)all[i]).GetName() == name) list.Add((UIControl)all[i]);
		return list;
	}

	private static string Text(string name) { return ((UIControl_Text)UISystem.GetControlByName(name)).GetText(); }

	private static void Tap(string name) { Tap(ScreenView.Find(name).Value); }

	private static void Tap(Rect r) { EngineHost.Tap(r.x + r.width / 2, r.y + r.height / 2); }
}
