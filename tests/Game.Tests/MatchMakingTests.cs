/*
 * Steps through the matchmaking pages and the girl generation scene. Page reads the page from the
 * first texture drawn in the last OnGUI pass, and Stars collects the drawn "Star" records of the
 * page's sliders. The tests check the name, ratings and cheat kept in prefs and attributes. Girl
 * generation tests read the candidates as the GirlAttribTmp components on one object and compare
 * them with the info card and with what Select saves.
 */
using System.Collections.Generic;
using com.amazon.device.iap.cpt;
using UnityEngine;
using Xunit;
using static GameRun;

public class MatchMakingTests
{
	[Fact]
	public void ThePagesTakeTheNameAndRatingsThroughToGirlGeneration()
	{
		OpenMatchMaking();

		// Six backspaces clear the six-letter default name; with the name empty, Next stays
		// disabled on the basic-info page.
		EngineHost.Type("\b\b\b\b\b\b");
		Tap("MatchMaking_ButtonNext");
		Assert.Equal("Matching_02_Basic_info", Page());
		Assert.False(UISystem.GetControlByName("MatchMaking_ButtonNext").IsEnabled());

		EngineHost.Type("Bob");
		Tap("MatchMaking_ButtonNext");
		Assert.Equal("Matching_03_RateYourself_pg1", Page());
		Rect star = Stars()[0];
		// The tap lands 8 × 3 + 1 = 25 pixels right of the first slider's drawn star and sets
		// PA_Mischievous to 3.
		EngineHost.Tap(star.x + 8 * 3 + 1, star.y + 1);
		Assert.Equal(3, PlayerPrefs.GetInt("PA_Mischievous"));
		// Escape goes back one page; four Nexts from there reach the first rate-your-mate page.
		EngineHost.Key(KeyCode.Escape);
		Assert.Equal("Matching_02_Basic_info", Page());
		for (int i = 0; i < 4; i++) Tap("MatchMaking_ButtonNext");
		Assert.Equal("Matching_06_RateYourMate_pg1", Page());
		star = Stars()[1];
		// The offset 8 × 4 + 1 on the second slider sets GA_Funny to 4.
		EngineHost.Tap(star.x + 8 * 4 + 1, star.y + 1);
		// Back and four Nexts reach the complete page, which has no Next; sixty frames later girl
		// generation loads with the name and ratings kept.
		Tap("MatchMaking_ButtonBack");
		for (int i = 0; i < 4; i++) Tap("MatchMaking_ButtonNext");
		Assert.Equal("Matching_09_Complete", Page());
		Assert.Null(ScreenView.Find("MatchMaking_ButtonNext"));
		EngineHost.Frames(60);

		Assert.Equal(Loader.SCENE_CHARACTERGENERATION, EngineHost.LoadedScene);
		Assert.Equal("Bob", PlayerAttributes.GetFirstName());
		Assert.Equal(3, PlayerPrefs.GetInt("PA_Mischievous"));
		Assert.Equal(4, PlayerPrefs.GetInt("GA_Funny"));
	}

	[Fact]
	public void EscapeOnTheNamePageReturnsToTheMenuWithTheDefaultName()
	{
		OpenMatchMaking();

		EngineHost.Type("\b\b\b\b\b\b");
		// Escape with an empty name returns to the menu and restores the default name.
		EngineHost.Key(KeyCode.Escape);
		EngineHost.Frames(20);

		Assert.Equal(Loader.SCENE_MAINMENU, EngineHost.LoadedScene);
		Assert.Equal("Player", PlayerAttributes.GetFirstName());
	}

	[Fact]
	public void ACheatNameIsRefusedInTheFreeVersion()
	{
		OpenMatchMaking();

		// The free build refuses the cheat name: it shows the message, stores no cheat and leaves
		// the name empty.
		EngineHost.Type("\b\b\b\b\b\bCasanova");
		Tap("MatchMaking_ButtonNext");

		Assert.Equal("Matching_02_Basic_info", Page());
		Assert.Equal("cheat not available on lite version", ((UIControl_Text)UISystem.GetControlByName("MatchMaking_CheatEnabledText")).GetText());
		Assert.NotNull(ScreenView.Find("MatchMaking_CheatEnabledText"));
		Assert.Equal("", Cheats.GetCheat());
		Assert.Equal("", PlayerAttributes.GetFirstName());
	}

