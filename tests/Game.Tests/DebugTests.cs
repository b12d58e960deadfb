/*
 * Each test boots, seeds a saved girl with a name and a score of 200, and loads the debug scene
 * directly through Open. It then taps buttons by label and checks the saved girl's score and
 * level, the reset back to the main menu, and the dialogue index chosen with the plus and minus
 * buttons.
 */
using UnityEngine;
using Xunit;
using static GameRun;

// The debug menu (scene 12) and the dialogue debugger (13), reached after a boot as from the main menu's Debug button.
public class DebugTests
{
	private static void Open(int scene)
	{
		GameRun.Boot();
		// A saved name is what makes CanResumeGame true, which the reset test checks before
		// tapping Reset.
		GirlAttributes.SetString("Name", "Jessica");
		GirlAttributes.SetInt("Score", 200);
		GirlAttributes.UpdateLevel();
		// No game played since launch: no line left for her to speak, no leftover game modes in the debugger.
		MotorTasks.Speak = null;
		GameLogicController.s_Instance = null;
		EngineHost.LoadScene(scene);
		EngineHost.Frames(2);
	}

	[Fact]
	public void ResetClearsTheSavedGirlAndBootsAgain()
	{
		Open(Loader.SCENE_DEBUG);
		Assert.True(GirlAttributes.CanResumeGame());

		Tap("Reset");
		// Reset boots again through several scenes, so frames run until the main menu loads; the
		// cap of 100 makes a stalled boot fail on the assert instead of looping forever.
		for (int i = 0; i < 100 && EngineHost.LoadedScene != Loader.SCENE_MAINMENU; i++) EngineHost.Frame();

		Assert.Equal(Loader.SCENE_MAINMENU, EngineHost.LoadedScene);
		Assert.False(GirlAttributes.CanResumeGame());
	}

	[Fact]
	public void LevelUpAndDownMoveTheScoreAndTheLevelShown()
	{
		Open(Loader.SCENE_DEBUG);
		int before = GirlAttributes.GetLevel();

		// The labels carry the current level, so each one is rebuilt from GetLevel before it is
		// tapped. From a score of 200, one level up gives 300, and two level downs then give 100:
		// each step moves the score by 100.
		Tap("Level up (" + before + ")");
		int up = GirlAttributes.GetLevel();
		Assert.Equal(300, GirlAttributes.GetInt("Score"));
		Assert.Equal(GirlAttributes.ComputeTargetLevel(300), up);
		Assert.NotNull(ScreenView.Find("Level down (" + up + ")"));

		Tap("Level down (" + up + ")");
		Tap("Level down (" + GirlAttributes.GetLevel() + ")");
		Assert.Equal(100, GirlAttributes.GetInt("Score"));
		Assert.True(GirlAttributes.GetLevel() < up);
		Assert.NotNull(ScreenView.Find("Level up (" + GirlAttributes.GetLevel() + ")"));
	}

	[Fact]
	public void TheDialogueDebuggerPlaysTheChosenLine()
	{
		Open(Loader.SCENE_DIALOGDEBUGGER);
		Tap("DialogDebugger_Plus1");
		Tap("DialogDebugger_Plus1");
		// Plus, plus, minus from index 0 leaves index 1, which both the Play label and
		// GetEntryByIndex(1) use.
		Tap("DialogDebugger_Less1");
		Tap("Play 1");

		DialogueEntry line = DialogueSheet.Instance().GetEntryByIndex(1);
		Assert.Same(line, MotorTasks.LastGirlStatement);
		Assert.Equal(line.Statement, MotorTasks.Speak);
		EngineHost.Frame();
		// Play stays disabled while the line is spoken and is enabled again after ten seconds.
		Assert.False(UISystem.GetControlByName("DialogDebugger_Play").IsEnabled());
		EngineHost.Wait(10);
		Assert.True(UISystem.GetControlByName("DialogDebugger_Play").IsEnabled());
	}

	[Fact]
	public void TheLineChoiceWrapsAroundTheSheet()
	{
		Open(Loader.SCENE_DIALOGDEBUGGER);
		int last = DialogueSheet.Instance().CountEntries() - 1;

		// From index 0, minus wraps to the last entry (count minus one), and plus from there wraps
		// back to 0.
		Tap("DialogDebugger_Less1");
		Assert.NotNull(ScreenView.Find("Play " + last));
		Tap("DialogDebugger_Plus1");
		Assert.NotNull(ScreenView.Find("Play 0"));
	}
}
