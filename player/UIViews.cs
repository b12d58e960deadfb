// The player's view of the game's two UI systems, plugged into ScreenView: the old UI (global UISystem) and the
// Priralin UI (GameUI's draw call). Each lists its visible controls and finds one by name (or, old UI, by text).
using System.Collections.Generic;
using UnityEngine;

public static class OldUIView
{
	public static void Register()
	{
		// Takes the first visible control whose name matches or whose shown text matches; only
		// text buttons and text-with-background controls have text.
		ScreenView.ControlFinders.Add(delegate(string name) {
			foreach (UIControl c in Visible())
				if (c.GetName() == name || Text(c) == name) return c.GetDimensions();
			return null;
		});
		ScreenView.ScreenListers.Add(delegate(List<string> lines) {
			// One line per visible control: its name, its rect, quoted text with newlines escaped,
			// a sprite's uv, and a disabled mark.
			foreach (UIControl c in Visible())
				lines.Add("ui " + c.GetName() + " " + ScreenView.Format(c.GetDimensions()) + (Text(c) != null ? " \"" + Text(c).Replace("\n", "\\n") + "\"" : "") + (c is UIControl_Sprite ? Uv(c) : "") + (c.IsEnabled() ? "" : " (disabled)"));
		});
	}

	private static List<UIControl> Visible()
	{
		List<UIControl> list = new List<UIControl>();
		UnityScript.Lang.Array all = UISystem.GetAllControls();
		for (int i = 0; i < all.length; i++)
		{
			// Entries that are not UIControl are skipped along with hidden controls.
			UIControl c = all[i] as UIControl;
			if (c != null && c.IsVisible()) list.Add(c);
		}
		return list;
	}

	// A sprite's frame: the top-left texel of its UVs.
	private static string Uv(UIControl c)
	{
		Vector2 t = UIControlFactory.Instance().TexSize();
		// UVMin is scaled by the texture size and rounded: a u of 0.25 on a 512-wide texture gives
		// 128.
		return " uv " + Mathf.RoundToInt(c.UVMin().x * t.x) + "," + Mathf.RoundToInt(c.UVMin().y * t.y);
	}

	private static string Text(UIControl c)
	{
		if (c is UIControl_TextButton) return ((UIControl_TextButton)c).GetText();
		if (c is UIControl_TextWithBackground) return ((UIControl_TextWithBackground)c).GetText();
		return null;
	}
}

public class PriralinView : Priralin.UIControlVisitor
{
	private List<string> lines;

	public static void Register()
	{
		ScreenView.ControlFinders.Add(delegate(string name) {
			// Searches the whole tree under GameUI's draw call. With no draw call there is no
			// match, and ScreenView goes on to its next finder.
			Priralin.UIControl c = GameUI.drawCall != null ? GameUI.drawCall.FindControl<Priralin.UIControl>(name, true) : null;
			return c != null ? c.screenRect : (Rect?)null;
		});
		ScreenView.ScreenListers.Add(delegate(List<string> lines) {
			// Each listing gets a new visitor that appends to the shared lines, starting at depth
			// 0 for the draw call's children.
			if (GameUI.drawCall != null) GameUI.drawCall.VisitControls(new PriralinView { lines = lines }, 0);
		});
	}

	public Priralin.VisitResult Visit(Priralin.UIControl c, int depth)
	{
		Priralin.UIControl_Label label = c as Priralin.UIControl_Label;
		Priralin.UIControl_Button button = c as Priralin.UIControl_Button;
		string what = label != null ? " \"" + label.text + "\"" : (c is Priralin.UIControl_Sprite ? " sprite " + c.info.spriteId : "");
		// Indents two spaces per level so nested controls read as a tree, and adds a mark for a
		// disabled button.
		lines.Add(new string(' ', 2 * depth) + "priralin " + c.info.id + " " + ScreenView.Format(c.screenRect) + what + (button != null && !button.enabled ? " (disabled)" : ""));
		// Continue on every control makes the walk list the whole tree.
		return Priralin.VisitResult.Continue;
	}
}
