/// <summary>
/// Waits a random 0.1 to 5.1 seconds after each blink, then switches to the Active mode to blink
/// again.
/// </summary>
[System.Serializable]
public class MFModeBlink_Inactive : MotorFunctionMode
{
	private float m_Timer;




	public MFModeBlink_Inactive()
	{
	}



	public override void Begin(int PreviousMode)
	{
		base.Begin(PreviousMode);
		m_Timer = (0.1f + UnityEngine.Random.value * 5);

	}



	public override void Update()
	{
		m_Timer -= UnityEngine.Time.deltaTime;
		if (!(m_Timer > 0))
		{
			SetLogicMode(LogicModeID.Active);
		}

	}
}
