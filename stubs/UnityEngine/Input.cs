// Stand-in for the Unity engine: Input. Mouse, touches, keys and acceleration are what the host injects
// (EngineHost.Tap/Swipe/Key/Shake); positions are in screen pixels with the origin at the bottom left, as in Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3 }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public sealed class Input
	{
		internal static Vector3 s_MousePosition;
		internal static bool[] s_Held = new bool[3];
		internal static bool[] s_Down = new bool[3];
		internal static bool[] s_Up = new bool[3];
		internal static List<Touch> s_Touches = new List<Touch>();
		internal static HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();
		internal static Vector3 s_Acceleration = new Vector3(0, -1, 0);
		internal static string s_Typed = "";

		public static Vector3 mousePosition { get { return s_MousePosition; } }
		public static bool GetMouseButton(int button) { return button >= 0 && button < 3 && s_Held[button]; }
		public static int touchCount { get { return s_Touches.Count; } }
		public static Touch[] touches { get { return s_Touches.ToArray(); } }
		public static bool GetKeyDown(KeyCode key) { return s_KeysDown.Contains(key); }
		public static Vector3 acceleration { get { return s_Acceleration; } }

		internal static void Reset()
		{
			s_MousePosition = Vector3.zero;
			for (int i = 0; i < 3; i++) { s_Held[i] = false; s_Down[i] = false; s_Up[i] = false; }
			s_Touches.Clear();
			s_KeysDown.Clear();
			s_Acceleration = new Vector3(0, -1, 0);
			s_Typed = "";
		}
	}
}
