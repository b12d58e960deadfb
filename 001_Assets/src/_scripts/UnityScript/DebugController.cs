/*
 * Debug menu scene: it builds a column of text buttons at startup, and each frame it toggles
 * settings or loads another scene for the buttons clicked. Toggle buttons write to Config, Build
 * or PlayerPrefs, then refresh every label through UpdateControlTexts. Scene buttons are checked
 * in a fixed order and the first one clicked wins. UISystem.Update runs only on frames where none
 * of them was clicked.
 */
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public class DebugController : MonoBehaviour
{
	
	/// <summary>
	/// Each button sits 40 pixels below the previous one, starting from y 0: Main menu at 0, Dialog
	/// Debugger at 160.
	/// </summary>
	public  virtual  UIControl_Button CreateButton( string text )
	{
		UIControl_TextButton button = ((UIControl_TextButton)(UIControlFactory.Instance().CreateControl("Debug_Options")));
		button._SetPos(new Vector2(0f, m_CurrYPos));
		m_CurrYPos += 40;
		button.SetText(text);
		UISystem.AddControl(button);
		return button;
	}
	
	public  virtual  void  Awake()
	{
		// UISystem must be initialised before CreateButton adds controls; OnDisable shuts it down.
		UISystem.Initialise();
		m_MainMenu = ((UIControl_TextButton)(CreateButton("Main menu")));
		m_HudTest = ((UIControl_TextButton)(CreateButton("Hud test")));
		m_CharacterEditor = ((UIControl_TextButton)(CreateButton("Character Editor")));
		m_Reset = ((UIControl_TextButton)(CreateButton("Reset")));
		m_DialogDebugger = ((UIControl_TextButton)(CreateButton("Dialog Debugger")));
		// Buttons created with empty text get their labels from UpdateControlTexts.
		m_DisableSounds = ((UIControl_TextButton)(CreateButton(string.Empty)));
		m_HDUI = ((UIControl_TextButton)(CreateButton(string.Empty)));
		m_LevelUp = ((UIControl_TextButton)(CreateButton(string.Empty)));
		m_LevelDown = ((UIControl_TextButton)(CreateButton(string.Empty)));
		m_Environments = ((UIControl_TextButton)(CreateButton(string.Empty)));
		m_FPSCounter = ((UIControl_TextButton)(CreateButton(string.Empty)));
		m_DebugPhysics = ((UIControl_TextButton)(CreateButton(string.Empty)));
		UpdateControlTexts();
	}
	

	public  virtual  void  UpdateControlTexts()
	{
		// Labels are rebuilt from the current values each call; "force_hd_ui" shows as on only
		// when it equals 1.
		m_HDUI.SetText(RuntimeServices.op_Addition(RuntimeServices.op_Addition("HD Hud (", (Config.GetInt("force_hd_ui") != 1) ? "off" : "on"), ")"));
		m_LevelUp.SetText(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Level up (", (object)GirlAttributes.GetLevel()), ")"));
		m_LevelDown.SetText(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Level down (", (object)GirlAttributes.GetLevel()), ")"));
		m_Environments.SetText(RuntimeServices.op_Addition("Environments ", (!Build.GetEnvironmentsEnabled()) ? "OFF" : "ON"));
		m_FPSCounter.SetText(RuntimeServices.op_Addition("FPS Counter ", (!Build.GetFPSCounterEnabled()) ? "OFF" : "ON"));
		m_DisableSounds.SetText(RuntimeServices.op_Addition("Sound ", (!Build.GetSoundEnabled()) ? "OFF" : "ON"));
		m_DebugPhysics.SetText(RuntimeServices.op_Addition("Show Achievements ", (PlayerPrefs.GetInt("debug_physics", 0) != 1) ? "OFF" : "ON"));
	}
	
	public  virtual  void  Update()
	{
		// Toggles are checked one after another, so several can apply in the same frame.
		if (m_HDUI.Clicked())
		{
			// Any value other than 1 counts as off and becomes 1.
			if (Config.GetInt("force_hd_ui") == 1)
			{
				Config.SetInt("force_hd_ui", 0);
			}
			else
			{
				Config.SetInt("force_hd_ui", 1);
			}
			
			UpdateControlTexts();
		}
		
		if (m_Environments.Clicked())
		{
			Build.SetEnvironmentsEnabled(!Build.GetEnvironmentsEnabled());
			UpdateControlTexts();
		}
		
		if (m_FPSCounter.Clicked())
		{
			Build.SetFPSCounterEnabled(!Build.GetFPSCounterEnabled());
			UpdateControlTexts();
		}
		
		if (m_DisableSounds.Clicked())
		{
			Build.SetSoundEnabled(!Build.GetSoundEnabled());
			UpdateControlTexts();
		}
		
		if (m_DebugPhysics.Clicked())
		{
			// Any nonzero value becomes 0, and 0 becomes 1.
			PlayerPrefs.SetInt("debug_physics", (PlayerPrefs.GetInt("debug_physics", 0) != 0) ? 0 : 1);
			UpdateControlTexts();
		}
		
		if (m_MainMenu.Clicked())
		{
			Loader.DoLoad(Loader.SCENE_MAINMENU);
		}
		else if (m_HudTest.Clicked())
		{
			Loader.DoLoad(Loader.SCENE_UISYSTEMTEST);
		}
		else if (m_CharacterEditor.Clicked())
		{
			// The editor is given the debug scene as its next level before it loads.
			CharacterEditor.s_NextLevel = Loader.SCENE_DEBUG;
			Loader.DoLoad(Loader.SCENE_CHARACTEREDITOR);
		}
		else if (m_Reset.Clicked())
		{
			// Wipes every saved preference, then restarts from the boot scene.
			PlayerPrefs.DeleteAll();
			Loader.DoLoad(Loader.SCENE_BOOT);
		}
		else if (m_DialogDebugger.Clicked())
		{
			Loader.DoLoad(Loader.SCENE_DIALOGDEBUGGER);
		}
		else
		{
			if (m_LevelUp.Clicked())
			{
				// Score moves by 100 per click, and the level is recomputed before the labels
				// refresh.
				GirlAttributes.SetInt("Score", GirlAttributes.GetInt("Score") + 100);
				GirlAttributes.UpdateLevel();
				UpdateControlTexts();
			}
			
			if (m_LevelDown.Clicked())
			{
				GirlAttributes.SetInt("Score", GirlAttributes.GetInt("Score") - 100);
				GirlAttributes.UpdateLevel();
				UpdateControlTexts();
			}
			UISystem.Update();
		}
	}
	

	public  virtual  void  OnDisable()
	{
		UISystem.Shutdown();
	}
	

	private  UIControl_TextButton m_MainMenu;
	
	private  UIControl_TextButton m_HudTest;
	
	private  UIControl_TextButton m_CharacterEditor;
	
	private  UIControl_TextButton m_Reset;
	
	private  UIControl_TextButton m_HDUI;
	
	private  UIControl_TextButton m_LevelUp;
	
	private  UIControl_TextButton m_LevelDown;
	
	private  UIControl_TextButton m_Environments;
	
	private  UIControl_TextButton m_FPSCounter;
	
	private  UIControl_TextButton m_DialogDebugger;
	
	private  UIControl_TextButton m_DisableSounds;
	
	private  UIControl_TextButton m_DebugPhysics;
	
	/// <summary>
	/// Y position for the next CreateButton call; grows by 40 each call.
	/// </summary>
	private  int m_CurrYPos;
}