	[Fact]
	public void ACheatNameIsTakenInThePaidVersion()
	{
		OpenMatchMaking();
		// The unlock is requested as in GameRun.Unlock, here with matchmaking already open.
		AmazonIapV2Impl.GrantNextPurchaseForTest();
		InAppPurchaseManager.Get().RequestPurchase(Config.GetString("iap_itemid_prefix_android") + "unlockfullgame");
		EngineHost.Frames(5);
		Assert.False(Build.IsFreeVersion());

		EngineHost.Type("\b\b\b\b\b\bGreenPeace");
		Tap("MatchMaking_ButtonNext");

		Assert.Equal("Matching_02_Basic_info", Page());
		Assert.Equal("GreenPeace", Cheats.GetCheat());
		Assert.Equal("", PlayerAttributes.GetFirstName());
		// The cheat message is gone within five seconds.
		EngineHost.Wait(5);
		Assert.Null(ScreenView.Find("MatchMaking_CheatEnabledText"));
	}

	[Fact]
	public void NextShowsAnotherCandidateAndSelectStartsTheGameWithHer()
	{
		GameRun.Boot();
		EngineHost.LoadScene(Loader.SCENE_CHARACTERGENERATION);
		EngineHost.Frames(5);
		List<GirlAttribTmp> girls = new List<GirlAttribTmp>();
		// The card shows the first candidate in component order.
		foreach (GirlAttribTmp g in GameObject.Find("GirlGeneration").GetComponents(typeof(GirlAttribTmp))) girls.Add(g);
		Assert.Equal(girls[0].Name, Text("GirlSelect_GirlName"));
		string likes = Text("GirlSelect_LikesDislikes");

		Tap("CharacterInfo_ButtonNext");
		EngineHost.Frames(30);

		// Next shows the second candidate as #2 and writes her attributes at once, as Sexy shows.
		Assert.Equal("#2", Text("GirlSelect_GirlNumber"));
		Assert.Equal(girls[1].Name, Text("GirlSelect_GirlName"));
		Assert.NotEqual(likes, Text("GirlSelect_LikesDislikes"));
		Assert.Equal(girls[1].Sexy, GirlAttributes.GetInt("Sexy"));
		Tap("CharacterInfo_ButtonSelect");
		EngineHost.Frames(40);

		Assert.Equal(Loader.SCENE_GAME, EngineHost.LoadedScene);
		Assert.Equal(girls[1].Name, GirlAttributes.GetString("Name"));
		Assert.Equal(girls[1].DialogueTypeMask, GirlAttributes.GetDialogueTypeMask());
		Assert.Equal(girls[1].Likes, GirlAttributes.GetString("Likes"));
		Assert.Equal((int)girls[1].BodyPartIndices[3], GirlAttributes.GetMeshIndex(3));
		// Select saves her name, mask, likes and meshes, and counts one girl dated.
		Assert.Equal(1, Stats.GetGirlsDated());
	}

	[Fact]
	public void RematchMakesNewCandidatesAndCustomiseInTheFreeVersionOpensTheStore()
	{
		GameRun.Boot();
		EngineHost.LoadScene(Loader.SCENE_CHARACTERGENERATION);
		EngineHost.Frames(5);
		string names = Names();
		List<Color> eyes = EyeColours();

		Tap("CharacterInfo_ButtonRematch");
		EngineHost.Frames(5);
		Assert.Equal(Loader.SCENE_CHARACTERGENERATION, EngineHost.LoadedScene);
		Assert.NotEqual(names, Names());
		// the eye colours are picked from their whole row, its last colour too
		eyes.AddRange(EyeColours());
		Assert.Contains(new Color(60f / 255, 130f / 255, 80f / 255), eyes);

		Tap("CharacterInfo_ButtonCustomise");
		EngineHost.Frames(20);
		// In the free build Customise opens the store.
		Assert.Equal(Loader.SCENE_STORE, EngineHost.LoadedScene);
	}

	static void OpenMatchMaking()
	{
		GameRun.Boot();
		EngineHost.LoadScene(Loader.SCENE_MATCHMAKING);
		EngineHost.Frames(2);
	}

	// The page's background texture: the first texture its OnGUI drew.
	static string Page()
	{
		foreach (GUIRecord g in EngineHost.LastGUI)
			if (g.Kind == "Texture") return g.Text;
		return null;
	}

	// The drawn (selected) star of each slider of the page.
	static List<Rect> Stars()
	{
		List<Rect> stars = new List<Rect>();
		foreach (GUIRecord g in EngineHost.LastGUI)
			if (g.Text == "Star") stars.Add(g.Rect);
		return stars;
	}

	static string Names()
	{
		string names = "";
		// Names are joined with trailing commas, so two rounds compare as whole strings.
		foreach (GirlAttribTmp g in GameObject.Find("GirlGeneration").GetComponents(typeof(GirlAttribTmp))) names += g.Name + ",";
		return names;
	}

	static List<Color> EyeColours()
	{
		List<Color> eyes = new List<Color>();
		foreach (GirlAttribTmp g in GameObject.Find("GirlGeneration").GetComponents(typeof(GirlAttribTmp))) eyes.Add(g.EyesColorRGB);
		return eyes;
	}

	static string Text(string name) { return ((UIControl_Text)UISystem.GetControlByName(name)).GetText(); }

}
