/*
 * Registers the game over control and starts the page in its inactive mode, which waits for the
 * Breakup mode before it shows.
 */
using UnityEngine;
using SummerTime;

[System.Serializable]
public class UIPage_GameOver : UIPage
{
	public UIPage_GameOver() : base()
	{
	}

	public override bool Initialise()
	{
		if ( UIControlFactory.HasInstance() ) {
			RegisterControl(UIControlFactory.Instance().CreateControl("Game_Over"));
			this.RegisterMode(new UIPageMode_GameOver_Inactive(), LogicModeID.Inactive);
			this.RegisterMode(new UIPageMode_GameOver_Active(), LogicModeID.Active);
			SetLogicMode(LogicModeID.Inactive);
		}
		return true;
	}
}
