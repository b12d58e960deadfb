// Stand-in for the Unity engine: the immediate-mode GUI. Nothing is drawn: each call is recorded (kind, screen
// rect, text or texture name) for the host (EngineHost.LastGUI), and the controls answer from the host's input:
// a Button is true in the frame a tap is released inside it, a TextField takes what the host typed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { UpperCenter = 1, MiddleLeft = 3, MiddleCenter = 4 }

	public sealed class GUIStyle
	{
		public TextAnchor alignment;

		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { alignment = other.alignment; }
	}

	public sealed class GUISkin : ScriptableObject
	{
		private Dictionary<string, GUIStyle> m_Styles = new Dictionary<string, GUIStyle>();

		public GUIStyle GetStyle(string styleName)
		{
			GUIStyle s;
			if (!m_Styles.TryGetValue(styleName, out s)) m_Styles[styleName] = s = new GUIStyle();
			return s;
		}
	}

	// One thing an OnGUI pass drew: Kind is Label, Button, TextField or Texture; Rect is in screen pixels
	// (origin top left, after GUI.matrix); Text is the text, or the texture's name.
	public sealed class GUIRecord
	{
		public string Kind;
		public Rect Rect;
		public string Text;
	}

	public class GUI
	{
		private static List<GUIRecord> s_Current = new List<GUIRecord>();
		internal static List<GUIRecord> s_Last = new List<GUIRecord>();
		private static GUISkin s_Skin = new GUISkin();
		private static int s_FieldIndex;
		private static int s_FocusedField;

		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static bool enabled = true;
		public static GUISkin skin { get { return s_Skin; } set { s_Skin = value ?? new GUISkin(); } }

		public static void Label(Rect position, string text) { Record("Label", position, text); }
		/// <summary>
		/// The style is ignored in this stub; Unity lays the text out with it, alignment included.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, text); }
		public static void DrawTexture(Rect position, Texture image) { Record("Texture", position, (object)image != null ? image.name : ""); }

		public static bool Button(Rect position, string text)
		{
			Rect screen = Record("Button", position, text);
			return enabled && Input.s_Up[0] && screen.Contains(MouseInGUI());
		}

		// The field tapped last has the focus (the first field of the pass if none was tapped); it takes the text
		// the host typed this frame, "\b" deleting a character.
		public static string TextField(Rect position, string text, int maxLength)
		{
			Rect screen = ToScreen(position);
			int index = s_FieldIndex++;
			if (Input.s_Down[0] && screen.Contains(MouseInGUI())) s_FocusedField = index;
			text = text ?? "";
			if (index == s_FocusedField)
				foreach (char c in Input.s_Typed)
				{
					if (c == '\b') { if (text.Length > 0) text = text.Substring(0, text.Length - 1); }
					else if (maxLength <= 0 || text.Length < maxLength) text += c;
				}
			Record("TextField", position, text);
			return text;
		}

		private static Vector2 MouseInGUI() { return new Vector2(Input.s_MousePosition.x, Screen.height - Input.s_MousePosition.y); }

		private static Rect ToScreen(Rect position)
		{
			Vector3 a = matrix.MultiplyPoint3x4(new Vector3(position.x, position.y, 0));
			Vector3 b = matrix.MultiplyPoint3x4(new Vector3(position.x + position.width, position.y + position.height, 0));
			return new Rect(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Abs(b.x - a.x), Mathf.Abs(b.y - a.y));
		}

		private static Rect Record(string kind, Rect position, string text)
		{
			Rect screen = ToScreen(position);
			s_Current.Add(new GUIRecord { Kind = kind, Rect = screen, Text = text });
			return screen;
		}

		internal static void BeginFrame()
		{
			s_Current = new List<GUIRecord>();
			s_FieldIndex = 0;
		}

		// Each OnGUI call starts with the default matrix and colour.
		internal static void BeginOnGUI()
		{
			matrix = Matrix4x4.identity;
			color = Color.white;
		}

		internal static void EndFrame()
		{
			s_Last = s_Current;
			if (s_FieldIndex == 0) s_FocusedField = 0;
		}

		internal static void Reset()
		{
			s_Current = new List<GUIRecord>();
			s_Last = new List<GUIRecord>();
			s_Skin = new GUISkin();
			s_FocusedField = 0;
			matrix = Matrix4x4.identity;
			color = Color.white;
			enabled = true;
		}
	}
}
