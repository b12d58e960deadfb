/*
 * Waits while the game is in Breakup mode, then after a delay switches the game over page to
 * active.
 */
using System;
using UnityEngine;
using SummerTime;

[System.Serializable]
public class UIPageMode_GameOver_Inactive : UIPageMode
{
		/// <summary>
		/// Counts seconds spent in Breakup mode; Begin resets it, and leaving Breakup does not.
		/// </summary>
		public float m_Timer;
	public UIPageMode_GameOver_Inactive() : base()
	{
	}

	public override void Begin(int PreviousMode)
	{
		m_Timer = 0;
		GetUIPage().SetControlsVisible(false);
	}

	public override void Update()
	{
		if ( GameLogicController.CurrentModeIdS() == GameModes.Breakup ) {
			m_Timer += Time.deltaTime;
			// With frame times of about 0.016 s, this is roughly the 313th Breakup frame.
			if ( m_Timer > 5 )
				SetLogicMode(LogicModeID.Active);
		}
	}
}
