/*
 * Game mode that waits for the player to pick an emote, scores it against the girl's last
 * statement, and then moves to Breakup or EmoteFeedback.
 */
using UnityEngine;

[System.Serializable]
public class GameMode_PlayerEmote : GameLogicMode
{
	public GameMode_PlayerEmote() :
		base()
	{
	}


	public override void Begin(int PreviousMode)
	{
		UITasks.SelectEmote = true;
		UITasks.SelectedEmote = -1;
	}


	public override void Update()
	{
		// SelectedEmote stays -1 until the UI picks one; its value indexes EmoteFeedbacks
		// directly, so it must be within that array.
		if (UITasks.SelectedEmote >= 0)
		{
			if (MotorTasks.LastGirlStatement != null && MotorTasks.LastGirlStatement.EmoteFeedbacks != null)
			{
				int scoreChange = (int)MotorTasks.LastGirlStatement.EmoteFeedbacks[UITasks.SelectedEmote];
				GirlAttributes.ProcessScoreChange(scoreChange);

				if (GameTasks.DoBreakup)
				{
					SetLogicMode(GameModes.Breakup);
				}
				else
				{
					GirlAttributes.SetInt("DoneGreeting", 1);
	
					MotorTasks.ScoreChange = scoreChange;
					MotorTasks.DoReact = true;
					// The sign of the score change picks the reaction; e.g. +2 plays the positive
					// animation and 0 plays the neutral one.
					if (scoreChange > 0)
						MotorTasks.ReactAnimation = MotorTasks.LastGirlStatement.ReactAnim_Positive;
					else if (scoreChange < 0)
						MotorTasks.ReactAnimation = MotorTasks.LastGirlStatement.ReactAnim_Negative;
					else
						MotorTasks.ReactAnimation = MotorTasks.LastGirlStatement.ReactAnim_Neutral;
	
					SetLogicMode(GameModes.EmoteFeedback);
				}
			}
			else
			{
				Debug.LogError("MotorTasks.LastGirlStatement != null && MotorTasks.LastGirlStatement.EmoteFeedbacks != null is invalid.");
			}
		}
	}


	public override void End(int NextMode)
	{
		UITasks.SelectedEmote = -1;
		UITasks.SelectEmote = false;
		UITasks.TalkBubble = null;
	}
}
