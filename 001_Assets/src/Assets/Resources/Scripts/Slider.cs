/*
 * One row of selectable icons whose chosen index is stored in PlayerPrefs under the attribute
 * name. OnGUI draws only the icon at the stored index, which is 0 when unset. Update stores the
 * index of whichever icon the held pointer is over.
 */
using System;

[Serializable]
public class Slider
{
	private string m_TextureName;
	
	private string m_AttributeName;
	
	private int m_XPos;
	
	private int m_YPos;
	
	private int m_Count;
	
	private int m_Padding;
	
	private bool m_DrawAll;
	
	private UnityEngine.Texture2D m_Texture;

	public Slider(string TextureName, string AttributeName, int XPos, int YPos, int Count, int Padding)
	{
		m_Count = 1;
		m_Padding = 2;
		m_TextureName = TextureName;
		m_AttributeName = AttributeName;
		// These offsets are added once here, so constructor coordinates are relative to them
		// within the 1024x768 layout.
		m_XPos = XPos + 223;
		m_YPos = YPos + 273;
		m_Count = Count;
		m_Padding = Padding;
		Init();
	}
	
	public virtual void Init()
	{
		if (null == m_Texture)
		{
			if (null == m_Texture)
			{
				m_Texture = Content.LoadTexture(m_TextureName);
			}
		}
		CHK.DO(null != m_Texture, "Failed loading texture.");
	}

	public virtual UnityEngine.Rect TextureRect(int i)
	{
		// Icon i sits i steps of texture width plus padding to the right. With XPos 81 and padding
		// 6, icon 2 starts at 304 + 2*(width+6) before rescaling.
		UnityEngine.Rect r = new UnityEngine.Rect(m_XPos + i * (m_Texture.width + m_Padding), m_YPos, m_Texture.width, m_Texture.height);
		return Build.RescaleFrom1024x768(r);
	}
	
	public virtual void OnGUI()
	{
		if (null != m_Texture)
		{
			for (int i = 0; i < m_Count; i++)
			{
				if (m_DrawAll || UnityEngine.PlayerPrefs.GetInt(m_AttributeName) == i)
				{
					UnityEngine.Rect r = TextureRect(i);
					UnityEngine.GUI.DrawTexture(r, m_Texture);
				}
			}
		}
	}

	public virtual bool Touched()
	{
		if (UnityEngine.Input.GetMouseButton(0))
		{
			return true;
		}
		return false;
	}
	
	public virtual UnityEngine.Vector2 GetTouchPosition()
	{
		UnityEngine.Vector3 input = UnityEngine.Input.mousePosition;
		// Input.mousePosition counts y from the bottom while GUI rects count from the top, so y is
		// flipped.
		return new UnityEngine.Vector2(input.x, UnityEngine.Screen.height - input.y);
	}
	
	public virtual bool RectIntersect(UnityEngine.Rect r, UnityEngine.Vector2 p)
	{
		// Uses strict comparisons, so a point exactly on an edge misses.
		return r.x < p.x && r.y < p.y && r.x + r.width > p.x && r.y + r.height > p.y;
	}

	public virtual void Update()
	{
		if (Touched())
		{
			UnityEngine.Vector2 touch = GetTouchPosition();
			for (int i = 0; i < m_Count; i++)
			{
				UnityEngine.Rect r = TextureRect(i);
				// The first icon hit wins; a held press outside every icon leaves the stored value
				// unchanged.
				if (RectIntersect(r, touch))
				{
					UnityEngine.PlayerPrefs.SetInt(m_AttributeName, i);
					break;
				}
			}
		}
	}
}
