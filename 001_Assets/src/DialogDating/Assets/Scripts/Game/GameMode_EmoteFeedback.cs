/*
 * Waits for the girl's reaction to finish. It then goes to level-up, to an achievement award, or
 * to activity selection, taking the first of these that applies.
 */
using System;
using UnityEngine;
using Priralin;

/////////////////////////////////////////////////////////////////////
//
// GameMode_EmoteFeedback.cs
//

[Serializable]
public class GameMode_EmoteFeedback : GameLogicMode
{
	public GameMode_EmoteFeedback()
	{
	}
	
	///////////////////////////////////////////////////////////////////////////
	//
	//
	//
	public override void Update()
	{
		base.Update();
		
		if(MotorTasks.DoReact == true)
			return;
		
		if(GameTasks.DoLevelUp == true)
		{
			SetLogicMode(GameModes.LevelUp);
			return;
		}
		
		if(Achievements.HasAwardedAchievements() == true)
		{
			SetLogicMode(GameModes.AwardAchievement);
			return;
		}
		
		SetLogicMode(GameModes.ActivitySelect);
	}
}
