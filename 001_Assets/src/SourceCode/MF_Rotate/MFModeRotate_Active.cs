/// <summary>
/// Turns the character to face the camera across the ground plane while a quarter-turn animation
/// plays. It returns to Inactive when that animation ends.
/// </summary>
[System.Serializable]
public class MFModeRotate_Active : MotorFunctionMode
{
	public UnityEngine.Quaternion m_TargetRot;




	public MFModeRotate_Active()
	{
	}



	public override void Begin(int PreviousMode)
	{
		base.Begin(PreviousMode);
		SetAnim("turn_ccw_quarter");
		UnityEngine.Quaternion rotation = GetCharacter().GetGameObject().transform.rotation;
		// LookAt works out the target rotation, and then the old rotation is put back. The
		// character is left at the world origin, which is where the Inactive mode measures the
		// camera direction from.
		UnityEngine.Transform transform = GetCharacter().GetGameObject().transform;
		transform.position = new UnityEngine.Vector3(0, 0, 0);
		UnityEngine.Vector3 position = UnityEngine.Camera.main.transform.position;
		position.y = 0;
		transform.LookAt(position);
		m_TargetRot = transform.rotation;
		transform.rotation = rotation;
	}



	public override void Update()
	{
		// The target rotation is set directly, so the turn happens in full on the first update and
		// is not eased in.
		GetCharacter().GetGameObject().transform.rotation = m_TargetRot;
		base.Update();
	}



	public override void AnimEndedCallback()
	{
		SetLogicMode(LogicModeID.Inactive);
	}
}
