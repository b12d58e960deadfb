/*
 * Keeps the heart display hidden until none of the base class conditions hold, then switches it
 * back to active.
 */
using System;
using UnityEngine;

[System.Serializable]
public class UIPageMode_Heart_Inactive : UIPageMode_Heart
{
	public UIPageMode_Heart_Inactive() : base()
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
