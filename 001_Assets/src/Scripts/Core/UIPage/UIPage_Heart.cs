/*
 * Sets up the heart hud page: the empty and full heart images, level and money text and a coin
 * icon, plus its inactive and active modes, starting inactive.
 */
using UnityEngine;
[System.Serializable()]
public class UIPage_Heart : UIPage
{
public override bool Initialise() {
	// Registers nothing without a control factory but still returns true.
	if(UIControlFactory.HasInstance())	{
		RegisterControl(UIControlFactory.Instance().CreateControl("Heart_Empty"));
		RegisterControl(UIControlFactory.Instance().CreateControl("Heart_FullRed"));
		RegisterControl(UIControlFactory.Instance().CreateControl("Heart_FullBlue"));
		RegisterControl(UIControlFactory.Instance().CreateControl("Heart_LevelText"));
		RegisterControl(UIControlFactory.Instance().CreateControl("Heart_MoneyText"));
		RegisterControl(UIControlFactory.Instance().CreateControl("Heart_MoneyCoin"));
		RegisterMode(new UIPageMode_Heart_Inactive(),LogicModeID.Inactive);
		RegisterMode(new UIPageMode_Heart_Active(),LogicModeID.Active);
		SetLogicMode(LogicModeID.Inactive);
	}
	
	return true;
}
public UIPage_Heart() {
}
}
