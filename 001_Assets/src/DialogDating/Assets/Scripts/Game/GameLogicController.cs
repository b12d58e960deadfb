/*
 * Runs the game's flow as a state machine with one shared instance, created on first use.
 * Initialise registers one mode object for each GameModes value, then starts in the Initial mode.
 * OnGUI passes each GUI call on to whichever mode is current. Initialise must run before OnGUI,
 * because OnGUI casts the current mode and calls into it. The static CurrentModeIdS reads the
 * current mode id through the same shared instance.
 */
using System;
using UnityEngine;

/////////////////////////////////////////////////////////////////////
//
// GameLogicController.cs
//

#pragma warning disable 0219

[Serializable]
public class GameLogicController : LogicController
{
	/// <summary>
	/// Filled in by Instance() on its first call, and nothing in this class sets it back to null.
	/// </summary>
	public static GameLogicController s_Instance = null;

	/// <summary>
	/// The constructor is private, so the only way to get an instance is through Instance().
	/// </summary>
	private GameLogicController() {}
	
	///////////////////////////////////////////////////////////////////////////
	//
	//
	//

	public override bool Initialise()
	{
		base.Initialise();

		// Not sure where else to put this and not sure why it happens but for some reason 
		// the speaking queue entries persist between sessions.
		//
		MotorTasks.Speak = null;
	
		// Register all the modes
		//
		RegisterMode(new GameMode_Initial(),			GameModes.Initial);
		RegisterMode(new GameMode_GirlStatement(),			GameModes.GirlStatement);
		RegisterMode(new GameMode_PlayerEmote(),			GameModes.PlayerEmote);
		RegisterMode(new GameMode_EmoteFeedback(),			GameModes.EmoteFeedback);
		RegisterMode(new GameMode_ActivitySelect(),			GameModes.ActivitySelect);
		RegisterMode(new GameMode_ActivityFeedback(),		GameModes.ActivityFeedback);
		RegisterMode(new GameMode_LevelUp(),				GameModes.LevelUp);
		RegisterMode(new GameMode_Breakup(),				GameModes.Breakup);
		RegisterMode(new GameMode_AwardAchievement(),		GameModes.AwardAchievement);
		RegisterMode(new GameMode_GetFullVersion(),			GameModes.GetFullVersion);
		RegisterMode(new GameMode_GetFullVersionFeedback(),	GameModes.GetFullFeedback);
		RegisterMode(new GameMode_Plead(),					GameModes.Plead);
		RegisterMode(new GameMode_DailyReward(), GameModes.DailyReward);
		RegisterMode(new GameMode_IAPAdvert(), GameModes.IAPAdvert);
		RegisterMode(new GameMode_OfferCoins(), GameModes.OfferCoins);
		RegisterMode(new GameMode_Outfit(), GameModes.Outfit);
		RegisterMode(new GameMode_WatchAdvert(), GameModes.WatchAdvert);
		RegisterMode(new GameMode_WatchATrailer(), GameModes.WatchATrailer);
		
		// The starting mode is set only after every mode has been registered above.
		SetLogicMode(GameModes.Initial);
		
		// Returns false whatever base.Initialise returned, and GameController discards the value
		// anyway.
		return false;
	}
	
	///////////////////////////////////////////////////////////////////////////
	//
	//
	//

	public virtual void OnGUI()
	{
		// The cast needs the current mode to be a GameLogicMode, which every GameMode_ class shown
		// here is.
		GameLogicMode mode = (GameLogicMode)(GetCurrentMode());
		mode.OnGUI();
	}

	///////////////////////////////////////////////////////////////////////////
	//
	//
	//
	public static GameLogicController Instance()
	{
		if (null == s_Instance)
			s_Instance = new GameLogicController();
		
		return s_Instance;
	}
	
	public static int CurrentModeIdS()
	{
		return Instance().CurrentModeId();
	}
}
