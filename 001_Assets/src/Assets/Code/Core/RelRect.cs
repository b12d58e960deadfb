using UnityEngine;

// A rectangle in the 320x480 reference layout, which sits unscaled in the middle of the screen.
public class RelRect
{
	private Rect m_Rect;

	public RelRect(int x, int y, int width, int height)
	{
		Vector2 origin = Origin();
		m_Rect = new Rect(origin.x + x, origin.y + y, width, height);
	}

	public Rect GetRect()
	{
		return m_Rect;
	}

	// The reference-layout position of a screen rectangle.
	public static Vector2 InversePos(Rect screenRect)
	{
		Vector2 origin = Origin();
		return new Vector2(screenRect.x - origin.x, screenRect.y - origin.y);
	}

	static Vector2 Origin()
	{
		return new Vector2((Screen.width - 320) * 0.5f, (Screen.height - 480) * 0.5f);
	}
}
