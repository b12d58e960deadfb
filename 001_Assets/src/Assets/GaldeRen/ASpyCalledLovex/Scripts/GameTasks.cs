/*
 * Static request flags read and cleared by game modes; Reset sets all three back to false.
 */
using UnityEngine;

[System.Serializable]
public class GameTasks
{
	[System.NonSerialized]
	static public bool DoLevelUp;
	[System.NonSerialized]
	static public bool DoAwardAchievement;

	[System.NonSerialized]
	static public bool DoBreakup;


	static public void Reset()
	{
		DoLevelUp = false;
		DoAwardAchievement = false;

		DoBreakup = false;
	}
}
