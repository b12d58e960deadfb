// Stand-in for the Unity engine: the host interface. Not part of Unity: the player (player/) and the tests use
// it to register the scenes, run frames on the simulated clock, inject input, hear the log, the opened URLs, the
// quits and the scene loads, and read what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace UnityEngine
{
	public static class EngineHost
	{
		// ---------------------------------------------------------------- settings and events

		// Folders searched (recursively) for folders named "Resources".
		public static string[] ResourceRoots = new string[0];
		// The PlayerPrefs file; null keeps the prefs in memory only.
		public static string PrefsPath;
		public static float FrameSeconds = 1f / 30f;

		// Each log line (default: printed on standard output), each Application.OpenURL, Application.Quit,
		// and each scene built.
		public static Action<LogType, string> Log;
		public static Action<string> UrlOpened;
		public static Action Quit;
		public static Action<int> SceneLoaded;
		public static bool QuitRequested;

		// ---------------------------------------------------------------- scenes

		// Scene `index` (the number Application.LoadLevel takes; `name` for LoadLevel(string), may be null) is
		// made by `build`, which creates its GameObjects and components. Awake runs once the whole scene is built.
		public static void RegisterScene(int index, string name, Action build)
		{
			Engine.s_Scenes[index] = build;
			if (name != null) Engine.s_SceneNames[name] = index;
		}

		// Ends the current scene and builds scene `index` at once (Application.LoadLevel waits for the frame's end).
		public static void LoadScene(int index) { Engine.LoadScene(index); }

		public static int LoadedScene { get { return Engine.s_LoadedLevel; } }

		// ---------------------------------------------------------------- frames

		public static void Frame()
		{
			Engine.s_Step = FrameSeconds;
			Engine.Frame();
			Input.s_Down[0] = Input.s_Down[1] = Input.s_Down[2] = false;
			Input.s_Up[0] = Input.s_Up[1] = Input.s_Up[2] = false;
			Input.s_KeysDown.Clear();
			Input.s_Typed = "";
			for (int i = Input.s_Touches.Count - 1; i >= 0; i--)
			{
				Touch t = Input.s_Touches[i];
				if (t.phase == TouchPhase.Ended) Input.s_Touches.RemoveAt(i);
				else
				{
					t.phase = TouchPhase.Stationary;
					Input.s_Touches[i] = t;
				}
			}
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++) Frame();
		}

		public static void Wait(float seconds) { Frames(Mathf.Max(1, (int)Math.Ceiling(seconds / FrameSeconds - 1E-4))); }

		// ---------------------------------------------------------------- input (x, y: pixels, origin top left)

		// Press in one frame, release in the next (mouse button 0 and one touch), then one more frame so that
		// code polling the button after the UI's update sees the click too.
		public static void Tap(float x, float y)
		{
			Press(x, y);
			Frame();
			Release(x, y);
			Frame();
			Frame();
		}

		public static void Swipe(float x1, float y1, float x2, float y2)
		{
			const int steps = 5;
			Press(x1, y1);
			Frame();
			for (int i = 1; i < steps; i++)
			{
				MoveTo(x1 + (x2 - x1) * i / steps, y1 + (y2 - y1) * i / steps);
				Frame();
			}
			MoveTo(x2, y2);
			Release(x2, y2);
			Frame();
			Frame();
		}

		public static void Key(KeyCode key)
		{
			Input.s_KeysDown.Add(key);
			Frame();
			Frame();
		}

		// Text for the focused GUI.TextField ("\b" deletes a character).
		public static void Type(string text)
		{
			Input.s_Typed = text;
			Frame();
		}

		// The device shaken hard for a few frames, then back at rest.
		public static void Shake()
		{
			Vector3 rest = Input.s_Acceleration;
			for (int i = 0; i < 6; i++)
			{
				Input.s_Acceleration = rest + (i % 2 == 0 ? new Vector3(1.5f, 0, 0) : new Vector3(-1.5f, 0, 0));
				Frame();
			}
			Input.s_Acceleration = rest;
			Frame();
		}

		private static Vector3 ToInput(float x, float y) { return new Vector3(x, Screen.height - y, 0); }

		private static void Press(float x, float y)
		{
			Input.s_MousePosition = ToInput(x, y);
			Input.s_Held[0] = true;
			Input.s_Down[0] = true;
			Touch t = new Touch();
			t.position = ToInput(x, y);
			t.phase = TouchPhase.Began;
			Input.s_Touches.Clear();
			Input.s_Touches.Add(t);
		}

		private static void MoveTo(float x, float y)
		{
			Vector3 p = ToInput(x, y);
			if (Input.s_Touches.Count > 0)
			{
				Touch t = Input.s_Touches[0];
				t.position = p;
				t.phase = TouchPhase.Moved;
				Input.s_Touches[0] = t;
			}
			Input.s_MousePosition = p;
		}

		private static void Release(float x, float y)
		{
			Input.s_MousePosition = ToInput(x, y);
			Input.s_Held[0] = false;
			Input.s_Up[0] = true;
			if (Input.s_Touches.Count > 0)
			{
				Touch t = Input.s_Touches[0];
				t.position = ToInput(x, y);
				t.phase = TouchPhase.Ended;
				Input.s_Touches[0] = t;
			}
		}

		// ---------------------------------------------------------------- what the screen shows

		// What the last frame's OnGUI calls drew, in order.
		public static List<GUIRecord> LastGUI { get { return new List<GUIRecord>(GUI.s_Last); } }

		// The GUIText components of the scene's active objects (the old UI's texts).
		public static List<GUIText> GUITexts()
		{
			List<GUIText> texts = new List<GUIText>();
			foreach (GameObject go in Engine.s_Objects)
			{
				if (!go.activeInHierarchy) continue;
				GUIText t = go.GetComponent<GUIText>();
				if (t != null && t.enabled) texts.Add(t);
			}
			return texts;
		}

		// Every live GameObject of the scene (DontDestroyOnLoad ones included), in creation order.
		public static List<GameObject> Objects() { return new List<GameObject>(Engine.s_Objects); }

		// ---------------------------------------------------------------- reset

		// Destroys every object (DontDestroyOnLoad ones too), and clears input, GUI records, pending loads and
		// destroys, the clock, the random seed, cached resources and loaded prefs. The scene table and the
		// settings above stay.
		public static void Reset()
		{
			foreach (GameObject go in Engine.s_Objects.ToArray())
				if (!go.m_Destroyed && go.m_Transform.m_Parent == null) Engine.DestroyImmediate(go);
			Engine.s_Objects.Clear();
			Engine.s_DestroyQueue.Clear();
			Engine.s_AwakeQueue.Clear();
			Engine.s_Deferring = 0;
			Engine.s_PendingLevel = -1;
			Engine.s_LoadedLevel = -1;
			Engine.s_Time = 0;
			Engine.s_FrameCount = 0;
			WWW.WaitForPending();
			Input.Reset();
			GUI.Reset();
			Resources.Reset();
			PlayerPrefs.Load();
			UnityEngine.Random.s_Random = new System.Random(UnityEngine.Random.Seed);
			QuitRequested = false;
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		}
	}
}
