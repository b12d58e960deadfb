/*
 * Static blackboard of flags and values shared between game systems. The fields are not serialized
 * and are held only in memory. The selected activity index is the exception: it lives in
 * PlayerPrefs, so it persists until Reset writes -1.
 */
using System;
using UnityEngine;

[System.Serializable]
public class MotorTasks
{
	[System.NonSerialized]
	public static DialogueEntry LastGirlStatement;
	[System.NonSerialized]
	public static bool JustReturned;
	[System.NonSerialized]
	public static bool DoReact;
	[System.NonSerialized]
	public static int ScoreChange;
	[System.NonSerialized]
	public static string ReactAnimation;
	[System.NonSerialized]
	public static bool Celebrate;
	[System.NonSerialized]
	public static bool AllowInteraction;
	[System.NonSerialized]
	public static string CutsceneText;
	[System.NonSerialized]
	public static string CutsceneImageName;
	[System.NonSerialized]
	public static bool AllowHeadtracking;
	[System.NonSerialized]
	public static bool AllowShake;
	[System.NonSerialized]
	public static string LastStatsId;
	
	[System.NonSerialized]
	public static string Speak = string.Empty;
	[System.NonSerialized]
	public static int OutfitIndex = -1;
	[System.NonSerialized]
	public static int TouchBodyPart = -1;
	[System.NonSerialized]
	public static int HitBodyPart = -1;
	[System.NonSerialized]
	public static int HitBodyPartDirection = -1;
	[System.NonSerialized]
	public static bool AnimAllowsHeadtracking = true;
	
	/// <summary>
	/// Clears only the stored activity index and the react flag; every other field keeps its value.
	/// </summary>
	public static void Reset()
	{
		SetSelectedActivityIndex( -1 );
		DoReact = false;
	}
	
	public static void SetSelectedActivityIndex( int idx )
	{
		PlayerPrefs.SetInt("SelectedActivityIndex",idx);
	}
	
	public static int GetSelectedActivityIndex()
	{
		// Returns 0, not -1, if the key was never written, because PlayerPrefs.GetInt defaults to
		// 0.
		return PlayerPrefs.GetInt("SelectedActivityIndex");
	}
}
