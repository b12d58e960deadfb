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
		bool a = UITasks.ShowGirlInfo;
		if ( !a ) {
			a = UITasks.TextToAccept != null;
		}
		if ( !a ) {
			a = GameLogicController.CurrentModeIdS() == GameModes.AwardAchievement;
		}
		if ( !a ) {
			a = GameLogicController.CurrentModeIdS() == GameModes.DailyReward;
		}
		if ( !a ) {
			a = GameLogicController.CurrentModeIdS() == GameModes.IAPAdvert;
		}
		return a;
	}
}
