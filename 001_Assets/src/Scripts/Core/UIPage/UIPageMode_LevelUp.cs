/*
 * Runs the level-up screen as two page modes. The inactive mode hides the page and switches to
 * active when the game logic enters the LevelUp game mode. The active mode sets the unlock text
 * and compares the current level with the maximum to pick one of three layouts. It also plays
 * sounds, spawns heart particles and pauses the music jukebox. Each frame it shows the buttons
 * that layout needs, sets UITasks.LevelUpEnded when one is pressed, and drops back to inactive
 * when the game mode changes. End undoes the particles, the sounds and the pause.
 */
using UnityEngine;
[System.Serializable()]
public class UIPageMode_LevelUp_Inactive : UIPageMode
{
public override void  Begin(int PreviousMode) {
	GetUIPage().SetControlsVisible(false);
}
public override void  Update() {
	int game_mode = GameLogicController.CurrentModeIdS();
	if(game_mode == GameModes.LevelUp)
		SetLogicMode(LogicModeID.Active);
}
public UIPageMode_LevelUp_Inactive() {
}
}
[System.Serializable()]
public class UIPageMode_LevelUp_Active : UIPageMode
{
/// <summary>
/// Chooses which buttons Update handles: 0 means the single continue button (control 1), 1 means
/// the maximum-level stay and let-go buttons (controls 3 and 4).
/// </summary>
public int m_Mode = 0;

/// <summary>
/// Holds the jukebox pause state captured in Begin, so End puts back whatever the player had rather
/// than always unpausing.
/// </summary>
public bool m_WasJukeboxPaused = false;

public float m_Timer = 0;

/// <summary>
/// Below the maximum level this lists the titles of up to five activities for the current level,
/// each on a "- " line under a heading. It returns an empty string when there are none. At the
/// maximum it returns an ending text picked by game variant. Example: activities A and B give "You
/// have unlocked\n- A\n- B".
/// </summary>
public virtual  string LevelUpText() {
	int currentlevel = GirlAttributes.GetLevel();
	string desc = string.Empty;
	UnityScript.Lang.Array newlyavail = ActivitySheet.Instance().ListAvailableForLevel(currentlevel);
	int MaxLevel = ActivitySheet.GetMaxLevel();
	if(currentlevel != MaxLevel)
	{
		if(newlyavail.length > 0) {
			desc += "You have unlocked\n";
			
			for(int i = 0; i < newlyavail.length && i < 5; ++i) {
				object item = newlyavail[i];
				if (!(item is ActivityDef)) item = Boo.Lang.Runtime.RuntimeServices.Coerce(item,typeof(ActivityDef));
				ActivityDef activity = (ActivityDef)item;
				desc += "- " + activity.Title + ((i != (newlyavail.length - 1)) ? "\n" : string.Empty);
			}
		}
	} else {
		if (Game.IsMVB())
			desc += Priralin.UIText.Get("ending_mvb");
		else if (Game.IsMVY())
				desc += Priralin.UIText.Get("ending_mvy");
			else
				desc += Priralin.UIText.Get("ending_mvg");
	}
	
	return desc;
}
public override void  Begin(int PreviousMode) {
	// Set up text for this level
	UIControl_Text control_text = UISystem.GetControlByName("LvlUp_Text") as UIControl_Text;
	if(control_text != null) {
		control_text.SetText(LevelUpText(), false);
		control_text.SetEnabled(true);
		control_text.SetVisible(true);
	}
	
	int maxlevel = ActivitySheet.GetMaxLevel();
	UnityScript.Lang.Array newlyavail = ActivitySheet.Instance().ListAvailableForLevel(GirlAttributes.GetLevel());
	
	// Display Continue button
	if(GirlAttributes.GetLevel() < maxlevel) {
		GetUIPage().GetControl(0).SetEnabled(true);
		GetUIPage().GetControl(0).SetVisible(true);
		GetUIPage().GetControl(1).SetEnabled(true);
		GetUIPage().GetControl(1).SetVisible(false);
		m_Mode = 0;
		SoundFX.PlayAudioClip("audio__fx_level_up");
	} else if(GirlAttributes.GetLevel() == maxlevel) {
		GetUIPage().GetControl(2).SetEnabled(true);
		GetUIPage().GetControl(2).SetVisible(true);
		GetUIPage().GetControl(3).SetEnabled(true);
		GetUIPage().GetControl(3).SetVisible(false);
		GetUIPage().GetControl(4).SetEnabled(true);
		GetUIPage().GetControl(4).SetVisible(false);
		m_Mode = 1;
		SoundFX.PlayAudioClip("audio__budspeaker_level20");
		SoundFX.PlayAudioClip("audio__fx_love_reached", true);
	} else {
		SoundFX.PlayAudioClip("audio__fx_level_up");
		GetUIPage().GetControl(5).SetEnabled(true);
		GetUIPage().GetControl(5).SetVisible(true);
		m_Mode = 0;
	}
	
	// Start hearts
	EnableHeartsParticles(true);
	
	m_WasJukeboxPaused = MusicJukebox.IsPaused();
	MusicJukebox.SetPaused(true);
	
	m_Timer = 0;
}
public override void  End(int NextMode) {
	EnableHeartsParticles(false);
	SoundFX.StopAudioClip("audio__fx_love_reached");
	SoundFX.StopAudioClip("audio__budspeaker_level20");
	
	MusicJukebox.SetPaused(m_WasJukeboxPaused);
}
public virtual void  EnableHeartsParticles(bool b) {
	if (b == true) {
		// The instance is looked up by the name given below, so repeated enables never create a
		// second copy and the disable branch can find it to destroy it.
		GameObject Emitters = GameObject.Find("HeartParticles");
		if (Emitters != null) return;
		GameObject instance = UnityEngine.Object.Instantiate(Resources.Load("shared/prefabs/Hearts")) as GameObject;
		instance.name = "HeartParticles";
	} else {
		GameObject Emitters = GameObject.Find("HeartParticles");
		if (Emitters != null) UnityEngine.Object.Destroy(Emitters);
	}
}
public override void  Update() {
	m_Timer += Time.deltaTime;
	
	int game_mode = GameLogicController.CurrentModeIdS();
	if(game_mode != GameModes.LevelUp) {
		SetLogicMode(LogicModeID.Inactive);
		return;
	}
	
	if(MotorTasks.Celebrate == true) {
		return;
	}
	
	if(m_Mode == 0) {
		UIControl_TextButton button = (UIControl_TextButton)GetUIPage().GetControl(1);
		button.SetEnabled(true);
		button.SetVisible(true);
		
		if (button.Clicked()) {
			UITasks.LevelUpEnded = true;
		}
	} else {
		UIControl_TextButton button = (UIControl_TextButton)GetUIPage().GetControl(3);
		button.SetEnabled(true);
		button.SetVisible(true);
		
		if (button.Clicked()) {
			UITasks.LevelUpEnded = true;
		} else {
			button = (UIControl_TextButton)GetUIPage().GetControl(4);
			if (Game.IsMVB() || Game.IsMVY())
				button.SetText("Let him go");
			button.SetEnabled(true);
			button.SetVisible(true);
			
			if(button.Clicked()) {
				// Clears the stored name before leaving for the main menu.
				GirlAttributes.SetString("Name", "");
				
				UITasks.LevelUpEnded = true;
				Loader.DoLoad(Loader.SCENE_MAINMENU);
			}
		}
	}
}
public UIPageMode_LevelUp_Active() {
}
}
