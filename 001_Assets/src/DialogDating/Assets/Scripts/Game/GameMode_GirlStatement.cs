/*
 * Starts each conversation turn, after first checking for the IAP advert and for the buy check. It
 * counts the turn, picks a dialogue entry for the current mood (or a returned-player entry), shows
 * and speaks it, and runs the once-per-turn achievement update. Update goes to the buy check, to
 * activity selection when there is no statement, or to the player emote once the speech has ended.
 */
using System;
using UnityEngine;
using Priralin;

/////////////////////////////////////////////////////////////////////
//
// GameMode_GirlStatement.cs
//

[Serializable]
public class GameMode_GirlStatement : GameLogicMode
{
	public GameMode_GirlStatement()
	{
	}
	
	///////////////////////////////////////////////////////////////////////////
	//
	//
	//
	
	public override void Begin(int PrevMode)
	{
		if(GameMode_IAPAdvert.DisplayIAPAdvertLogic() == true)
		{
			SetLogicMode(GameModes.IAPAdvert);
			return;
		}
		
		// When the buy check applies, Begin skips turn counting and dialogue, and Update then
		// switches to GetFullVersion.
		if(Build.ShouldJumpToBuyCheck() == true)
		{		
			base.Begin(PrevMode);
			return;
		}
		
		GirlAttributes.SetInt("TotalTurns", GirlAttributes.GetInt("TotalTurns")+1);
		Stats.AddDayDated();
		
		DialogueSheet.Instance().UpdateRenewTurns();
		
		DialogueEntry entry = null;
		// The returned-player greeting is used only when JustReturned is set and the mood is not
		// Intro. JustReturned is cleared only on that path.
		if(MotorTasks.JustReturned == false || GirlAttributes.GetMood() == MoodTypes.Intro)
			entry = DialogueSheet.Instance().GetEntryWithParameters(GirlAttributes.GetMood(), 
															  		GirlAttributes.GetDialogueTypeMask(), 
															  		GirlAttributes.GetLevel(),
															  		false);		
		else
		{
			entry = DialogueSheet.Instance().GetEntryWithParameters(MoodTypes.Returned, 
															  		GirlAttributes.GetDialogueTypeMask(), 
															  		GirlAttributes.GetLevel(),
															  		true);
			MotorTasks.JustReturned = false;
		}
		
		if(null != entry)
		{
			entry.RenewTurns = 5;
			
			UITasks.TalkBubble			= entry.Statement;
			MotorTasks.Speak 			= entry.Statement;
			MotorTasks.LastGirlStatement= entry;
		}
		else
		{
			// With no entry, the statement is cleared, so Update goes straight to activity
			// selection.
			UITasks.TalkBubble			= null;
			MotorTasks.Speak 			= string.Empty;
			MotorTasks.LastGirlStatement= null;
		}
		
		
		Achievements.Update();	// Once per turn update here.
		
		base.Begin(PrevMode);
	}

	///////////////////////////////////////////////////////////////////////////
	//
	//
	//

	public override void Update()
	{
		if(Build.ShouldJumpToBuyCheck() == true)
		{	
			SetLogicMode(GameModes.GetFullVersion);
			return;
		}
		
		if(null == MotorTasks.LastGirlStatement)
			SetLogicMode(GameModes.ActivitySelect);		
		else
		{
			if(MotorTasks.Speak.Length != 0)
				return;
				
			SetLogicMode(GameModes.PlayerEmote);
		}
	}
}
