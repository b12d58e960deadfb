/*
 * Static in-memory key/value store for config values, filled by ConfigLineProcessor and by code
 * such as Build's toggles. Nothing here saves it, and a missing key reads as 0 or an empty string.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Config
{
	[System.NonSerialized]
	static System.Collections.Generic.Dictionary<string,MultitypeProperty> Entries = new System.Collections.Generic.Dictionary<string, MultitypeProperty>();
	
	public static int GetInt(string key) {
		MultitypeProperty mp = null;
		if (!Entries.TryGetValue(key, out mp)) {
			return 0;
		}
		
		return mp.GetInt();
	}
	
	public static string GetString(string key) {
		MultitypeProperty mp = null;
		if (!Entries.TryGetValue(key, out mp)) {
			return string.Empty;
		}
		
		return mp.GetString();
	}
	
	public static void SetInt(string key, int val) {
		// Replaces any earlier entry under the key, whatever its type.
		Entries[key] = new MultitypePropertyInt(val);
	}
	
	public static void SetString(string key, string val) {
		Entries[key] = new MultitypePropertyString(val);
	}
	
	public static bool HasKey(string key) {
		return Entries.ContainsKey(key);
	}
	
	public static void Remove(string key) {
		// Null or empty keys are ignored here; the Dictionary would throw for a null key.
		if (key != null && key.Length > 0) {
			Entries.Remove(key);
		}
	}
}
