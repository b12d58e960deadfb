/*
 * A LogicMode subtype whose OnGUI is empty and draws nothing.
 */
using UnityEngine;

[System.Serializable]
public class DialogDebugMode : LogicMode
{
	
	public  virtual  void  OnGUI()
	{
	}
}
