/*
 * Runs a hit reaction driven by MotorTasks.HitBodyPart and HitBodyPartDirection, where -1 means no
 * pending hit. Inactive switches to Active when a hit is pending. Active picks a slap or punch
 * clip from the part and direction, consumes the hit, and returns to Inactive when the clip ends.
 */
using System;

[Serializable]
public class MFModeHitReact : MotorFunctionMode
{
	public MFModeHitReact()
	{
	}
	public virtual bool KickInCondition()
	{
		return MotorTasks.HitBodyPart != -1;
	}
	public virtual void ClearKickInConditions()
	{
		MotorTasks.HitBodyPart = -1;
		MotorTasks.HitBodyPartDirection = -1;
	}
}
[Serializable]
public class MFModeHitReact_Inactive : MFModeHitReact
{
	public MFModeHitReact_Inactive()
	{
	}
	public override void Update()
	{
		if (this.KickInCondition())
		{
			base.SetLogicMode(LogicModeID.Active);
		}
	}
}
[Serializable]
public class MFModeHitReact_Active : MFModeHitReact
{
	public float m_Timer;
	
	public MFModeHitReact_Active()
	{
	}
	public override void Begin(int PreviousMode)
	{
		base.Begin(PreviousMode);
		string animName = string.Empty;
		// Part 0 picks a face slap by direction; any other part picks a body punch. A body part
		// with a direction other than 0 or 1 leaves the name empty, which SetAnim rejects.
		if (MotorTasks.HitBodyPart == 0 && MotorTasks.HitBodyPartDirection == 0)
		{
			animName = "slap_face_right";
		}
		else
		{
			if (MotorTasks.HitBodyPart == 0 && MotorTasks.HitBodyPartDirection == 1)
			{
				animName = "slap_face_left";
			}
			else
			{
				if (MotorTasks.HitBodyPartDirection == 0)
				{
					animName = "punch_body_left";
				}
				else
				{
					if (MotorTasks.HitBodyPartDirection == 1)
					{
						animName = "punch_body_right";
					}
				}
			}
		}
		this.SetAnim(animName);
		this.m_Timer = 0f;
		this.ClearKickInConditions();
	}
	public override void Update()
	{
		base.Update();
		this.m_Timer += UnityEngine.Time.deltaTime;
		// Hits in the first 0.4 s are discarded by the clear below. A later hit reruns Begin with
		// a fresh clip and timer, passing this mode's own id as the previous mode.
		if (this.m_Timer > 0.4f && this.KickInCondition())
		{
			this.Begin(base.GetId());
		}
		else
		{
			this.ClearKickInConditions();
		}
	}
	public override void AnimEndedCallback()
	{
		base.SetLogicMode(LogicModeID.Inactive);
	}
	public override void End(int NextMode)
	{
		this.ClearKickInConditions();
	}
}
[Serializable]
public class MotorFunction_HitReact : MotorFunction
{
	public MotorFunction_HitReact()
	{
	}
	/// <summary>
	/// Sets the same whole-body mask as Initialise.
	/// </summary>
	public virtual void MotorFunction_React()
	{
		base.SetResources(MotorResources.WholeBody);
	}
	public override bool Initialise()
	{
		base.SetResources(MotorResources.WholeBody);
		base.RegisterMode(new MFModeHitReact_Inactive(), LogicModeID.Inactive);
		base.RegisterMode(new MFModeHitReact_Active(), LogicModeID.Active);
		base.SetLogicMode(LogicModeID.Inactive);
		return true;
	}
}
