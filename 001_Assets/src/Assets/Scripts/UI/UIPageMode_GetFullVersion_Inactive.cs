/*
 * Keeps the full-version page hidden until UITasks.GetFullVersion turns true, then switches it to
 * active.
 */
using System;
using UnityEngine;

[System.Serializable]
public class UIPageMode_GetFullVersion_Inactive : UIPageMode_GetFullVersion
{
	public UIPageMode_GetFullVersion_Inactive() : base()
	{
	}

	public override void Begin(int PreviousMode){
		GetUIPage().SetControlsVisible(false);
	}

	public override void Update(){
		if ( !ShouldBeInactive() )
			SetLogicMode(LogicModeID.Active);
	}
}
