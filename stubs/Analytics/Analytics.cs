/*
 * Calls only log a line; the three-argument LogEvent logs value 0.
 */
using UnityEngine;
using Priralin;

// Stand-in for the analytics service: events are written to the log.
public class Analytics
{
	public static void Init(ConfigFileContents config)
	{
		Debug.Log("Analytics: session started");
	}

	public static void LogEvent(string label, string category, string action)
	{
		LogEvent(label, category, action, 0);
	}

	public static void LogEvent(string label, string category, string action, long value)
	{
		Debug.Log("Analytics: " + label + " / " + category + " / " + action + " / " + value);
	}

	public static void SetUserId(string userId)
	{
		Debug.Log("Analytics: user " + userId);
	}
}
