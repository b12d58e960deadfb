/*
 * Celebrates an awarded achievement and waits for the UI to report that it has finished. While
 * more awards are pending, it switches back to this same mode. After that it goes to activity
 * selection or to the buy check. Begin does not call base.Begin.
 */
using System;
using UnityEngine;

/////////////////////////////////////////////////////////////////////
//
// GameMode_AwardAchievement.cs
//

[Serializable]
public class GameMode_AwardAchievement : GameLogicMode
{
	public GameMode_AwardAchievement()
	{
	}

	///////////////////////////////////////////////////////////////////////////
	//
	//
	//

    public override void Begin(int previousMode)
	{
		GameTasks.DoAwardAchievement = false;
		
		MotorTasks.Celebrate = true;
    }
	
	///////////////////////////////////////////////////////////////////////////
	//
	//
	//

	public override void Update()
	{
		if(UITasks.AwardAchievementEnded == true)
		{
			// Cleared so that one end signal is not handled twice.
			UITasks.AwardAchievementEnded = false;	// Acknowledged just now please :-)
			
			// Switching to this same mode again handles the next pending award.
			if(Achievements.HasAwardedAchievements())
				SetLogicMode(GameModes.AwardAchievement);
			else
			{
				if(Build.ShouldJumpToBuyCheck() == false)
					SetLogicMode(GameModes.ActivitySelect);
				else
					SetLogicMode(GameModes.GetFullVersion);
			}
		}
    }
}
