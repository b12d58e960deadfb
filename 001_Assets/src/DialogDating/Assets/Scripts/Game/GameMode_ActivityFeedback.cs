/*
 * Applies the result of the activity the player just chose. It changes money, works out a score
 * change from the girl's dialogue type, sets and clears spreadsheet flags, and refreshes skins
 * when asked. It then queues a reaction animation with either spoken or bubbled text. Update waits
 * until the speech and the reaction have finished, then goes to level-up, achievement award or the
 * next girl statement, in that order of priority.
 */
using System;
using UnityEngine;
using Priralin;

/////////////////////////////////////////////////////////////////////
//
// GameMode_ActivityFeedback.cs
//

#pragma warning disable 0219

[Serializable]
public class GameMode_ActivityFeedback : GameLogicMode
{
	/// <summary>
	/// Only a positive amount plays the earned-money sound and reports use of a money-earning
	/// feature. Zero and negative amounts still go to ChangeMoneyByDelta.
	/// </summary>
	private void DoMoneyChange(ActivityDef activity)
	{
		int money = activity.MoneyChange;
		if(money > 0)
		{
			SoundFX.PlayAudioClip("audio__fx_earned_money");

			GameMode_IAPAdvert.UsedMoneyEarningFeature();
		}	
		PlayerAttributes.ChangeMoneyByDelta(money, true);
	}
	
	///////////////////////////////////////////////////////////////////////////
	//
	//
	//

	public override void Begin(int previousMode)
	{
		base.Begin(previousMode);
		
		// ActivitySelect stores this index before switching here. The end of Begin resets it to
		// -1, even when no activity is found.
		ActivityDef activity = ActivitySheet.Instance().GetActivityByIndex(MotorTasks.GetSelectedActivityIndex());
		if(null != activity)
		{
			DoMoneyChange(activity);
			
			// The sign of delta picks exactly one of the two branches below. Zero takes the
			// positive path, so a delta of 0 plays AnimPositive with PositiveText.
			int delta = activity.ComputeScoreChange(GirlAttributes.GetDialogueTypeIndex(), activity.Special);
			
			GirlAttributes.ProcessScoreChange(delta);

			ActivitySheet.SetSpreadsheetFlags(activity.Special);
			
			ActivitySheet.ClearSpreadsheetFlags(activity.Special);
			
            // Matching is case-insensitive and looks for the substring anywhere, so "Update_Skins"
            // inside a longer Special text also matches.
            if(activity.Special != null && activity.Special.ToLower().IndexOf("update_skins") != -1)
            {
                GameController.GetCharacter().UpdateSkins();
                GameController.GetCharacter().UglyTintHack();
            }

			// Ugly hack. We can't naturally get rid of the breakup just here so detect it now and bail
			if(GameTasks.DoBreakup == true)
			{
				// Returning here skips the stats, the reaction, the counter restart and the reset
				// of the selected activity index at the end of Begin.
				SetLogicMode(GameModes.Breakup);
				return;
			}
			
			if(null != activity.StatsId && activity.StatsId.Length > 0)
				Stats.Increment(activity.StatsId);

			MotorTasks.LastStatsId = activity.StatsId;
			
			MotorTasks.ScoreChange = delta;
			MotorTasks.DoReact = true;
			string newText = null;
			if(delta >= 0)
			{
				MotorTasks.ReactAnimation = activity.AnimPositive;
				newText = StringProcessor.ProcessString(activity.PositiveText);
				
				// Spoken text goes to the speech queue and clears LastGirlStatement. Otherwise the
				// text only appears in the talk bubble.
				if(activity.AnimPositive_DoSpeech == true)
				{
					MotorTasks.Speak = newText;		
					MotorTasks.LastGirlStatement	= null;
				}
				else
					UITasks.TalkBubble = newText;
			}
				
			if(delta < 0)
			{
				MotorTasks.ReactAnimation = activity.AnimNegative;
				newText = StringProcessor.ProcessString(activity.NegativeText);
				if(activity.AnimNegative_DoSpeech == true)
				{
					MotorTasks.Speak = newText;
					MotorTasks.LastGirlStatement = null;
				}
				else
					UITasks.TalkBubble = newText;
			}
			
			activity.RestartCounter();
		}
		
		MotorTasks.SetSelectedActivityIndex(-1);
	}
	
	///////////////////////////////////////////////////////////////////////////
	//
	//
	//

	public override void Update()
	{
		base.Update();
		
		// Stays in this mode while speech text is still queued or the reaction is still flagged.
		// It moves on only once both are done.
		if((null != MotorTasks.Speak && MotorTasks.Speak.Length > 0) || MotorTasks.DoReact == true)
			return;
			
		if(GameTasks.DoLevelUp == true)
		{
			SetLogicMode(GameModes.LevelUp);
			return;
		}
		
		if(Achievements.HasAwardedAchievements() == true)
		{
			SetLogicMode(GameModes.AwardAchievement);
			return;
		}
				
		SetLogicMode(GameModes.GirlStatement);
	}
	
	///////////////////////////////////////////////////////////////////////////
	//
	//
	//

	public override void End(int NextMode)
	{
		UITasks.TalkBubble = string.Empty;
		base.End(NextMode);
	}
}
