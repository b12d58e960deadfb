/*
 * Shows an awarded achievement as an overlay page. The page registers a continue button, a title
 * and a top bar, then waits in Inactive until the game enters its award-achievement mode. Active
 * pops the next awarded achievement, sets its title, adds its icon to UISystem, plays a sound and
 * pauses the music. The continue button appears only while Celebrate is false, and clicking it
 * sets UITasks.AwardAchievementEnded and returns to Inactive. End removes the icon and restores
 * the jukebox's earlier pause state.
 */
using System;
using UnityEngine;

[System.Serializable]
public class UIPageMode_Achievement_Inactive : UIPageMode
{
	public override void Begin( int PreviousMode )
	{
		GetUIPage().SetControlsVisible(false);
	}

	public override void Update()
	{
		if ( GameLogicController.CurrentModeIdS() == GameModes.AwardAchievement )
		{
			SetLogicMode( LogicModeID.Active );
		}
	}
}

[System.Serializable]
public class UIPageMode_Achievement_Active : UIPageMode
{
	public bool m_WasJukeboxPaused;
	
	public override void Begin( int PreviousMode )
	{
		int a = Achievements.PopAwardedAchievement();
	
		// Correct title
		UIControl_Text ct = (UIControl_Text) GetUIPage().GetControlByName("InGameAchievement_Title");
		if ( ct != null )
		{
			ct.SetText( Achievements.GetAchievementTitle(a) );
		}
	
	
		// Create an achievement icon
		UIControl_TextureRegion ctr = (UIControl_TextureRegion) UIControlFactory.Instance().CreateControl("InGameAchievement_Icon");
		if ( ctr != null )
		{
			ctr.SetTextureName( Achievements.GetAchievementTextureName(a) );
			UISystem.AddControl(ctr);
		}
	
		GetUIPage().SetControlsVisible(true);
		// Control 0 is the continue button, registered first in Initialise; it stays hidden until
		// Update shows it.
		GetUIPage().GetControl(0).SetVisible(false);
		SoundFX.PlayAudioClip("audio__fx_achievement_awarded");
		
		// The earlier pause state is saved so End restores it instead of always unpausing.
		m_WasJukeboxPaused = MusicJukebox.IsPaused();
		MusicJukebox.SetPaused(true);
	}

	public override void Update()
	{
		if ( !MotorTasks.Celebrate )
		{
			UIControl_Button b = (UIControl_Button) GetUIPage().GetControl(0);
			b.SetVisible(true);
			b.SetEnabled(true);
			if ( b.Clicked() )
			{
				UITasks.AwardAchievementEnded = true;
				SetLogicMode( LogicModeID.Inactive );
			}
		}
	}

	public override void End( int NextMode )
	{
		UIControl c = UISystem.GetControlByName("InGameAchievement_Icon");
		if ( c != null ) UISystem.RemoveControl( c );
		MusicJukebox.SetPaused(m_WasJukeboxPaused);
	}

}

[System.Serializable]
public class UIPage_Achievement : UIPage
{
	public override bool Initialise()
	{
		// Without a factory instance nothing is registered and no mode is set, yet true is still
		// returned.
		if ( UIControlFactory.HasInstance() )
		{
			RegisterControl( UIControlFactory.Instance().CreateControl("InGameAchievement_ButtonContinue") );
			RegisterControl( UIControlFactory.Instance().CreateControl("InGameAchievement_Title") );
			RegisterControl( UIControlFactory.Instance().CreateControl("InGameAchievement_TopHud") );
	
			RegisterMode( new UIPageMode_Achievement_Inactive() , LogicModeID.Inactive );
			RegisterMode( new UIPageMode_Achievement_Active() , LogicModeID.Active );
			SetLogicMode( LogicModeID.Inactive );
		}
		
		return true;
	}
}
