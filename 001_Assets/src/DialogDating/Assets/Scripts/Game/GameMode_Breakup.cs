/*
 * Shows and speaks the girl's breakup line and resets her attributes. After an 11.5 second
 * countdown, it loads the main menu scene.
 */
using System;
using Priralin;
using UnityEngine;

/////////////////////////////////////////////////////////////////////
//
// GameMode_Breakup.cs
//

[Serializable]
public class GameMode_Breakup : GameLogicMode
{
	public float m_Timer;

	///////////////////////////////////////////////////////////////////////////
	//
	//
	//

	public override void Begin(int previousMode)
	{
		// Countdown in seconds, reduced each frame by Time.deltaTime in Update.
		m_Timer	= 11.5f;
		
		// The entry is used without a null check, so the sheet needs a breakup entry for the
		// current dialogue mask and level.
		DialogueEntry entry = DialogueSheet.Instance().GetEntryWithParameters(MoodTypes.Breakup, GirlAttributes.GetDialogueTypeMask(), GirlAttributes.GetLevel(), true);
		
		UITasks.TalkBubble			= entry.Statement;
		MotorTasks.Speak 			= entry.Statement;
		MotorTasks.LastGirlStatement= entry;
		
		// Reset comes after the lookup, so the mask and level used above are read before they are
		// cleared.
		GirlAttributes.Reset();
	}

	///////////////////////////////////////////////////////////////////////////
	//
	//
	//
	public override void Update()
	{
		m_Timer -= Time.deltaTime;
		if(m_Timer > 0) // Do wait.
			return;
			
		Loader.DoLoad(Loader.SCENE_MAINMENU);
	}
}
