/*
 * Runs a reaction when the MotorTasks.DoReact flag is set. Active plays MotorTasks.ReactAnimation
 * if one is given. Otherwise it plays a random clip from the positive, neutral or negative list,
 * chosen by the sign of MotorTasks.ScoreChange. It returns to Inactive when the clip ends or, if
 * no clip could be set, after a 3-second fallback. End clears both request fields, so Inactive
 * does not fire again until they are set anew.
 */
using System;

[Serializable]
public class MFModeReact_Inactive : MotorFunctionMode
{
	public MFModeReact_Inactive()
	{
	}
	public override void Update()
	{
		if (MotorTasks.DoReact)
		{
			base.SetLogicMode(LogicModeID.Active);
		}
	}
}
[Serializable]
public class MFModeReact_Active : MotorFunctionMode
{
	/// <summary>
	/// Candidate clip names for each score direction, filled once in the constructor.
	/// </summary>
	private UnityScript.Lang.Array m_PosAnims;
	
	private UnityScript.Lang.Array m_NeutralAnims;
	
	private UnityScript.Lang.Array m_NegAnims;
	
	private float m_NoAnimTimer;
	
	public MFModeReact_Active()
	{
		this.m_PosAnims = new UnityScript.Lang.Array();
		this.m_PosAnims.Add("react_approval");
		this.m_PosAnims.Add("react_giggle");
		this.m_PosAnims.Add("react_laugh");
		this.m_PosAnims.Add("react_excited");
		this.m_PosAnims.Add("react_kiss");
		this.m_PosAnims.Add("react_sexy");
		this.m_PosAnims.Add("react_relief");
		this.m_PosAnims.Add("react_happy");
		this.m_NeutralAnims = new UnityScript.Lang.Array();
		this.m_NeutralAnims.Add("react_neutral_0");
		this.m_NeutralAnims.Add("react_neutral_1");
		this.m_NegAnims = new UnityScript.Lang.Array();
		this.m_NegAnims.Add("react_bored");
		this.m_NegAnims.Add("react_confused");
		this.m_NegAnims.Add("react_disapproval");
		this.m_NegAnims.Add("react_disgusted");
		this.m_NegAnims.Add("react_frustrated");
		this.m_NegAnims.Add("react_bitchy");
		this.m_NegAnims.Add("react_angry");
		this.m_NegAnims.Add("react_surprised");
		this.m_NegAnims.Add("react_disappointed");
		this.m_NegAnims.Add("react_tired");
		this.m_NegAnims.Add("react_shock");
	}
	public override void Begin(int PreviousMode)
	{
		string animName = string.Empty;
		if (MotorTasks.ReactAnimation != null && MotorTasks.ReactAnimation.Length > 0)
		{
			animName = MotorTasks.ReactAnimation;
		}
		else
		{
			if (MotorTasks.ScoreChange > 0)
			{
				// Range's upper bound is exclusive, so any index from 0 to length minus 1 can be
				// picked; for example, the eight positive names give indices 0 to 7.
				animName = (string)this.m_PosAnims[UnityEngine.Random.Range(0, this.m_PosAnims.length)];
			}
			else
			{
				if (MotorTasks.ScoreChange < 0)
				{
					animName = (string)this.m_NegAnims[UnityEngine.Random.Range(0, this.m_NegAnims.length)];
				}
				else
				{
					animName = (string)this.m_NeutralAnims[UnityEngine.Random.Range(0, this.m_NeutralAnims.length)];
				}
			}
		}
		// A failed SetAnim starts no clip, so no AnimEndedCallback can be relied on; this timer
		// limits how long the mode stays active.
		if (!this.SetAnim(animName))
		{
			this.m_NoAnimTimer = 3f;
		}
		base.Begin(PreviousMode);
	}
	public override void Update()
	{
		base.Update();
		// Counts down only while positive; at zero it is clamped and the mode returns to Inactive.
		if (this.m_NoAnimTimer > 0f)
		{
			this.m_NoAnimTimer -= UnityEngine.Time.deltaTime;
			if (this.m_NoAnimTimer <= 0f)
			{
				this.m_NoAnimTimer = 0f;
				base.SetLogicMode(LogicModeID.Inactive);
			}
		}
		MotorTasks.AllowHeadtracking = true;
	}
	public override void AnimEndedCallback()
	{
		base.SetLogicMode(LogicModeID.Inactive);
	}
	public override void End(int NextMode)
	{
		MotorTasks.DoReact = false;
		MotorTasks.ReactAnimation = null;
	}
}
[Serializable]
public class MotorFunction_React : MotorFunction
{
	public MotorFunction_React()
	{
		base.SetResources(MotorResources.WholeBody);
	}
	public override bool Initialise()
	{
		base.SetResources(MotorResources.WholeBody);
		base.RegisterMode(new MFModeReact_Inactive(), LogicModeID.Inactive);
		base.RegisterMode(new MFModeReact_Active(), LogicModeID.Active);
		base.SetLogicMode(LogicModeID.Inactive);
		return true;
	}
}
