/*
 * Shows the plea choice while UITasks.Plead is set. When it activates it resets
 * UITasks.PleadNextGameMode to -1, then writes the player's choice there. The first button, a
 * variant-specific leave control, picks Breakup. The stay button picks ActivitySelect.
 */
using UnityEngine;
[System.Serializable()]
public class UIPageMode_Plead : UIPageMode
{
public virtual  bool ShouldBeInactive() {
	return (!UITasks.Plead);
}
public UIPageMode_Plead() {
}
}
[System.Serializable()]
public class UIPageMode_Plead_Inactive : UIPageMode_Plead
{
public override void  Begin(int PreviousMode) {
	GetUIPage().SetControlsVisible(false);
}
public override void  Update() {
	if(!ShouldBeInactive())
		SetLogicMode(LogicModeID.Active);
}
public UIPageMode_Plead_Inactive() {
}
}
[System.Serializable()]
public class UIPageMode_Plead_Active : UIPageMode_Plead
{
public override void  Begin(int PreviousMode) {
	GetUIPage().SetControlsVisible(true);
	GetUIPage().SetControlsEnabled(true);
	
	// Clears any earlier choice so the -1 "nothing chosen" value holds until a button is pressed.
	UITasks.PleadNextGameMode = -1;
}
public override void  Update() {
	if(ShouldBeInactive()) {
		SetLogicMode(LogicModeID.Inactive);
	} else {
		int button_index = GetUIPage().GetClickedButtonIndex();
		if(button_index == 0) {
			UITasks.PleadNextGameMode = GameModes.Breakup;
			
		} else if(button_index == 1) {
			
			UITasks.PleadNextGameMode = GameModes.ActivitySelect;
		}
	}
}
public UIPageMode_Plead_Active() {
}
}
[System.Serializable()]
public class UIPage_Plead : UIPage
{
public override bool Initialise() {
	if(UIControlFactory.HasInstance())	{
		// Only the leave control differs by variant, so button indices stay the same for both.
		if (Game.IsMVG())
			RegisterControl(UIControlFactory.Instance().CreateControl("Plead_Leave_MVG"));
		else
			RegisterControl(UIControlFactory.Instance().CreateControl("Plead_Leave_MVB"));
		RegisterControl(UIControlFactory.Instance().CreateControl("Plead_Stay"));
		RegisterMode(new UIPageMode_Plead_Inactive(), LogicModeID.Inactive);
		RegisterMode(new UIPageMode_Plead_Active(),LogicModeID.Active);
		SetLogicMode(LogicModeID.Inactive);
	}
	
	return true;
}
public UIPage_Plead() {
}
}
