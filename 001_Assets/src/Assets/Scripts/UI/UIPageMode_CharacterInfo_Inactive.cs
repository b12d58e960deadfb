/*
 * Hides the character information page and polls UITasks.ShowGirlInfo each frame to switch back to
 * the active mode.
 */
using System;
using UnityEngine;

[System.Serializable]
public class UIPageMode_CharacterInfo_Inactive : UIPageMode
{
	public override void Begin(int PreviousMode){
		GetUIPage().SetControlsVisible(false);
	}

	public override void Update(){
		if ( UITasks.ShowGirlInfo )
			SetLogicMode(LogicModeID.Active);
	}
}
