/*
 * Each test rebuilds all shared game state through Resume, which boots, saves a generated girl and
 * resumes her from the main menu. It then plays by tapping named controls and waiting in game
 * time, and checks the score, level, money, game mode, shown texts and playing animation. Answer
 * waits a fixed four seconds after a tap, and Bubble polls until the talk bubble is on screen.
 * OnScreen turns a bone's position into the coordinates EngineHost.Tap takes.
 */
using UnityEngine;
using Xunit;
using static GameRun;

// The game scene (4), reached as a user does: a girl saved by girl generation, Resume on the main menu.
// Her attributes are all 2 and she is a hippie, so the sheets' scores can be worked out by hand; the build is
// free, so a positive score change counts twice.
public class GameTests
{
	static void Resume(int score, int level, int mood)
	{
		GameRun.Boot();
		PlayerAttributes.SetFirstName("Sam");
		GirlAttribTmp girl = new GameObject("Girl").AddComponent<GirlAttribTmp>();
		girl.GenerateData();
		girl.Name = "Emily";
		girl.DialogueTypeMask = DialogueType.Mask_Average | DialogueType.Mask_Hippie;
		girl.Naughty = girl.Funny = girl.HealthConscious = girl.Affectionate = girl.Responsible = 2;
		girl.Smart = girl.Caring = girl.Affluent = girl.Feminine = girl.Sexy = 2;
		girl.MakeCurrent();
		GameController.ResetStateForNewGame();
		// Score, level and mood are written after ResetStateForNewGame, so they are the values the
		// resumed game reads.
		GirlAttributes.SetInt("Score", score);
		GirlAttributes.SetLevel(level);
		GirlAttributes.SetInt("Mood", mood);
		// Above level 1 the greeting counts as done; at level 1 she opens with the intro greeting.
		GirlAttributes.SetInt("DoneGreeting", level > 1 ? 1 : 0);
		EngineHost.LoadScene(Loader.SCENE_MAINMENU);
		EngineHost.Frames(2);
		Tap("Title_Screen_Resume");
		// Frames run until the game scene loads, capped at 100.
		for (int i = 0; i < 100 && EngineHost.LoadedScene != Loader.SCENE_GAME; i++) EngineHost.Frame();
		EngineHost.Wait(1);
	}

	// Answers her statement and waits for her reaction to end.
	static void Answer(string name)
	{
		Tap(name);
		// Four seconds covers her reaction, so the next tap finds the choice controls again.
		EngineHost.Wait(4);
	}

	static string Text(string name)
	{
		return ((UIControl_TextWithBackground)UISystem.GetControlByName(name)).GetText();
	}

	// Her statement, once its talk bubble shows.
	static string Bubble()
	{
		// Polls up to 40 quarter-second waits, ten seconds of game time, before reading the text.
		for (int i = 0; i < 40 && ScreenView.Find("TalkBubble_Text") == null; i++) EngineHost.Wait(0.25f);
		return Text("TalkBubble_Text");
	}

	static string Anim()
	{
		// Returns the first enabled animation state's name, or null when none plays.
		foreach (AnimationState s in GameController.GetCharacter().GetGameObject().animation)
			if (s.enabled) return s.name;
		return null;
	}

