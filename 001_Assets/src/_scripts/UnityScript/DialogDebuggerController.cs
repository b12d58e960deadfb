/*
 * Holds one DialogDebuggerController, created on the first Instance call and returned by every
 * later call.
 */
using Boo.Lang.Runtime;

[System.Serializable]
public class DialogDebuggerController : LogicController
{
	[System.NonSerialized]
	public static DialogDebuggerController s_Instance = null;
	
	public static  DialogDebuggerController Instance()
	{
		if (RuntimeServices.EqualityOperator(s_Instance, null))
		{
			s_Instance = new DialogDebuggerController();
		}
		
		return s_Instance;
	}
}
