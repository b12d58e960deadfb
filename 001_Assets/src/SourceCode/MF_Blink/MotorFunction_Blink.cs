/// <summary>
/// Builds blinking from a waiting mode and a blinking mode that hand control to each other. It
/// claims the Eyes resource and starts in the waiting mode.
/// </summary>
[System.Serializable]
public class MotorFunction_Blink : MotorFunction
{
	public MotorFunction_Blink()
	{
		SetResources(MotorResources.Eyes);
	}



	public override bool Initialise()
	{
		RegisterMode(new MFModeBlink_Inactive(), LogicModeID.Inactive);
		RegisterMode(new MFModeBlink_Active(), LogicModeID.Active);
		SetLogicMode(LogicModeID.Inactive);
		return false;
	}
}
