/*
 * Base for both heart modes. It decides when the heart display must give way to other screens.
 */
using System;
using UnityEngine;
using SummerTime;

[System.Serializable]
public class UIPageMode_Heart : UIPageMode
{
	public UIPageMode_Heart() : base()
	{
	}

	public virtual bool ShouldBeInactive(){
		// Each later check runs only while none of the earlier ones has already hidden the heart.
		bool inactive = UITasks.ShowGirlInfo;
		if ( !inactive ) {
			inactive = UITasks.TextToAccept != null;
		}
		if ( !inactive ) {
			inactive = GameLogicController.CurrentModeIdS() == GameModes.AwardAchievement;
		}
		if ( !inactive ) {
			inactive = GameLogicController.CurrentModeIdS() == GameModes.DailyReward;
		}
		if ( !inactive ) {
			inactive = GameLogicController.CurrentModeIdS() == GameModes.IAPAdvert;
		}
		return inactive;
	}
}
