/*
 * Shows the emote buttons while UITasks.SelectEmote is set and girl info is hidden. Each active
 * frame it copies the clicked button index into UITasks.SelectedEmote, where index 0 to 4 follows
 * the registration order from disagree to agree.
 */
using UnityEngine;
[System.Serializable()]
public class UIPageMode_PlayerEmote_Inactive : UIPageMode
{
public override void  Begin(int PreviousMode) {
	GetUIPage().SetControlsVisible(false);
}
public override void  Update() {
	if(UITasks.SelectEmote && !UITasks.ShowGirlInfo)
		SetLogicMode(LogicModeID.Active);
}
public UIPageMode_PlayerEmote_Inactive() {
}
}
[System.Serializable()]
public class UIPageMode_PlayerEmote_Active : UIPageMode
{
public override void  Begin(int PreviousMode) {
	GetUIPage().SetControlsVisible(true);
}
public override void  Update() {
	if(UITasks.SelectEmote && !UITasks.ShowGirlInfo) {
		// Writes every frame, so SelectedEmote always reflects the result of this frame's click
		// check.
		UITasks.SelectedEmote = GetUIPage().GetClickedButtonIndex();
	} else {
        SetLogicMode(LogicModeID.Inactive);
    }
}
public UIPageMode_PlayerEmote_Active() {
}
}
[System.Serializable()]
public class UIPage_PlayerEmote : UIPage
{
/// <summary>
/// Builds nothing when no control factory exists, yet still reports success.
/// </summary>
public override bool Initialise() {
	if(UIControlFactory.HasInstance())	{
		RegisterControl(UIControlFactory.Instance().CreateControl("EmoteDisagree"));
		RegisterControl(UIControlFactory.Instance().CreateControl("EmoteDisgusted"));
		RegisterControl(UIControlFactory.Instance().CreateControl("EmoteSad"));
		RegisterControl(UIControlFactory.Instance().CreateControl("EmoteConfused"));
		RegisterControl(UIControlFactory.Instance().CreateControl("EmoteAgree"));
		RegisterMode(new UIPageMode_PlayerEmote_Inactive(),LogicModeID.Inactive);
		RegisterMode(new UIPageMode_PlayerEmote_Active(),LogicModeID.Active);
		SetLogicMode(LogicModeID.Inactive);
	}
	
	return true;
}
public UIPage_PlayerEmote() {
}
}
