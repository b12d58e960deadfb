using UnityEngine;

[System.Serializable]
public class GameMode_LevelUp : GameLogicMode
{
	public GameMode_LevelUp() :
		base()
	{
	}


	public override void Begin(int previousMode)
	{
		// Cleared on entry so the same level-up is not started again.
		GameTasks.DoLevelUp = false;
		MotorTasks.Celebrate = true;

		// The level is logged both in the event name and as the numeric value.
		Analytics.LogEvent("leveledUp", "leveledUp_" + GirlAttributes.GetLevel(), "leveledUp_" + GirlAttributes.GetLevel(), (long)GirlAttributes.GetLevel());
	}


	public override void Update()
	{
		// Waits for the UI animation and the celebration to finish. Resetting LevelUpEnded makes
		// this branch fire once.
		if (UITasks.LevelUpEnded && MotorTasks.Celebrate == false)
		{
			UITasks.LevelUpEnded = false;

			// Must run before HasAwardedAchievements is checked below.
			Achievements.Update();
			// Free build: at levels 2-3 a video advert is shown if one is available. At level 6
			// and above the IAP screen always wins, skipping the achievement screen. Levels 4-5,
			// and levels 2-3 with no video, fall through to achievements.
			if (Build.IsFreeVersion())
			{
				// Display advert in free version at levels 2 and 3
				if(GirlAttributes.GetLevel() >= 2 && GirlAttributes.GetLevel() < 4 && VideoAds.IsVideoAvailable())
				{
					// Play advert if one is available
					SetLogicMode(GameModes.WatchAdvert);
				}
				else if(GirlAttributes.GetLevel() >= 6)
				{
					// Display IAP screen
					// Display on every level up the player got, so the engagement will last through a few levels
					SetLogicMode(GameModes.IAPAdvert);
				}
				else if (Achievements.HasAwardedAchievements())
					SetLogicMode(GameModes.AwardAchievement);
				else
					SetLogicMode(GameModes.GirlStatement);
			}
			else
			{
				if (Achievements.HasAwardedAchievements())
					SetLogicMode(GameModes.AwardAchievement);
				else
					SetLogicMode(GameModes.GirlStatement);
			}
		}
	}
}