	// A body part where the camera sees it, in the player's screen pixels.
	static Vector2 OnScreen(string bone)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(GameObject.Find(bone).transform.position);
		// WorldToScreenPoint's y grows upward, so it is flipped against Screen.height for taps.
		return new Vector2(p.x, Screen.height - p.y);
	}

	[Fact]
	public void SheGreetsAndAnAgreeingAnswerScoresItsFeedbackTwiceInTheFreeVersion()
	{
		Resume(20, 1, 0);
		EngineHost.Wait(1);
		Assert.Equal(MoodTypes.Intro, MotorTasks.LastGirlStatement.MoodMask);
		Assert.Contains("Sam", Text("TalkBubble_Text"));

		Answer("Agree");

		// From a score of 20, agreeing adds a feedback of 5 twice, giving 30, while she stays at
		// level 1.
		Assert.Equal(30, GirlAttributes.GetInt("Score"));
		Assert.Equal(1, GirlAttributes.GetLevel());
		Assert.Equal(1, GirlAttributes.GetInt("DoneGreeting"));
		Assert.Equal(GameModes.ActivitySelect, GameLogicController.CurrentModeIdS());
	}

	[Fact]
	public void AGiftCostsItsPriceAndScoresHerLikingsThenSheLevelsUp()
	{
		Resume(20, 1, 0);
		Answer("Agree");
		Tap("Gift");

		Tap("Flowers -$20");
		EngineHost.Wait(6);

		// Affectionate, caring, feminine 2 x 2/4 + hippie 1 + 10, twice: 28
		Assert.Equal(58, GirlAttributes.GetInt("Score"));
		// Flowers take 20 of the starting 200, and the new score reaches level 2, so the level-up
		// mode opens until Continue is tapped.
		Assert.Equal(180, PlayerAttributes.GetMoney());
		Assert.Equal("180", Text("Heart_MoneyText"));
		Assert.Equal("2", Text("Heart_LevelText"));
		Assert.Equal(GameModes.LevelUp, GameLogicController.CurrentModeIdS());
		Assert.Contains("- Hug her", Text("LvlUp_Text"));
		Tap("Continue");
		EngineHost.Wait(2);
		Assert.NotEqual(GameModes.LevelUp, GameLogicController.CurrentModeIdS());
	}

	[Fact]
	public void AGiftSheCannotAffordOffersCoinsAndNotNowGoesBackToTheChoice()
	{
		Resume(20, 1, 0);
		Answer("Agree");
		Tap("Gift");

		Tap("Designer handbag -$500");

		// At 500 the bag costs more than the 200 held, so coins are offered; Not now leaves the
		// money and the post-greeting score of 30 unchanged.
		Assert.Equal(GameModes.OfferCoins, GameLogicController.CurrentModeIdS());
		Tap("Not now");
		Assert.Equal(GameModes.ActivitySelect, GameLogicController.CurrentModeIdS());
		Assert.Equal(200, PlayerAttributes.GetMoney());
		Assert.Equal(30, GirlAttributes.GetInt("Score"));
	}

	[Fact]
	public void WorkEarnsMoneyAndRestsUntilItsRenewTurnsHavePassed()
	{
		Resume(20, 1, 0);
		Answer("Agree");
		Tap("Activities");

		Tap("Work an extra shift +$60");
		EngineHost.Wait(6);

		// The shift adds 60 to the 200. A second shift before its renew turns have passed keeps
		// the mode on the choice and the money at 260.
		Assert.Equal(260, PlayerAttributes.GetMoney());
		Answer("Agree");
		Tap("Activities");
		Tap("Work an extra shift +$60");
		Assert.Equal(GameModes.ActivitySelect, GameLogicController.CurrentModeIdS());
		Assert.Equal(260, PlayerAttributes.GetMoney());
	}

	[Fact]
	public void AtTheTopLevelLettingHerGoEndsTheGame()
	{
		// A score of 355 at level 5 is the top level; she welcomes him back, and after agreeing no
		// Continue shows, only Let her go.
		Resume(355, 5, 20);
		Assert.Equal("You're back, Sam! I missed you.", Text("TalkBubble_Text"));

		Answer("Agree");

		Assert.Equal(ActivitySheet.GetMaxLevel(), GirlAttributes.GetLevel());
		Assert.Null(ScreenView.Find("Continue"));
		Tap("Let her go");
		EngineHost.Wait(1);
		// Letting her go clears the save and returns to the main menu.
		Assert.False(GirlAttributes.CanResumeGame());
		Assert.Equal(Loader.SCENE_MAINMENU, EngineHost.LoadedScene);
	}

	[Fact]
	public void ASlapOverridesATouchButATouchWaitsForTheSlapToEnd()
	{
		Resume(150, 3, 20);
		Answer("Agree");
		Tap("Touch");
		EngineHost.Wait(2);
		Vector2 head = OnScreen("B_Head");

		EngineHost.Tap(head.x, head.y);
		Assert.Equal("touch_face_pos", Anim());
		// A right-to-left swipe across the head plays the right slap. A tap during the slap does
		// not replace it, but three seconds later a tap plays the touch again.
		EngineHost.Swipe(head.x + 200, head.y, head.x - 200, head.y);
		Assert.Equal("slap_face_right", Anim());
		EngineHost.Tap(head.x, head.y);
		Assert.Equal("slap_face_right", Anim());
		EngineHost.Wait(3);
		EngineHost.Tap(head.x, head.y);
		Assert.Equal("touch_face_pos", Anim());
		EngineHost.Wait(3);
		Tap("Done");
	}

	[Fact]
	public void ATouchSheDoesNotLikeCostsTwentyFiveButAHeadTouchInAGoodMoodIsFree()
	{
		Resume(150, 3, 20);
		Answer("Agree");
		int score = GirlAttributes.GetInt("Score");
		Tap("Touch");
		EngineHost.Wait(2);

		Vector2 head = OnScreen("B_Head"), chest = OnScreen("B_Chest");
		EngineHost.Tap(head.x, head.y);
		EngineHost.Wait(3);
		// At mood 20, a head touch leaves the score as it was; the chest touch plays the negative
		// animation and takes 25 at once.
		Assert.Equal(score, GirlAttributes.GetInt("Score"));
		EngineHost.Tap(chest.x, chest.y);
		Assert.Equal("touch_chest_neg", Anim());
		Assert.Equal(score - 25, GirlAttributes.GetInt("Score"));
		EngineHost.Wait(3);
		Tap("Done");
	}

	[Fact]
	public void ShakingTheDeviceShakesHerAndCountsIt()
	{
		Resume(20, 1, 0);
		Answer("Agree");

		// One shake plays the shaken loop and adds one to the shaken count.
		EngineHost.Shake();
		EngineHost.Wait(1);

		Assert.Equal("ex_shaken_loop", Anim());
		Assert.Equal(1, Stats.GetShakenTimes());
	}

	[Fact]
	public void OutfitGoesRoundTheOwnedOutfitsAndTheDefault()
	{
		Resume(20, 1, 0);
		GirlAttributes.AddUniqueOutfit(1);
		Answer("Agree");
		Tap("Outfit");

		// With outfit 1 owned, Next goes to 1 and then to -1, the default.
		Tap("Next");
		Assert.Equal(1, GameController.GetCharacter().GetOutfitIndex());
		Tap("Next");
		Assert.Equal(-1, GameController.GetCharacter().GetOutfitIndex());
		Tap("Done");
		Assert.Equal(GameModes.ActivitySelect, GameLogicController.CurrentModeIdS());
	}

	[Fact]
	public void TheMenuBarTurnsTheMusicOffAndOnShowsHerCardAndGoesToTheMainMenu()
	{
		Resume(20, 1, 0);
		Answer("Agree");

		// The label names the current music state, so after Music on is tapped the button reads
		// Music off.
		Tap("Music on");
		Assert.False(MusicJukebox.GetActive());
		Tap("Music off");
		Assert.True(MusicJukebox.GetActive());
		Tap("Info");
		EngineHost.Frame();
		Assert.Equal("Emily", Text("GirlSelect_GirlName"));
		Tap("CharacterInfo_ButtonContinue");
		Assert.False(UITasks.ShowGirlInfo);
		Tap("Menu");
		EngineHost.Wait(1);
		Assert.Equal(Loader.SCENE_MAINMENU, EngineHost.LoadedScene);
	}

	[Fact]
	public void ResumedBeforeHerGreetingIsAnsweredSheGreetsWithAnotherLine()
	{
		Resume(20, 1, 0);
		// Leaving before answering and resuming gives a different intro line, which still holds
		// the player's name.
		string greeting = Bubble();
		Tap("Menu");
		EngineHost.Wait(1);
		Tap("Title_Screen_Resume");
		EngineHost.Wait(1);

		Assert.Equal(MoodTypes.Intro, MotorTasks.LastGirlStatement.MoodMask);
		Assert.NotEqual(greeting, Bubble());
		Assert.Contains("Sam", Bubble());
	}

	[Fact]
	public void QuittingAndResumingKeepsTheGirlHerLevelAndTheMoney()
	{
		Resume(20, 1, 0);
		Answer("Agree");
		Tap("Gift");
		Tap("Flowers -$20");
		EngineHost.Wait(6);
		Tap("Continue");
		Answer("Agree");
		// Read after the level-up is continued and another answer is given, so these are the
		// values that quitting must keep.
		int money = PlayerAttributes.GetMoney(), score = GirlAttributes.GetInt("Score");
		Tap("Menu");
		EngineHost.Wait(1);

		Tap("Title_Screen_Resume");
		EngineHost.Wait(2);

		Assert.Equal(Loader.SCENE_GAME, EngineHost.LoadedScene);
		Assert.Equal("You're back, Sam! I missed you.", Text("TalkBubble_Text"));
		Assert.Equal("2", Text("Heart_LevelText"));
		Assert.Equal(money, PlayerAttributes.GetMoney());
		Assert.Equal(score, GirlAttributes.GetInt("Score"));
	}

	[Fact]
	public void TheMakeoverOffersTheFullVersionWhenFreeAndOpensTheEditorWhenPaid()
	{
		Resume(50, 2, 2);
		Answer("Agree");
		Tap("Activities");
		// The makeover is reached through Down. In the free build it offers the full version and
		// Later stays in the game; after Unlock the same taps load the editor.
		Tap("Down");
		Tap("Give her a makeover");
		Tap("Later");
		Assert.Equal(Loader.SCENE_GAME, EngineHost.LoadedScene);

		Unlock();
		Answer("Agree");
		Tap("Activities");
		Tap("Down");
		Tap("Give her a makeover");
		for (int i = 0; i < 100 && EngineHost.LoadedScene != Loader.SCENE_CHARACTEREDITOR; i++) EngineHost.Frame();
		Assert.Equal(Loader.SCENE_CHARACTEREDITOR, EngineHost.LoadedScene);
	}

	[Fact]
	public void TurnedAwayFromTheCameraSheTurnsBackAfterTenSeconds()
	{
		Resume(20, 1, 0);
		Answer("Agree");
		Transform girl = GameController.GetCharacter().GetGameObject().transform;
		// Turned 180 degrees, she starts the quarter-turn animation between 9 and 10.5 seconds.
		// Her forward vector is then checked against the camera's horizontal position from the
		// world origin, with a cosine above 0.7.
		girl.rotation = girl.rotation * Quaternion.Euler(0, 180, 0);
		EngineHost.Wait(9);
		Assert.NotEqual("turn_ccw_quarter", Anim());
		EngineHost.Wait(1.5f);
		Assert.Equal("turn_ccw_quarter", Anim());
		Vector3 camera = Camera.main.transform.position;
		camera.y = 0;
		Assert.True(Vector3.Dot(camera.normalized, girl.rotation * Vector3.forward) > 0.7f);
	}
}
