// The player's text view of the screen, for the Unity engine stand-in: what `screen` prints and where `tap NAME`
// taps. Rects are screen pixels with the origin at the top left.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class ScreenView
{
	// ------------------------------------------------------------------------------------------------------------
	// The place where the game's UI systems plug in (the old UI's global UISystem, the Priralin UI): each finder
	// gives the rect of a visible control by name or text (null if it has none); each lister adds one line per
	// visible control. They are consulted before the GUI record below.
	public static List<Func<string, Rect?>> ControlFinders = new List<Func<string, Rect?>>();
	public static List<Action<List<string>>> ScreenListers = new List<Action<List<string>>>();
	// ------------------------------------------------------------------------------------------------------------

	public static Rect? Find(string name)
	{
		foreach (Func<string, Rect?> finder in ControlFinders)
		{
			Rect? r = finder(name);
			if (r != null) return r;
		}
		foreach (GUIRecord g in EngineHost.LastGUI)
			if ((g.Kind == "Button" || g.Kind == "TextField") && g.Text == name) return g.Rect;
		return null;
	}

	public static List<string> Describe()
	{
		List<string> lines = new List<string>();
		foreach (Action<List<string>> lister in ScreenListers) lister(lines);
		foreach (GUIText t in EngineHost.GUITexts())
		{
			Vector3 p = t.transform.position;
			float x = p.x * Screen.width + t.pixelOffset.x, y = Screen.height - (p.y * Screen.height + t.pixelOffset.y);
			lines.Add(string.Format("text {0} at ({1:0}, {2:0})", Quote(t.text), x, y));
		}
		foreach (GUIRecord g in EngineHost.LastGUI)
			lines.Add(string.Format("gui {0} {1} {2}", g.Kind, Format(g.Rect), Quote(g.Text)));
		// the animations playing (the girl's motor functions)
		foreach (GameObject go in EngineHost.Objects())
		{
			Animation a = go.activeInHierarchy ? go.GetComponent<Animation>() : null;
			if (a != null)
				foreach (AnimationState s in a)
					if (s.enabled) lines.Add(string.Format("anim {0} {1} {2:0.0}/{3:0.0} s", go.name, s.name, s.time, s.length));
		}
		return lines;
	}

	public static string Format(Rect r) { return string.Format("({0:0}, {1:0}, {2:0}, {3:0})", r.x, r.y, r.width, r.height); }

	private static string Quote(string s) { return "\"" + (s ?? "").Replace("\n", "\\n") + "\""; }
}
