/*
 * Keeps one selected cheat name in PlayerPrefs, so the selection persists between runs.
 * IsCheatEnabled reports a match only while cheats are switched on. Build.InitialiseBuild sets
 * that switch through EnableCheats.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Cheats
{
	/// <summary>
	/// Starts out true, so cheats work until EnableCheats(false) is called.
	/// </summary>
	[System.NonSerialized]
	private static bool s_Enabled = true;
	
	public static void EnableCheats(bool b) {
		s_Enabled = b;
	}
	
	public static bool IsCheat(string str) {
		// Only checks whether a name is on the fixed list; SetCheat stores any string without this
		// check.
		return (str == "Casanova" || 
			str == "SmoothOperator" || 
			str == "MyLilSecret" || 
			str == "GreenPeace" || 
			str == "LilWeezy" ||
			str == "MrMoneyBags" ||
			str == "FamilyMan" ||
			str == "IdiotServant" ||
			str == "SirMike" ||
			str == "SirWilliam"
			);
	}
	
	public static void ClearCheats() {
		PlayerPrefs.SetString("SelectedCheat", string.Empty);
	}
	
	public static void SetCheat(string str) {
		PlayerPrefs.SetString("SelectedCheat", str);
	}	
	
	public static string GetCheat() {
		return PlayerPrefs.GetString("SelectedCheat");
	}
	
	public static bool IsCheatEnabled(string cheat) {
		if (Cheats.s_Enabled) {
			// Exactly one cheat can be active, and the match is an exact, case-sensitive string
			// compare.
			return (cheat == PlayerPrefs.GetString("SelectedCheat"));
		}
		
		return false;
	}
}
