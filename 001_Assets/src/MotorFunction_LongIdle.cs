/*
 * Counts how long no higher-priority whole-body function has been active. After 20 seconds it
 * plays a begin clip and then keeps replaying a wait loop. Begin resets the timer, so each return
 * to Inactive starts the count again.
 */
using System;

[Serializable]
public class MFModeLongIdle_Inactive : MotorFunctionMode
{
	private float m_Timer;
	
	public MFModeLongIdle_Inactive()
	{
	}
	public override void Begin(int PreviousMode)
	{
		base.Begin(PreviousMode);
		this.m_Timer = 0f;
	}
	public override void Update()
	{
		MotorFunction activeFunctionByResourceMask = this.GetMotorFunction().GetMotorSystem().GetActiveFunctionByResourceMask(MotorResources.WholeBody);
		// With no active whole-body function the priority counts as 0, so the timer runs; any
		// active function with a higher priority than this one resets it.
		int activePriority = 0;
		if (!(activeFunctionByResourceMask == null))
		{
			activePriority = activeFunctionByResourceMask.Priority();
		}
		if (activePriority <= this.GetMotorFunction().Priority())
		{
			this.m_Timer += UnityEngine.Time.deltaTime;
		}
		else
		{
			this.m_Timer = 0f;
		}
		if (this.m_Timer > 20f)
		{
			base.SetLogicMode(LogicModeID.Active);
		}
	}
}
[Serializable]
public class MFModeLongIdle_Active : MotorFunctionMode
{
	public MFModeLongIdle_Active()
	{
	}
	public override void Begin(int PreviousMode)
	{
		base.Begin(PreviousMode);
		this.SetAnim("ex_long_wait_begin");
	}
	public override void Update()
	{
		base.Update();
		MotorTasks.AllowShake = true;
	}
	public override void AnimEndedCallback()
	{
		// Each clip end restarts the loop clip, because SetAnim is called without looping.
		this.SetAnim("ex_long_wait_loop");
	}
}
[Serializable]
public class MotorFunction_LongIdle : MotorFunction
{
	public MotorFunction_LongIdle()
	{
		base.SetResources(MotorResources.WholeBody);
	}
	public override bool Initialise()
	{
		base.RegisterMode(new MFModeLongIdle_Inactive(), LogicModeID.Inactive);
		base.RegisterMode(new MFModeLongIdle_Active(), LogicModeID.Active);
		base.SetLogicMode(LogicModeID.Inactive);
		return true;
	}
}
