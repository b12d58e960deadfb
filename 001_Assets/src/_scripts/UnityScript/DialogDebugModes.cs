/*
 * Integer ids for two dialog debugger modes: select 0, play 1.
 */
using System;

[System.Serializable]
public class DialogDebugModes
{
	[NonSerialized]
	public static int SelectDialog = 0;
	
	[NonSerialized]
	public static int PlayDialog = 1;
}
