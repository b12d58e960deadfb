/// <summary>
/// Sets up turning toward the camera using the whole body. It starts in Inactive, so the character
/// turns only after facing away for long enough.
/// </summary>
[System.Serializable]
public class MotorFunction_Rotate : MotorFunction
{
	public MotorFunction_Rotate()
	{
	}



	public virtual void MotorFunction_React()
	{
		SetResources(MotorResources.WholeBody);
	}



	public override bool Initialise()
	{
		SetResources(MotorResources.WholeBody);
		RegisterMode(new MFModeRotate_Inactive(), LogicModeID.Inactive);
		RegisterMode(new MFModeRotate_Active(), LogicModeID.Active);
		SetLogicMode(LogicModeID.Inactive);
		return true;
	}
}
