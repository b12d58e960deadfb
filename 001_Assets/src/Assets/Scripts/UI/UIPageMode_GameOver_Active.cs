/*
 * Runs once on entering game over: it updates the stats, plays the sound and pauses the music.
 * Update is empty, so the page stays up.
 */
using System;
using UnityEngine;
using SummerTime;

[System.Serializable]
public class UIPageMode_GameOver_Active : UIPageMode
{
	public UIPageMode_GameOver_Active() : base()
	{
	}

	public override void Begin(int PreviousMode){
		GetUIPage().SetControlsVisible(true);
		// A game over whose last stats id is BreakupAttempts does not add a time dumped.
		if ( MotorTasks.LastStatsId != "BreakupAttempts" )
			Stats.AddTimeGotDumped();
		SoundFX.PlayAudioClip("audio_game_over");
		MusicJukebox.SetPaused(true);
		Stats.UpdateMaxLostLevel(GirlAttributes.GetLevel());
	}

	public override void Update()
	{

	}
}
