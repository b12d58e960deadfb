/*
 * Runs speech: Inactive switches to Active while MotorTasks.Speak holds text. Active shows that
 * text in the talk bubble and plays a speaking clip. It returns to Inactive when the clip ends,
 * and End clears the text.
 */
using System;

[Serializable]
public class MFModeSpeak_Inactive : MotorFunctionMode
{
	public MFModeSpeak_Inactive()
	{
	}
	public override void Update()
	{
		if (MotorTasks.Speak != null && MotorTasks.Speak.Length > 0)
		{
			base.SetLogicMode(LogicModeID.Active);
		}
	}
}
[Serializable]
public class MFModeSpeak_Active : MotorFunctionMode
{
	public MFModeSpeak_Active()
	{
	}
	public override void Begin(int PreviousMode)
	{
		base.Begin(PreviousMode);
		this.SetupSpeakAnim();
		UITasks.TalkBubble = MotorTasks.Speak;
		if (Game.GetDebugMenuEnabled())
		{
		}
	}
	public virtual void SetupSpeakAnim()
	{
		string animName = string.Empty;
		bool animSet = false;
		// The last statement's own clip is tried first; the length-based choice below is used if
		// that clip is absent or fails to play.
		if (MotorTasks.LastGirlStatement != null && MotorTasks.LastGirlStatement.Anim.Length > 0)
		{
			animName = MotorTasks.LastGirlStatement.Anim;
			animSet = this.SetAnim(animName);
		}
		if (!animSet)
		{
			// Example: with thresholds of 40 and 100, a 25-character line gets the short clip, a
			// 60-character line the medium one and a 120-character line the long one.
			if (MotorTasks.Speak.Length < Config.GetInt("MediumSentenceThreshold"))
			{
				animName = "comment_gen_short";
			}
			else
			{
				if (MotorTasks.Speak.Length < Config.GetInt("LongSentenceThreshold"))
				{
					animName = "comment_gen_med";
				}
				else
				{
					animName = "comment_gen_long";
				}
			}
			animSet = this.SetAnim(animName);
		}
	}
	public override void AnimEndedCallback()
	{
		// During breakup the mode stays active after the clip ends, unless the dialog debugger is
		// active.
		if (DialogDebugger.s_IsActive || GameLogicController.CurrentModeIdS() != GameModes.Breakup)
		{
			base.SetLogicMode(LogicModeID.Inactive);
		}
	}
	public override void End(int NextMode)
	{
		MotorTasks.Speak = string.Empty;
		base.End(NextMode);
	}
	public override void Update()
	{
		base.Update();
		MotorTasks.AllowHeadtracking = true;
	}
}
[Serializable]
public class MotorFunction_Speak : MotorFunction
{
	public MotorFunction_Speak()
	{
	}
	public override bool Initialise()
	{
		base.SetResources(MotorResources.WholeBody);
		base.RegisterMode(new MFModeSpeak_Inactive(), LogicModeID.Inactive);
		base.RegisterMode(new MFModeSpeak_Active(), LogicModeID.Active);
		base.SetLogicMode(LogicModeID.Inactive);
		return true;
	}
}
