// Stand-in for the Unity engine: Input. Mouse, touches, keys and acceleration are what the host injects
// (EngineHost.Tap/Swipe/Key/Shake); positions are in screen pixels with the origin at the bottom left, as in Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Menu = 319
	}

	public sealed class Input
	{
		internal static Vector3 s_MousePosition;
		internal static bool[] s_Held = new bool[3];
		internal static bool[] s_Down = new bool[3];
		internal static bool[] s_Up = new bool[3];
		internal static List<Touch> s_Touches = new List<Touch>();
		internal static HashSet<KeyCode> s_KeysHeld = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> s_KeysUp = new HashSet<KeyCode>();
		internal static Vector3 s_Acceleration = new Vector3(0, -1, 0);
		internal static string s_Typed = "";

		public static Vector3 mousePosition { get { return s_MousePosition; } }
		public static bool GetMouseButton(int button) { return button >= 0 && button < 3 && s_Held[button]; }
		public static bool GetMouseButtonDown(int button) { return button >= 0 && button < 3 && s_Down[button]; }
		public static bool GetMouseButtonUp(int button) { return button >= 0 && button < 3 && s_Up[button]; }
		public static int touchCount { get { return s_Touches.Count; } }
		public static Touch[] touches { get { return s_Touches.ToArray(); } }
		public static Touch GetTouch(int index) { return s_Touches[index]; }
		public static bool GetKey(KeyCode key) { return s_KeysHeld.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_KeysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_KeysUp.Contains(key); }
		public static Vector3 acceleration { get { return s_Acceleration; } }

		internal static void Reset()
		{
			s_MousePosition = Vector3.zero;
			for (int i = 0; i < 3; i++) { s_Held[i] = false; s_Down[i] = false; s_Up[i] = false; }
			s_Touches.Clear();
			s_KeysHeld.Clear();
			s_KeysDown.Clear();
			s_KeysUp.Clear();
			s_Acceleration = new Vector3(0, -1, 0);
			s_Typed = "";
		}
	}
}
