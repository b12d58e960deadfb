/*
 * Builds the menu bar page's controls and its inactive, disabled and active modes, starting
 * inactive.
 */
using UnityEngine;
[System.Serializable()]
public class UIPage_MenuBar : UIPage
{
public override bool Initialise() {
	if(UIControlFactory.HasInstance())	{
		RegisterControl(UIControlFactory.Instance().CreateControl("MenuBar_MainMenuButton"));
		// Leaving out the info button for Melnotra shifts the later controls down by one. The
		// active mode's store check goes through its named button rather than an index, so it
		// still works.
		if (!Game.IsMelnotra())
			RegisterControl(UIControlFactory.Instance().CreateControl("MenuBar_InfoButton"));
		RegisterControl(UIControlFactory.Instance().CreateControl("MenuBar_Store"));
		RegisterControl(UIControlFactory.Instance().CreateControl("MenuBar_Music"));
		RegisterControl(UIControlFactory.Instance().CreateControl("MenuBar_MusicDisabled"));
		RegisterControl(UIControlFactory.Instance().CreateControl("MenuBar_NextSong"));
		RegisterMode(new UIPageMode_MenuBar_Inactive(),LogicModeID.Inactive);
		RegisterMode(new UIPageMode_MenuBar_Disabled(),LogicModeID.Disabled);
		RegisterMode(new UIPageMode_MenuBar_Active(),LogicModeID.Active);
		SetLogicMode(LogicModeID.Inactive);
	}
	
	return true;
}
public UIPage_MenuBar() {
}
}
