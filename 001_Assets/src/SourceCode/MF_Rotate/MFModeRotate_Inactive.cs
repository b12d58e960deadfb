/// <summary>
/// Counts how long the character has faced away from the camera. It switches to Active once that
/// time goes past 10 seconds, and facing the camera again resets the count.
/// </summary>
[System.Serializable]
public class MFModeRotate_Inactive : MotorFunctionMode
{
	public float m_Timer;




	public MFModeRotate_Inactive()
	{
	}



	public override void Begin(int PreviousMode)
	{
		base.Begin(PreviousMode);
		m_Timer = 0;
	}



	private bool IsWithinAngle()
	{
		UnityEngine.Vector3 toCamera = UnityEngine.Camera.main.transform.position;
		toCamera.y = 0;
		toCamera.Normalize();
		// This is the character's forward axis after rotation. A dot product above 0.7 with the
		// flattened camera direction means about 45 degrees or less, since the cosine of 45
		// degrees is about 0.707.
		UnityEngine.Vector3 facing = GetCharacter().GetGameObject().transform.rotation * new UnityEngine.Vector3(0, 0, 1);
		float dot = UnityEngine.Vector3.Dot(toCamera, facing);
		return dot > 0.7f;
	}



	public override void Update()
	{
		if (!IsWithinAngle())
		{
			m_Timer += UnityEngine.Time.deltaTime;
			if (!(m_Timer <= 10))
			{
				SetLogicMode(LogicModeID.Active);
			}

			return;
		}
		m_Timer = 0;
	}
}
