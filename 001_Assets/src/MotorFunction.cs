/*
 * Runs one character behaviour as a logic controller that holds a resource mask, and checks with
 * its motor system so that only one function holds a mask at a time. Entering any mode other than
 * Inactive asks the system which function is active on the same mask, then compares priorities.
 * Switching to Inactive is never blocked. Its modes reach the character through GetMotorSystem, so
 * SetMotorSystem must run before any non-inactive mode switch.
 */
using System;

[Serializable]
public class MotorFunction : LogicController
{
	private MotorSystem m_MotorSystem;
	
	private int m_Priority;
	
	private int m_ResourceMask;
	
	public MotorFunction()
	{
	}
	public virtual int Priority()
	{
		return this.m_Priority;
	}
	public virtual void SetPriority(int p)
	{
		this.m_Priority = p;
	}
	public virtual int Resources()
	{
		return this.m_ResourceMask;
	}
	protected virtual void SetResources(int r)
	{
		this.m_ResourceMask = r;
	}
	public override void Update()
	{
		// Zero means SetResources was never called; the update still goes ahead after the error is
		// logged.
		if (this.m_ResourceMask == 0)
		{
			UnityEngine.Debug.LogError("Resources were not initialised for " + this);
		}
		base.Update();
	}
	public virtual void SetMotorSystem(MotorSystem ms)
	{
		this.m_MotorSystem = ms;
	}
	public virtual MotorSystem GetMotorSystem()
	{
		return this.m_MotorSystem;
	}
	public virtual void ReleaseRequest()
	{
		MotorFunctionMode mode = (MotorFunctionMode)this.GetCurrentMode();
		mode.ReleaseRequest();
	}
	/// <summary>
	/// Example: a priority-5 function asks for Active while a priority-3 holder is active, so the
	/// holder gets ReleaseRequest, and the switch goes ahead only if that leaves it Inactive. With
	/// equal or lower priority the switch goes ahead only when the holder is this function itself;
	/// every other case returns false.
	/// </summary>
	public override bool SetLogicMode(int NextModeId)
	{
		bool result;
		if (NextModeId != LogicModeID.Inactive)
		{
			MotorFunction activeFunctionByResourceMask = this.m_MotorSystem.GetActiveFunctionByResourceMask(this.m_ResourceMask);
			if (!(activeFunctionByResourceMask == null) && activeFunctionByResourceMask.CurrentModeId() != LogicModeID.Inactive)
			{
				if (this.Priority() > activeFunctionByResourceMask.Priority())
				{
					activeFunctionByResourceMask.ReleaseRequest();
					if (activeFunctionByResourceMask.CurrentModeId() == LogicModeID.Inactive)
					{
						result = base.SetLogicMode(NextModeId);
						return result;
					}
				}
				else
				{
					if (activeFunctionByResourceMask == this)
					{
						result = base.SetLogicMode(NextModeId);
						return result;
					}
				}
			}
			else
			{
				result = base.SetLogicMode(NextModeId);
				return result;
			}
			result = false;
		}
		else
		{
			result = base.SetLogicMode(NextModeId);
		}
		return result;
	}
	public virtual void DebugLog()
	{
		UnityEngine.Debug.Log(string.Empty + this + " Priority=" + this.m_Priority + " ResourceMask=" + this.m_ResourceMask);
	}
}
