/*
 * Runs a touch reaction driven by MotorTasks.TouchBodyPart, which is -1 when nothing is touched
 * and otherwise indexes the face, leg, waist and chest clip lists. Active chooses a positive or
 * negative clip from the mood, and in the MVG branch also from the level. Negative clips come with
 * a score penalty. Active starts over if a different part is touched after 0.5 seconds.
 */
using System;

[Serializable]
public class MFModeTouchReact_Inactive : MotorFunctionMode
{
	public MFModeTouchReact_Inactive()
	{
	}
	public override void Update()
	{
		// If the switch is refused, the touch is dropped rather than retried next frame.
		if (MotorTasks.TouchBodyPart != -1 && !base.SetLogicMode(LogicModeID.Active))
		{
			MotorTasks.TouchBodyPart = -1;
		}
	}
}
[Serializable]
public class MFModeTouchReact_Active : MotorFunctionMode
{
	public UnityScript.Lang.Array m_PosAnims;
	
	public UnityScript.Lang.Array m_NegAnims;
	
	public int m_BodyPart;
	
	public float m_Timer;
	
	public MFModeTouchReact_Active()
	{
		this.m_BodyPart = -1;
		this.m_PosAnims = new UnityScript.Lang.Array();
		this.m_PosAnims.Add("touch_face_pos");
		this.m_PosAnims.Add("touch_leg_pos");
		this.m_PosAnims.Add("touch_waist_pos");
		this.m_PosAnims.Add("touch_chest_pos");
		this.m_NegAnims = new UnityScript.Lang.Array();
		this.m_NegAnims.Add("touch_face_neg");
		this.m_NegAnims.Add("touch_leg_neg");
		this.m_NegAnims.Add("touch_waist_neg");
		this.m_NegAnims.Add("touch_chest_neg");
	}
	public virtual void TouchReactMVG()
	{
		// Example: the leg (part 1) touched in a good mood at level 2 gives (1 + 1) * 2 - 4 - 2 =
		// -2, so the positive clip plays. Any mood other than exactly Good plays the negative
		// clip.
		int moodBonus = 0;
		int mood = GirlAttributes.GetMood();
		if (mood == MoodTypes.Good)
		{
			moodBonus = 4;
		}
		else
		{
			moodBonus = -4;
		}
		int level = GirlAttributes.GetLevel();
		int resistance = (1 + MotorTasks.TouchBodyPart) * 2;
		resistance -= moodBonus;
		resistance -= level;
		string animName = string.Empty;
		if (resistance > 0 || GirlAttributes.GetMood() != MoodTypes.Good)
		{
			animName = (string)this.m_NegAnims[MotorTasks.TouchBodyPart];
			GirlAttributes.ProcessScoreChange(-25);
		}
		else
		{
			animName = (string)this.m_PosAnims[MotorTasks.TouchBodyPart];
		}
		this.SetAnim(animName);
	}
	public virtual void TouchReactMVB()
	{
		string animName = string.Empty;
		// Only a mood equal to Bad gives the negative clip and the -25 score change.
		if (GirlAttributes.GetMood() == MoodTypes.Bad)
		{
			animName = (string)this.m_NegAnims[MotorTasks.TouchBodyPart];
			GirlAttributes.ProcessScoreChange(-25);
		}
		else
		{
			animName = (string)this.m_PosAnims[MotorTasks.TouchBodyPart];
		}
		this.SetAnim(animName);
	}
	public override void Begin(int PreviousMode)
	{
		this.m_BodyPart = MotorTasks.TouchBodyPart;
		this.m_Timer = 0f;
		if (Game.IsMVG())
		{
			this.TouchReactMVG();
		}
		else
		{
			this.TouchReactMVB();
		}
		base.Begin(PreviousMode);
	}
	public override void AnimEndedCallback()
	{
		base.SetLogicMode(LogicModeID.Inactive);
	}
	public override void End(int NextMode)
	{
		MotorTasks.TouchBodyPart = -1;
	}
	public override void Update()
	{
		base.Update();
		MotorTasks.AllowHeadtracking = true;
		this.m_Timer += UnityEngine.Time.deltaTime;
		// Touching the same part again does not restart the reaction; Begin(0) passes 0 as the
		// previous mode id.
		if (this.m_Timer > 0.5f && MotorTasks.TouchBodyPart != -1 && MotorTasks.TouchBodyPart != this.m_BodyPart)
		{
			this.Begin(0);
		}
	}
}
[Serializable]
public class MotorFunction_TouchReact : MotorFunction
{
	public MotorFunction_TouchReact()
	{
		base.SetResources(MotorResources.WholeBody);
	}
	public override bool Initialise()
	{
		base.SetResources(MotorResources.WholeBody);
		base.RegisterMode(new MFModeTouchReact_Inactive(), LogicModeID.Inactive);
		base.RegisterMode(new MFModeTouchReact_Active(), LogicModeID.Active);
		base.SetLogicMode(LogicModeID.Inactive);
		return true;
	}
}
