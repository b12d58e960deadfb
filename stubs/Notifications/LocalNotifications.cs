using System;
using System.Collections.Generic;
using UnityEngine;

// Stand-in for the device's local notifications: what is scheduled is kept in memory and logged.
public class LocalNotifications
{
	static List<string> s_Scheduled = new List<string>();

	public static void Schedule(DateTime fireDate, string body, string title, string action)
	{
		string notification = fireDate.ToString("yyyy-MM-dd HH:mm") + " " + title + ": " + body;
		s_Scheduled.Add(notification);
		Debug.Log("LocalNotifications: scheduled " + notification + " (" + s_Scheduled.Count + " pending)");
	}

	public static void CancelAll()
	{
		Debug.Log("LocalNotifications: cancelled " + s_Scheduled.Count);
		s_Scheduled.Clear();
	}
}
