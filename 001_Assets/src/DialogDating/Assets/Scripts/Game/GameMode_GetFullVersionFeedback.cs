/*
 * Shows the get-full-version UI and waits for input. After 15 seconds it goes back to the upsell
 * speech. While waiting, it runs the achievement update each frame and hands off to an award if
 * one is found. Once the build stops reporting the free version, it hides the offer and celebrates
 * one time. When the celebration ends, it returns to girl statements. End always clears the
 * purchase UI flags.
 */
using System;
using UnityEngine;
using Priralin;

/////////////////////////////////////////////////////////////////////
//
// GameMode_GetFullVersionFeedback.cs
//

#pragma warning disable 0219

[Serializable]
public class GameMode_GetFullVersionFeedback : GameLogicMode
{
	private float m_Timer;
	private bool m_UnlockedIt;
	
	public GameMode_GetFullVersionFeedback()
	{
	}

	///////////////////////////////////////////////////////////////////////////
	//
	//
	//
    
    public override void Begin(int PreviousMode)
    {
		UITasks.GetFullVersion = true;
		
		// Any value of zero or more means the player has answered.
		UITasks.DoGetFullVersion = -1;	// -1 = waiting for input
		
		m_UnlockedIt = false;
		
		m_Timer = 15.0f;
    }
	
	///////////////////////////////////////////////////////////////////////////
	//
	//
	//

	public override void Update()
	{
		if(UITasks.DoGetFullVersion >= 0)
		{
			// After an answer, it goes back to the girl statement only if the last statement has
			// emote feedbacks. Otherwise it keeps waiting for the timer.
			if(MotorTasks.LastGirlStatement != null && MotorTasks.LastGirlStatement.EmoteFeedbacks != null)
				SetLogicMode(GameModes.GirlStatement);
		}
		 
		m_Timer -= Time.deltaTime;
		// When the countdown runs out, the upsell speech mode starts again.
		if(m_Timer <= 0)
		{
			SetLogicMode(GameModes.GetFullVersion);		
		}
		else
		{
			Achievements.Update();	// Once per turn update here.
			if(Achievements.HasAwardedAchievements() == true)
			{
				SetLogicMode(GameModes.AwardAchievement);
				return;
			}
		}
		
		// m_UnlockedIt makes sure the unlock steps run only once each time this mode is entered.
		if(Build.IsFreeVersion() == false && m_UnlockedIt == false)
		{
			m_UnlockedIt = true;
			
			UITasks.GetFullVersion = false;
			UITasks.TalkBubble = null;
			
			MotorTasks.Celebrate = true;
		}
		
		if(m_UnlockedIt == true && MotorTasks.Celebrate == false)
		{
			SetLogicMode(GameModes.GirlStatement);
			return; 
		}
	}
	
	///////////////////////////////////////////////////////////////////////////
	//
	//
	//
    
    public override void End(int NextMode)
    {
    	UITasks.DoGetFullVersion = -1;	// Do not buy
    	UITasks.GetFullVersion = false;
    	UITasks.TalkBubble = null;
    }
}
