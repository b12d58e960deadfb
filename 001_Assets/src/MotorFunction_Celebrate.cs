/*
 * Runs the celebration: Inactive waits for the shared MotorTasks.Celebrate flag, and Active plays
 * one random celebrate clip with head tracking allowed. Active returns to Inactive when the clip
 * ends and clears the flag on the way out.
 */
using System;

[Serializable]
public class MFModeCelebrate_Inactive : MotorFunctionMode
{
	public MFModeCelebrate_Inactive()
	{
	}
	public override void Update()
	{
		if (MotorTasks.Celebrate)
		{
			base.SetLogicMode(LogicModeID.Active);
		}
	}
}
[Serializable]
public class MFModeCelebrate_Active : MotorFunctionMode
{
	public MFModeCelebrate_Active()
	{
	}
	public override void Begin(int PreviousMode)
	{
		base.Begin(PreviousMode);
		// Random.Range(0, 3) gives 0 to 2, so the name ends in 1, 2 or 3.
		string animName = "celebrate_0" + (UnityEngine.Random.Range(0, 3) + 1);
		this.SetAnim(animName);
	}
	public override void AnimEndedCallback()
	{
		base.SetLogicMode(LogicModeID.Inactive);
	}
	public override void Update()
	{
		base.Update();
		MotorTasks.AllowHeadtracking = true;
	}
	public override void End(int NextMode)
	{
		// Cleared here so that Inactive does not trigger again straight away.
		MotorTasks.Celebrate = false;
		base.End(NextMode);
	}
}
[Serializable]
public class MotorFunction_Celebrate : MotorFunction
{
	public MotorFunction_Celebrate()
	{
	}
	public override bool Initialise()
	{
		base.SetResources(MotorResources.WholeBody);
		base.RegisterMode(new MFModeCelebrate_Inactive(), LogicModeID.Inactive);
		base.RegisterMode(new MFModeCelebrate_Active(), LogicModeID.Active);
		base.SetLogicMode(LogicModeID.Inactive);
		return true;
	}
}
