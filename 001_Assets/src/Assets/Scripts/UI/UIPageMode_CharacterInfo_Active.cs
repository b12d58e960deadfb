/*
 * Shows the character information page and closes it when asked to. Begin makes the page visible
 * and fills its text labels from GirlAttributes. Update hands control back to the inactive mode
 * once UITasks.ShowGirlInfo goes false: by a click on button 0, by a full-version prompt, or by
 * the LevelUp game mode.
 */
using System;
using UnityEngine;
using SummerTime;

[System.Serializable]
public class UIPageMode_CharacterInfo_Active : UIPageMode
{
	public UIPageMode_CharacterInfo_Active() : base()
	{
	}

	/// <summary>
	/// Each cast needs the named control to exist as a text control on the page;
	/// UIPage_GirlInfo.Initialise registers all four names.
	/// </summary>
	public virtual void UpdateControls(){
		var label = (UIControl_Text)GetUIPage().GetControlByName("GirlSelect_GirlName");
		label.SetText(GirlAttributes.GetString("Name"));
		label = (UIControl_Text)GetUIPage().GetControlByName("GirlSelect_LikesDislikes_InGame");
		// The suffix takes its day count from TotalTurns, so 12 turns reads ", dating you for 12
		// days".
		label.SetText(GirlAttributes.GetLikesDislikesString(", dating you for " + GirlAttributes.GetInt("TotalTurns") + " days", true));
		label = (UIControl_Text)GetUIPage().GetControlByName("GirlSelect_Attributes_Left");
		label.SetText(GirlAttributes.GirlInfoLeftString());
		
		label = (UIControl_Text)GetUIPage().GetControlByName("GirlSelect_Attributes_Right");
		label.SetText(GirlAttributes.GirlInfoRightString());
	}

	public override void Begin(int PreviousMode){
		GetUIPage().SetControlsVisible(true);
		UpdateControls();
	}

	public override void Update(){
		// Any one of the three checks is enough to close the page, and that happens in the same
		// frame.
		if ( GetUIPage().GetClickedButtonIndex() == 0 )
			UITasks.ShowGirlInfo = false;
		if ( UITasks.GetFullVersion ) UITasks.ShowGirlInfo = false;
		if ( GameLogicController.CurrentModeIdS() == GameModes.LevelUp ) UITasks.ShowGirlInfo = false;
		if ( !UITasks.ShowGirlInfo )
			SetLogicMode(LogicModeID.Inactive);
	}
}
