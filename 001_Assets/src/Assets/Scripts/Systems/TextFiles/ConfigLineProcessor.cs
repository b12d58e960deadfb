/*
 * Feeds parsed config lines into Config, storing numbers as ints and strings as they are.
 */
using UnityEngine;

[System.Serializable]
public class ConfigLineProcessor : LineProcessor {
	public override bool ProcessFloat(string key, float number)	{
		// Mathf.RoundToInt rounds halves to even, so 2.5 is stored as 2 and 3.5 as 4.
		Config.SetInt(key, Mathf.RoundToInt(number));
		return true;
	}
	
	public override bool ProcessString(string key, string s) {
		Config.SetString(key, s);
		return true;
	}	
}
