/*
 * Detects device shakes: MotorFunction_Shake keeps the last accelerometer reading and treats a
 * large change from it as a shake. Inactive checks only when another mode has set
 * MotorTasks.AllowShake, and it clears that flag after one check. A shake moves through Into,
 * Active and OutOf back to Inactive, and each step is taken when its clip ends.
 */
using System;

[Serializable]
public class MFModeShakeMode : MotorFunctionMode
{
	public MFModeShakeMode()
	{
	}
	public virtual bool ShouldShake()
	{
		MotorFunction_Shake shakeFunction = (MotorFunction_Shake)this.GetOwner();
		return shakeFunction.ShouldShake();
	}
}
[Serializable]
public class MFModeShake_Inactive : MFModeShakeMode
{
	public MFModeShake_Inactive()
	{
	}
	public override void Update()
	{
		if (MotorTasks.AllowShake)
		{
			if (this.ShouldShake())
			{
				base.SetLogicMode(LogicModeID.Into);
			}
			MotorTasks.AllowShake = false;
		}
	}
}
[Serializable]
public class MFModeShake_Into : MFModeShakeMode
{
	public MFModeShake_Into()
	{
	}
	public override void Begin(int PreviousMode)
	{
		base.Begin(PreviousMode);
		this.SetAnim("ex_shaken_begin");
	}
	public override void AnimEndedCallback()
	{
		base.SetLogicMode(LogicModeID.Active);
	}
}
[Serializable]
public class MFModeShake_OutOf : MFModeShakeMode
{
	public MFModeShake_OutOf()
	{
	}
	public override void Begin(int PreviousMode)
	{
		this.SetAnim("ex_shaken_end");
		base.Begin(PreviousMode);
	}
	public override void AnimEndedCallback()
	{
		base.SetLogicMode(LogicModeID.Inactive);
	}
}
[Serializable]
public class MFModeShake_Active : MFModeShakeMode
{
	/// <summary>
	/// Set when another shake is detected while the loop clip plays, so the loop repeats once more
	/// instead of ending.
	/// </summary>
	public bool m_ShakenAgain;
	
	public MFModeShake_Active()
	{
	}
	public override void Begin(int PreviousMode)
	{
		base.Begin(PreviousMode);
		this.m_ShakenAgain = false;
		this.SetAnim("ex_shaken_loop");
		// Counted on each entry to Active.
		Stats.AddShaken();
		base.Begin(PreviousMode);
	}
	public override void Update()
	{
		base.Update();
		if (this.ShouldShake())
		{
			this.m_ShakenAgain = true;
		}
	}
	public override void AnimEndedCallback()
	{
		if (this.m_ShakenAgain)
		{
			this.SetAnim("ex_shaken_loop");
			this.m_ShakenAgain = false;
		}
		else
		{
			base.SetLogicMode(LogicModeID.OutOf);
		}
	}
}
[Serializable]
public class MotorFunction_Shake : MotorFunction
{
	private UnityEngine.Vector3 m_Acc;
	
	public MotorFunction_Shake()
	{
		base.SetResources(MotorResources.WholeBody);
	}
	public override bool Initialise()
	{
		base.SetResources(MotorResources.WholeBody);
		base.RegisterMode(new MFModeShake_Inactive(), LogicModeID.Inactive);
		base.RegisterMode(new MFModeShake_Into(), LogicModeID.Into);
		base.RegisterMode(new MFModeShake_Active(), LogicModeID.Active);
		base.RegisterMode(new MFModeShake_OutOf(), LogicModeID.OutOf);
		base.SetLogicMode(LogicModeID.Inactive);
		return true;
	}
	public override void Update()
	{
		base.Update();
		// Stored after base.Update, so ShouldShake calls made earlier in the frame compare against
		// the previous reading.
		this.m_Acc = UnityEngine.Input.acceleration;
	}
	public virtual bool ShouldShake()
	{
		// 0.4225 is 0.65 squared, so a change in acceleration of more than 0.65 counts. Example: a
		// move from (0, 0, -1) to (0.7, 0, -1) gives 0.49, which is a shake.
		return (this.m_Acc - UnityEngine.Input.acceleration).sqrMagnitude > 0.4225f;
	}
}
