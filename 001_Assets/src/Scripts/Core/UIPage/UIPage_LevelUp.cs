/*
 * Builds the level-up page. The registration order fixes the indices that
 * UIPageMode_LevelUp_Active passes to GetControl, from 0 for LvlUp_Hud up to 5 for
 * LvlUp20Plus_Hud.
 */
using UnityEngine;
[System.Serializable()]
public class UIPage_LevelUp : UIPage
{
public override bool Initialise() {
	if(UIControlFactory.HasInstance()) {
		RegisterControl(UIControlFactory.Instance().CreateControl("LvlUp_Hud"));
		RegisterControl(UIControlFactory.Instance().CreateControl("LvlUp_ContinueBtn"));
		RegisterControl(UIControlFactory.Instance().CreateControl("LvlUp_Hud_Love"));
		RegisterControl(UIControlFactory.Instance().CreateControl("LvlUp_Stay"));
		RegisterControl(UIControlFactory.Instance().CreateControl("LvlUp_LetHerGo"));
		RegisterControl(UIControlFactory.Instance().CreateControl("LvlUp20Plus_Hud"));
		// Index 6 is never used by index; the active mode looks this text control up by name
		// instead.
		RegisterControl(UIControlFactory.Instance().CreateControl("LvlUp_Text"));
		RegisterMode(new UIPageMode_LevelUp_Inactive(),LogicModeID.Inactive);
		RegisterMode(new UIPageMode_LevelUp_Active(),LogicModeID.Active);
		SetLogicMode(LogicModeID.Inactive);
	}
	
	return true;
}
public UIPage_LevelUp() {
}
}
