// Stand-in for Priralin's server clock (a time the device's clock can't cheat): the time the app-control server
// reports at datecheck ("yyyy-M-d-H-m"), asked once on first use and moved on by the time passed since it came.
// Without the server there is no time.
using System;
using System.Globalization;
using UnityEngine;

namespace Priralin
{
	public static class ServerTime
	{
		static WWW s_Request;
		static bool s_HasTime;
		static DateTime s_Time;
		static float s_ReceivedAt;

		public static bool hasTime
		{
			get
			{
				Poll();
				return s_HasTime;
			}
		}

		public static bool Get(ref DateTime serverTime)
		{
			Poll();
			if (s_HasTime)
				serverTime = s_Time.AddSeconds(Time.realtimeSinceStartup - s_ReceivedAt);
			return s_HasTime;
		}

		static void Poll()
		{
			if (s_Request == null)
				s_Request = new WWW("http://appcontrol.example/datecheck");
			if (s_HasTime || !s_Request.isDone || s_Request.error != null)
				return;
			if (DateTime.TryParseExact(s_Request.text.Trim(), "yyyy-M-d-H-m", CultureInfo.InvariantCulture, DateTimeStyles.None, out s_Time))
			{
				s_ReceivedAt = Time.realtimeSinceStartup;
				s_HasTime = true;
			}
		}
	}
}
