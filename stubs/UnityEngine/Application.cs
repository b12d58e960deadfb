// Stand-in for the Unity engine: Application, Time, Screen, SystemInfo, PlayerPrefs, Debug and the Android
// Java bridge. Scene loads, opened URLs, quits and log lines go to the host (EngineHost).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11
	}

	public sealed class Application
	{
		internal static int s_TargetFrameRate = -1;

		// The code is the Android (Amazon) build.
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static int targetFrameRate { get { return s_TargetFrameRate; } set { s_TargetFrameRate = value; } }

		// The scene ends at the end of the frame; the next one is built from the host's scene table.
		public static void LoadLevel(int index) { Engine.s_PendingLevel = index; }

		public static void LoadLevel(string name)
		{
			int index;
			if (Engine.s_SceneNames.TryGetValue(name, out index)) LoadLevel(index);
			else Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
		}

		/// <summary>
		/// The URL only goes to the host's UrlOpened handler, if one is set, unlike Unity, which
		/// opens it in the device's browser or a matching app.
		/// </summary>
		public static void OpenURL(string url)
		{
			if (EngineHost.UrlOpened != null) EngineHost.UrlOpened(url);
		}

		/// <summary>
		/// This only raises the host's flag and calls its Quit handler, so the process keeps
		/// running, unlike Unity, which ends the player.
		/// </summary>
		public static void Quit()
		{
			EngineHost.QuitRequested = true;
			if (EngineHost.Quit != null) EngineHost.Quit();
		}
	}

	public sealed class Time
	{
		public static float deltaTime { get { return Engine.s_Step; } }
		public static float realtimeSinceStartup { get { return Engine.s_Time; } }
	}

	public sealed class Screen
	{
		/// <summary>
		/// These are fixed sizes that only the host changes, unlike Unity, which reports the
		/// device's real screen.
		/// </summary>
		internal static int s_Width = 768;
		internal static int s_Height = 1024;
		internal static float s_Dpi = 160;

		public static int width { get { return s_Width; } }
		public static int height { get { return s_Height; } }
		public static float dpi { get { return s_Dpi; } }
	}

	public sealed class SystemInfo
	{
		/// <summary>
		/// This is a fixed text, unlike Unity, which gives the device's model.
		/// </summary>
		public static string deviceModel { get { return "Stand-in"; } }
	}

	public enum LogType { Error = 0, Warning = 2, Log = 3, Exception = 4 }

	public sealed class Debug
	{
		public static void Log(object message) { Report(LogType.Log, message); }
		public static void LogWarning(object message) { Report(LogType.Warning, message); }
		public static void LogError(object message) { Report(LogType.Error, message); }
		/// <summary>
		/// The DrawLine overloads draw nothing here; Unity draws the line in the editor's Scene
		/// view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }

		internal static void Report(LogType type, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			if (EngineHost.Log != null) EngineHost.Log(type, text);
			else Console.WriteLine("[" + type.ToString().ToLowerInvariant() + "] " + text);
		}
	}

	// Kept in the file EngineHost.PrefsPath, one "type<TAB>key<TAB>value" line per key (i int, f float, s string;
	// backslash, tab and newline escaped), written again at each change.
	public sealed class PlayerPrefs
	{
		private static Dictionary<string, object> s_Values;

		private static Dictionary<string, object> Values
		{
			get
			{
				if (s_Values == null) Load();
				return s_Values;
			}
		}

		internal static void Load()
		{
			s_Values = new Dictionary<string, object>();
			string path = EngineHost.PrefsPath;
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3) continue;
				string key = Unescape(parts[1]), value = Unescape(parts[2]);
				if (parts[0] == "i") s_Values[key] = int.Parse(value, CultureInfo.InvariantCulture);
				else if (parts[0] == "f") s_Values[key] = float.Parse(value, CultureInfo.InvariantCulture);
				else s_Values[key] = value;
			}
		}

		public static void Save()
		{
			string path = EngineHost.PrefsPath;
			if (path == null) return;
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in Values)
			{
				string type = pair.Value is int ? "i" : (pair.Value is float ? "f" : "s");
				string value = pair.Value is float ? ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
				sb.Append(type).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(value)).Append('\n');
			}
			File.WriteAllText(path, sb.ToString());
		}

		private static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		private static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char c = s[++i];
					sb.Append(c == 't' ? '\t' : (c == 'n' ? '\n' : (c == 'r' ? '\r' : c)));
				}
				else sb.Append(s[i]);
			}
			return sb.ToString();
		}

		private static bool Set(string key, object value)
		{
			Values[key] = value;
			// The whole file is written again at every Set, unlike Unity, which writes the prefs
			// to disk on Save or when the application quits.
			Save();
			return true;
		}

		public static bool SetInt(string key, int value) { return Set(key, value); }
		public static bool SetFloat(string key, float value) { return Set(key, value); }
		public static bool SetString(string key, string value) { return Set(key, value); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float defaultValue) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void DeleteKey(string key)
		{
			if (Values.Remove(key)) Save();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}
	}

	// There is no Java VM: calls do nothing and answer the type's default value.
	public class AndroidJavaObject
	{
		public AndroidJavaObject(string className, params object[] args) { }
		public void Call(string methodName, params object[] args) { }
		public ReturnType Call<ReturnType>(string methodName, params object[] args) { return Default<ReturnType>(); }
		public FieldType GetStatic<FieldType>(string fieldName) { return Default<FieldType>(); }

		private static T Default<T>()
		{
			if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T))) return (T)(object)new AndroidJavaObject("java.lang.Object");
			return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
