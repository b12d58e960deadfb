using System;
using UnityEngine;

// The game's labels drawn through GUI.
[Serializable]
public class MYGUI
{
	public static void Label(Rect r, string text)
	{
		GUI.Label(r, text);
	}
	
	public static void Label(Rect r, string text, GUIStyle style)
	{
		GUI.Label(r, text, style);
	}
}
