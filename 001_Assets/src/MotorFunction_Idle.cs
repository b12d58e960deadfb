/*
 * Provides the baseline idle: Inactive requests Active on every update, so the motor system's
 * priority checks decide when idle runs. Active keeps choosing random mood-dependent idle clips,
 * one after another. Each frame it allows shaking, and it allows head tracking for good, neutral
 * or intro moods.
 */
using System;

[Serializable]
public class MFModeIdle_Inactive : MotorFunctionMode
{
	public MFModeIdle_Inactive()
	{
	}
	public override void Update()
	{
		base.SetLogicMode(LogicModeID.Active);
	}
}
[Serializable]
public class MFModeIdle_Active : MotorFunctionMode
{
	public MFModeIdle_Active()
	{
	}
	public override void Begin(int PreviousMode)
	{
		base.Begin(PreviousMode);
		this.SetIdleAnimation();
	}
	public override void Update()
	{
		base.Update();
		int mood = GirlAttributes.GetMood();
		if ((mood & MoodTypes.Good) != 0 || (mood & MoodTypes.Neutral) != 0 || (mood & MoodTypes.Intro) != 0)
		{
			MotorTasks.AllowHeadtracking = true;
		}
		MotorTasks.AllowShake = true;
	}
	public override void End(int NextMode)
	{
		base.End(NextMode);
	}
	public override void AnimEndedCallback()
	{
		this.SetIdleAnimation();
	}
	public virtual void SetIdleAnimation()
	{
		int mood = GirlAttributes.GetMood();
		int max = 0;
		string animPrefix = null;
		// Bad mood wins over neutral, and neutral wins over good or intro. Random.Range with an
		// int maximum excludes that maximum, so a bad mood yields idle_negative_0 to
		// idle_negative_2 and a neutral mood yields idle_neutral_0 to idle_neutral_11.
		if ((mood & MoodTypes.Bad) != 0)
		{
			animPrefix = "idle_negative_";
			max = 3;
		}
		else
		{
			if ((mood & MoodTypes.Neutral) != 0)
			{
				animPrefix = "idle_neutral_";
				max = 12;
			}
			else
			{
				if ((mood & (MoodTypes.Good | MoodTypes.Intro)) != 0)
				{
					animPrefix = "idle_positive_";
					max = 3;
				}
				else
				{
					UnityEngine.Debug.LogError("Unhandled MoodType");
				}
			}
		}
		max = UnityEngine.Random.Range(0, max);
		string animName = animPrefix + max;
		this.SetAnim(animName);
	}
}
[Serializable]
public class MotorFunction_Idle : MotorFunction
{
	public MotorFunction_Idle()
	{
		base.SetResources(MotorResources.WholeBody);
	}
	public override bool Initialise()
	{
		base.RegisterMode(new MFModeIdle_Inactive(), LogicModeID.Inactive);
		base.RegisterMode(new MFModeIdle_Active(), LogicModeID.Active);
		base.SetLogicMode(LogicModeID.Inactive);
		return true;
	}
}
