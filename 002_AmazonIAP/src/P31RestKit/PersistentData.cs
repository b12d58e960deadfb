using UnityEngine;

// Values the game keeps apart from its own PlayerPrefs keys (purchases, the daily-reward streak):
// PlayerPrefs under a prefix of their own.
public class PersistentData
{
	const string keyPrefix = "PersistentData_";

	public static int GetInt(string key, int defaultValue)
	{
		return PlayerPrefs.GetInt(keyPrefix + key, defaultValue);
	}

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(keyPrefix + key, value);
	}
}
