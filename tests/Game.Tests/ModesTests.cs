/*
 * Drives the game scene through a saved girl's state and the main menu's Resume button. It then
 * reads the current mode id and the saved attributes to check daily rewards, achievements, upsell
 * and IAP adverts, and game-ending breakups. In each test SavedGirl runs before Visit: it boots
 * and writes the prefs that Resume reads. Visit loads the main menu, taps Resume and runs frames
 * until the game scene is in, so the mode read after it is the first one the resumed game picks.
 * Tap always adds a frame, so the UI has handled the tap before the next assertion.
 */
using System;
using UnityEngine;
using Xunit;
using com.amazon.device.iap.cpt;

// The game scene's other modes, reached as a user does: a saved girl, Resume on the main menu. The build is free.
public class ModesTests
{
	// Boots and saves a girl (average type) with the given level, score and mood, as an earlier run left her.
	static void SavedGirl(int level, int score, int mood)
	{
		GameRun.Boot();
		PlayerAttributes.SetFirstName("Sam");
		GirlAttributes.SetString("Name", "Anna");
		GirlAttributes.SetInt("DialogueTypeMask", DialogueType.Mask_Average);
		GirlAttributes.SetLevel(level);
		GirlAttributes.SetInt("Score", score);
		GirlAttributes.SetInt("Mood", mood);
		GirlAttributes.SetInt("DoneGreeting", 1);
		// A fresh start of the app: no achievement is waiting for its popup, each is checked again.
		Achievements.s_Initialised = false;
		Achievements.s_Achievements = new UnityScript.Lang.Array();
		Achievements.s_AwardedAchievements = new UnityScript.Lang.Array();
	}

	// The main menu (which asks the server for the date), then Resume.
	static void Visit()
	{
		EngineHost.LoadScene(Loader.SCENE_MAINMENU);
		EngineHost.Frames(2);
		Tap("Title_Screen_Resume");
		// Waits at most 100 frames for the game scene. If it never loads, the loop still ends and
		// the assertions that follow fail on the mode.
		for (int i = 0; i < 100 && EngineHost.LoadedScene != Loader.SCENE_GAME; i++) EngineHost.Frame();
		EngineHost.Wait(1);
	}

	static void Tap(string name)
	{
		GameRun.Tap(name);
		EngineHost.Frame();
	}

	static int Mode()
	{
		return GameLogicController.CurrentModeIdS();
	}

	[Fact]
	public void TheDailyRewardClimbsADayLaterAndStartsAgainAfterALongerGap()
	{
		GameRun.WithServer(delegate(AppControlServer server)
		{
			SavedGirl(3, 150, 20);
			Visit();
			Assert.Equal(GameModes.DailyReward, Mode());
			Tap("DailyReward_Bottom");
			// Money starts at 200 after a boot (the store tests see the same amount), so day 0's
			// reward here is 50.
			Assert.Equal(250, PlayerAttributes.GetMoney());

			// One day later the ladder moves to day 1, worth 100, taking money from 250 to 350,
			// and one uninterrupted day is counted.
			server.DaysAhead = 1;
			Visit();
			Assert.Equal(1, DailyRewardChecker.DayNumber());
			Tap("DailyReward_Bottom");
			Assert.Equal(350, PlayerAttributes.GetMoney());
			Assert.Equal(1, DailyRewardChecker.GetUninterruptedDays());

			// A second visit on the same day offers no reward.
			Visit();
			Assert.NotEqual(GameModes.DailyReward, Mode());

			// A four-day gap drops the ladder back to day 0 (50 more, giving 400) and resets the
			// uninterrupted count to 0.
			server.DaysAhead = 4;
			Visit();
			Assert.Equal(0, DailyRewardChecker.DayNumber());
			Tap("DailyReward_Bottom");
			Assert.Equal(400, PlayerAttributes.GetMoney());
			Assert.Equal(0, DailyRewardChecker.GetUninterruptedDays());
		});
	}

	[Fact]
	public void AfterTheFifthDayTheLadderStartsAgainAndTheTwentyNinthDayInARowAddsAThousand()
	{
		GameRun.WithServer(delegate(AppControlServer server)
		{
			SavedGirl(3, 150, 20);
			DateTime yesterday = DateTime.Now.AddDays(-1);
			// The last award is written one day back as year-month-day-hour-minute with no zero
			// padding, so this visit counts as the next day in a row.
			PlayerPrefs.SetString("Reward_LastAwardedTime", yesterday.Year + "-" + yesterday.Month + "-" + yesterday.Day + "-" + yesterday.Hour + "-" + yesterday.Minute);
			// Day 4 is the fifth rung, so the next reward wraps to day 0.
			PlayerPrefs.SetInt("Reward_DayNumber", 4);
			DailyRewardChecker.SetUninterruptedDays(28);

			Visit();
			Assert.Equal(0, DailyRewardChecker.DayNumber());
			Assert.Equal("Collect 0 more rewards\nfor 1000 free coins!", ((UIControl_Text)UISystem.GetControlByName("DailyReward_UninterruptedText")).GetText());
			Tap("DailyReward_Bottom");

			// 200 to start, 50 for day 0, and 1000 because the 28 uninterrupted days become 29;
			// the count then goes back to 0.
			Assert.Equal(200 + 50 + 1000, PlayerAttributes.GetMoney());
			Assert.Equal(0, DailyRewardChecker.GetUninterruptedDays());
		});
	}

