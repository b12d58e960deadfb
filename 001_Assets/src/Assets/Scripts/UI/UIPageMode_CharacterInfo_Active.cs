using System;
using UnityEngine;
using SummerTime;

[System.Serializable]
public class UIPageMode_CharacterInfo_Active : UIPageMode
{
	public UIPageMode_CharacterInfo_Active() : base()
	{
	}

	public virtual void UpdateControls(){
		var a = (UIControl_Text)(GetUIPage().GetControlByName("GirlSelect_GirlName"));
		a.SetText(GirlAttributes.GetString("Name"));
		a = (UIControl_Text)(GetUIPage().GetControlByName("GirlSelect_LikesDislikes_InGame"));
		String str = GirlAttributes.GetLikesDislikesString(", dating you for " + GirlAttributes.GetInt("TotalTurns") + " days", true);
		a.SetText(str);
		a = (UIControl_Text)(GetUIPage().GetControlByName("GirlSelect_Attributes_Left"));
		a.SetText(GirlAttributes.GirlInfoLeftString());
		
		a = (UIControl_Text)((GetUIPage().GetControlByName("GirlSelect_Attributes_Right")));
		a.SetText(GirlAttributes.GirlInfoRightString());
	}

	public override void Begin(int PreviousMode){
		GetUIPage().SetControlsVisible(true);
		UpdateControls();
	}

	public override void Update(){
		if ( GetUIPage().GetClickedButtonIndex() == 0 )
			UITasks.ShowGirlInfo = false;
		if ( UITasks.GetFullVersion ) UITasks.ShowGirlInfo = false;
		if ( GameLogicController.CurrentModeIdS() == GameModes.LevelUp ) UITasks.ShowGirlInfo = false;
		if ( !UITasks.ShowGirlInfo )
			SetLogicMode(LogicModeID.Inactive);
	}
}
