/*
 * Debug scene that plays single dialogue lines on a character. It builds a character and motor
 * system and adds Play and step buttons. The user steps through DialogueSheet entries by 1 or 10
 * with wrap-around. Play hands the chosen statement to MotorTasks.Speak and stays disabled while a
 * statement is still set. OnGUI shows the current line's text.
 */
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public class DialogDebugger : MonoBehaviour
{
	/// <summary>
	/// Resets shared task state and initialises the controller singleton when the component object
	/// is constructed, before Start.
	/// </summary>
	public  DialogDebugger()
	{
		UITasks.Reset();
		GameTasks.Reset();
		DialogDebuggerController dialogDebuggerController = DialogDebuggerController.Instance();
		dialogDebuggerController.Initialise();
	}
	

	[System.NonSerialized]
	private static Character s_Character;
	
	private  GirlMotorSystem m_GirlMotorSystem;
	
	private  int m_CurrentLine;
	
	public  virtual  void  Start()
	{
		m_GirlMotorSystem = new GirlMotorSystem();
		s_Character = new Character(new CharacterAttributes(), MotorTasks.OutfitIndex);
		m_GirlMotorSystem.SetCharacter(s_Character);
		LoaderController.RemoveMusicNow();
		PositionCamera.DoPosition();
		UISystem.Initialise();
		FreeCamera.Initialise(Camera.main);
		VOPlayer.Initialise();
		FreeCamera.SetTargetGameObject(s_Character.GetGameObject());
		UISystem.AddControl(UIControlFactory.Instance().CreateControl("DialogDebugger_Play"));
		UISystem.AddControl(UIControlFactory.Instance().CreateControl("DialogDebugger_Plus1"));
		UISystem.AddControl(UIControlFactory.Instance().CreateControl("DialogDebugger_Plus10"));
		UISystem.AddControl(UIControlFactory.Instance().CreateControl("DialogDebugger_Less1"));
		UISystem.AddControl(UIControlFactory.Instance().CreateControl("DialogDebugger_Less10"));
		s_IsActive = true;
	}
	
	public  virtual  void  OnDisable()
	{
		UISystem.Shutdown();
		s_Character.Shutdown();
		s_Character = null;
		s_IsActive = false;
	}
	

	public static  Character GetCharacter()
	{
		return s_Character;
	}
	

	/// <summary>
	/// Looks up the control named "DialogDebugger_" plus the suffix; returns false when it is not
	/// found.
	/// </summary>
	public  virtual   bool BtnClicked( string Name )
	{
		UIControl_Button button = ((UIControl_Button)(UISystem.GetControlByName(RuntimeServices.op_Addition("DialogDebugger_", Name))));
		return !RuntimeServices.EqualityOperator(button, null) && button.Clicked();
	}
	
	public  virtual  void  Update()
	{
		// Character, game logic, motor system and camera update before the buttons are read.
		s_Character.Update();
		GameLogicController.Instance().Update();
		m_GirlMotorSystem.Update();
		FreeCamera.Update();
		
		if (BtnClicked("Plus1"))
		{
			m_CurrentLine++;
		}
		
		if (BtnClicked("Plus10"))
		{
			m_CurrentLine += 10;
		}
		
		if (BtnClicked("Less1"))
		{
			m_CurrentLine--;
		}
		
		if (BtnClicked("Less10"))
		{
			m_CurrentLine -= 10;
		}
		
		// Wraps the index once: with 50 entries, 48 + 10 = 58 becomes 8, and 3 - 10 = -7 becomes
		// 43.
		if (m_CurrentLine >= DialogueSheet.Instance().CountEntries())
		{
			m_CurrentLine -= DialogueSheet.Instance().CountEntries();
		}
		
		if (m_CurrentLine < 0)
		{
			m_CurrentLine = DialogueSheet.Instance().CountEntries() + m_CurrentLine;
		}
		
		UIControl_TextButton button = ((UIControl_TextButton)(UISystem.GetControlByName("DialogDebugger_Play")));
		
		if (!RuntimeServices.EqualityOperator(button, null))
		{
			button.SetText(RuntimeServices.op_Addition("Play ", (object)m_CurrentLine));
		}
		
		// Play is enabled only while Speak is null or empty, so a new line waits until the
		// previous one is cleared.
		if ((MotorTasks.Speak == null) || (MotorTasks.Speak.Length == 0))
		{
			button.SetEnabled(true);
			
			if (button.Clicked())
			{
				DialogueEntry dialogueEntry = DialogueSheet.Instance().GetEntryByIndex(m_CurrentLine);
				if (!RuntimeServices.EqualityOperator(dialogueEntry, null))
				{
					MotorTasks.Speak = dialogueEntry.Statement;
					MotorTasks.LastGirlStatement = dialogueEntry;
				}
			}
		}
		else
		{
			button.SetEnabled(false);
		}
		UISystem.Update();
	}
	
	public  virtual  void  LateUpdate()
	{
		HeadTracking.DoUpdate();
	}
	
	public  virtual  void  OnGUI()
	{
		FPSCount.DoGUI();
		OnScreenDebug.DoGUI();
		string dialog = null;
		// dialog stays null when the index has no entry, and null is passed to ProcessString.
		DialogueEntry dialogueEntry = DialogueSheet.Instance().GetEntryByIndex(m_CurrentLine);
		if (!RuntimeServices.EqualityOperator(dialogueEntry, null))
		{
			dialog = dialogueEntry.Statement;
		}
		GUI.Label(new RelRect(0, 0, 320, 480).GetRect(), StringProcessor.ProcessString(dialog));
	}
	
	/// <summary>
	/// True from Start until OnDisable.
	/// </summary>
	[System.NonSerialized]
	public static bool s_IsActive;
}