	[Fact]
	public void TheTenthShakeEarnsAnAchievementShownAfterHerNextStatement()
	{
		SavedGirl(1, 20, 0);
		// Nine earlier shakes, so the shake below is the tenth.
		PlayerPrefs.SetInt("Stats_Shaken", 9);
		Visit();
		Tap("Agree");
		EngineHost.Wait(4);

		EngineHost.Shake();
		EngineHost.Wait(4);
		Tap("Talk");
		Tap("Agree");
		EngineHost.Wait(4);

		// The award was earned at the shake but shown only once her next statement was answered.
		Assert.Equal(GameModes.AwardAchievement, Mode());
		Assert.Equal("Shaken, Not Stirred", ((UIControl_Text)UISystem.GetControlByName("InGameAchievement_Title")).GetText());
		Assert.True(Achievements.IsAwarded(13));
		Tap("Continue");
		Assert.Equal(GameModes.ActivitySelect, Mode());
	}

	[Fact]
	public void AtTheUpsellLevelTheFreeVersionAsksForTheFullGameUntilAPurchase()
	{
		SavedGirl(9, 755, 20);
		PlayerPrefs.SetInt("achievement_awarded_9", 1);
		PlayerPrefs.SetInt("achievement_awarded_17", 1);
		Visit();
		Tap("Agree");
		Tap("Continue");
		Tap("Later");
		EngineHost.Wait(1);
		// Starting at level 9 with score 755, the taps above bring her to the configured upsell
		// level.
		Assert.Equal(Config.GetInt("upsell_level"), GirlAttributes.GetLevel());
		Assert.Equal(GameModes.GetFullVersion, Mode());

		Tap("View advert");
		EngineHost.Frames(5);
		// Watching the advert adds 20 coins to the starting 200 and leaves the mode unchanged.
		Assert.Equal(220, PlayerAttributes.GetMoney());
		Assert.Equal(GameModes.GetFullVersion, Mode());

		Tap("New game");
		Assert.Equal(GameModes.IAPAdvert, Mode());
		Tap("Upgrade");
		EngineHost.Frames(5);
		// Without a granted purchase the Upgrade tap changes nothing. The grant makes the next tap
		// succeed, which turns off the free version and moves on to her statement.
		Assert.Equal(GameModes.IAPAdvert, Mode());
		AmazonIapV2Impl.GrantNextPurchaseForTest();
		Tap("Upgrade");
		EngineHost.Wait(1);

		Assert.False(Build.IsFreeVersion());
		Assert.Equal(GameModes.GirlStatement, Mode());
		Tap("Agree");
		Assert.Equal(GameModes.EmoteFeedback, Mode());
	}

	[Fact]
	public void TheFreeVersionShowsTheIAPAdvertOnEvery7thStatementFromLevel6()
	{
		// At level 5 the counter at 6 still gives a plain statement; at level 7 the same counter
		// shows the advert.
		SavedGirl(5, 355, 20);
		PlayerPrefs.SetInt("IAPAdvertLogicCounter", 6);
		Visit();
		Assert.Equal(GameModes.GirlStatement, Mode());

		SavedGirl(7, 480, 20);
		PlayerPrefs.SetInt("IAPAdvertLogicCounter", 6);
		Visit();
		Assert.Equal(GameModes.IAPAdvert, Mode());
		Tap("Later");
		Assert.Equal(GameModes.GirlStatement, Mode());
	}

	[Fact]
	public void BreakingUpSheFirstPleadsThenLeavingEndsTheGame()
	{
		SavedGirl(3, 150, 20);
		Visit();
		Tap("Agree");
		Tap("Actions");
		Tap("Break up with her");
		Tap("Stay");
		Assert.Equal(GameModes.ActivitySelect, Mode());
		// Choosing Stay keeps the game going but sets her mood to Bad.
		Assert.Equal(MoodTypes.Bad, GirlAttributes.GetMood());

		Tap("Actions");
		Tap("Break up with her");
		Tap("Leave her");
		Assert.Equal(GameModes.Breakup, Mode());
		Assert.False(GirlAttributes.CanResumeGame());
		EngineHost.Wait(6);
		Assert.NotNull(ScreenView.Find("Game_Over"));
		EngineHost.Wait(6);
		for (int i = 0; i < 100 && EngineHost.LoadedScene != Loader.SCENE_MAINMENU; i++) EngineHost.Frame();
		// After the game over and the loader, the main menu has no Resume button.
		Assert.Null(UISystem.GetControlByName("Title_Screen_Resume"));
	}

	[Fact]
	public void AnAnswerThatTakesHerScoreBelowZeroEndsTheGame()
	{
		SavedGirl(1, 3, 0);
		Visit();

		// With a score of 3, this answer takes her score below zero.
		Tap("Disgusted");

		Assert.Equal(GameModes.Breakup, Mode());
		Assert.False(GirlAttributes.CanResumeGame());
	}
}
