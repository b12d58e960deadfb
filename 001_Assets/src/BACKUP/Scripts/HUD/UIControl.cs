/*
 * Models one HUD element as a pixel rectangle relative to an optional parent, plus texture UV
 * bounds, a colour and a depth offset, and turns it into a single textured quad. Setup applies a
 * parsed UIControlDef in a fixed order: size first, then scaling and stretching, then position,
 * UVs and names. AddChild sets the parent link that ComputeFinalDimensions walks up to get screen
 * pixels. Bake maps the four corners into camera-centred coordinates and appends them to shared
 * mesh lists. Some setters call NotifyChanged, which forwards to UISystem, while SetPos, Move,
 * Scale and SetWidthUniformly do not.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;
using Boo.Lang;
using Boo.Lang.Runtime;
using Array = UnityScript.Lang.Array;

[System.Serializable]
public class UIControl
{
	/// <summary>
	/// When m_Parent is set, x and y are offsets from the parent's final rectangle, not screen
	/// positions.
	/// </summary>
	protected Rect m_Dimensions;
	protected bool m_IgnoreHighDensity;
	protected Vector2 m_UVMin;
	protected Vector2 m_UVMax;
	protected bool m_Enabled;
	protected bool m_Visible;
	protected String m_Name;
	protected String m_TextureName;
	protected Texture2D m_CustomTexture;
	protected float m_ZOffset;
	/// <summary>
	/// Only SetSize writes this. Scale and stretching leave it unchanged, yet Setup still uses it
	/// as the size for screen alignment.
	/// </summary>
	private Vector2 m_Size;
	/// <summary>
	/// Created lazily by the first AddChild.
	/// </summary>
	private Array m_Children;
	private UIControl m_Parent;
	public Color color;
	public UIControl()
	{
		m_Enabled = true;
		m_Visible = true;
		m_Name = String.Empty;
		color = Color.white;
	}

	[System.Serializable]
	public enum Axis
	{
		X,
		Y
	}

	public virtual void AddChild(UIControl c)
	{
		if (RuntimeServices.EqualityOperator(m_Children, null))
		{
			m_Children = new Array();
		}
		// This link makes ComputeFinalDimensions offset the child by every ancestor's position.
		c.m_Parent = this;
		m_Children.Add(c);
	}

	public virtual void RemoveChild(UIControl c)
	{
		if (!RuntimeServices.EqualityOperator(c, null))
		{
			m_Children.Remove(c);
			c.m_Parent = null;
		}
	}

	/// <summary>
	/// Recursively adds x/y offsets up the parent chain and keeps this control's own width and
	/// height; for example, a parent at (100,50) and a child at (10,5) give (110,55).
	/// </summary>
	public virtual Rect ComputeFinalDimensions()
	{
		Rect result;
		if (RuntimeServices.EqualityOperator(m_Parent, null))
		{
			result = m_Dimensions;
		}
		else
		{
			Rect parentRect = new Rect(m_Parent.ComputeFinalDimensions());
			result = new Rect(parentRect.x + m_Dimensions.x, parentRect.y + m_Dimensions.y, m_Dimensions.width, m_Dimensions.height);
		}
		return result;
	}

	public virtual void SetDimensions(Rect d)
	{
		m_Dimensions = d;
		NotifyChanged();
	}

	public virtual void SetUVMin(Vector2 uv)
	{
		m_UVMin = uv;
		NotifyChanged();
	}

	public virtual void SetUVMax(Vector2 uv)
	{
		m_UVMax = uv;
		NotifyChanged();
	}

	public virtual void SetUVs(Vector2 min, Vector2 max)
	{
		SetUVMin(min);
		SetUVMax(max);
	}

	public virtual void SetEnabled(bool b)
	{
		if (b != m_Enabled)
		{
			m_Enabled = b;
			NotifyChanged();
		}
	}

	public virtual void SetVisible(bool b)
	{
		if (b != m_Visible)
		{
			m_Visible = b;
			NotifyChanged();
		}
	}

	public virtual void SetCustomTexture(Texture2D t)
	{
		m_CustomTexture = t;
	}

	public virtual Texture2D GetCustomTexture()
	{
		return m_CustomTexture;
	}

	public virtual void  SetSize(Vector2 size)
	{
		m_Size = size;
		float x = m_Dimensions.x;
		float y = m_Dimensions.y;
		// The size is truncated to int and converted through RelRect at a zero origin. The saved
		// x/y are then put back, so only width and height come from the conversion.
		SetDimensions(new RelRect(0, 0, (int)size.x, (int)size.y).GetRect());
		m_Dimensions.x = x;
		m_Dimensions.y = y;
		NotifyChanged();
	}

	/// <summary>
	/// Keeps the aspect ratio: 100x40 set to width 150 gives a scale of 1.5 and a height of 60. An
	/// old width of 0 makes the scale infinite or NaN.
	/// </summary>
	public virtual void SetWidthUniformly(float width)
	{
		float oldWidth = m_Dimensions.width;
		float scale = width / oldWidth;
		m_Dimensions = new Rect(m_Dimensions.x, m_Dimensions.y, width, m_Dimensions.height * scale);
	}

	public virtual float Height()
	{
		return m_Dimensions.height;
	}

	public virtual float Width()
	{
		return m_Dimensions.width;
	}

	public virtual Vector2 GetSize()
	{
		return m_Size;
	}

	public virtual Rect GetDimensions()
	{
		return m_Dimensions;
	}

	public virtual Vector2 UVMin()
	{
		return m_UVMin;
	}

	public virtual Vector2 UVMax()
	{
		return m_UVMax;
	}

	/// <summary>
	/// V is stored top-down and flipped with 1 - v for texture space; a min of (0.25,0.1) gives a
	/// top-left UV of (0.25,0.9).
	/// </summary>
	public virtual Vector2 GetTopLeftUV()
	{
		return new Vector2(m_UVMin.x, 1 - m_UVMin.y);
	}

	public virtual Vector2 GetBottomLeftUV()
	{
		return new Vector2(m_UVMin.x, 1 - m_UVMax.y);
	}

	public virtual Vector2 GetTopRightUV()
	{
		return new Vector2(m_UVMax.x, 1 - m_UVMin.y);
	}

	public virtual Vector2 GetBottomRightUV()
	{
		return new Vector2(m_UVMax.x, 1 - m_UVMax.y);
	}

	public virtual bool IsEnabled()
	{
		return m_Enabled;
	}

	public virtual bool IsVisible()
	{
		return m_Visible;
	}

	public virtual float GetZOffset()
	{
		return m_ZOffset;
	}

	public virtual String GetName()
	{
		return m_Name;
	}

	public virtual void SetName(string name)
	{
		m_Name = name;
	}

	public virtual String GetTextureName()
	{
		return m_TextureName;
	}

	public virtual void SetTextureName(String n)
	{
		m_TextureName = n;
	}

	public virtual void SetPos(Vector2 pos)
	{
		SetPos(pos.x, pos.y);
	}

	/// <summary>
	/// Uses raw pixel coordinates, with no RelRect conversion and no change notification.
	/// </summary>
	public virtual void SetPos(float x, float y)
	{
		m_Dimensions = new Rect(x, y, m_Dimensions.width, m_Dimensions.height);
	}

	public virtual void _SetPos(Vector2 pos)
	{
		_SetPos(pos.x, pos.y);
	}

	/// <summary>
	/// Unlike SetPos, this sends position and current size through RelRect, truncating each to int
	/// first.
	/// </summary>
	public virtual void _SetPos(float x, float y)
	{
		m_Dimensions = new RelRect((int)x, (int)y, (int)m_Dimensions.width, (int)m_Dimensions.height).GetRect();
	}

	public virtual void _SetPosIPad(Vector2 pos)
	{
		_SetPos(pos);
		// The fixed offset is subtracted after the RelRect conversion, so the conversion does not
		// scale it.
		m_Dimensions.x = m_Dimensions.x - 224;
		m_Dimensions.y = m_Dimensions.y - 272;
	}

	public virtual Vector2 _GetPos()
	{
		return RelRect.InversePos(m_Dimensions);
	}

	public virtual void Move(Vector2 v)
	{
		m_Dimensions.x = m_Dimensions.x + v.x;
		m_Dimensions.y = m_Dimensions.y + v.y;
	}

	public virtual void NotifyChanged()
	{
		UISystem.NotifyContentsChanged();
	}

	public virtual void Update()
	{
	}

	public virtual void OnRemove()
	{
	}

	/// <summary>
	/// Checks run in order, so Left overrides HCentre and Right, and Bottom overrides Top and
	/// VCentre. With a screen 960 wide, a size of 100 and pos.x of 10, Right gives 870.
	/// </summary>
	protected virtual Vector2 _CalcScreenAlignedPosition(int align, Vector2 size, Vector2 pos)
	{
		Vector2 result = pos;
		Vector2 screenRes = Build.GetScreenRes();
		if ((align & Alignment2D.HCentre) != 0)
		{
			result.x = (screenRes.x - size.x) / 2 + pos.x;
		}
		if ((align & Alignment2D.VCentre) != 0)
		{
			result.y = (screenRes.y - size.y) / 2 + pos.y;
		}
		if ((align & Alignment2D.Right) != 0)
		{
			result.x = screenRes.x - size.x + pos.x;
		}
		if ((align & Alignment2D.Left) != 0)
		{
			result.x = pos.x;
		}
		if ((align & Alignment2D.Top) != 0)
		{
			result.y = pos.y;
		}
		if ((align & Alignment2D.Bottom) != 0)
		{
			result.y = screenRes.y - size.y + pos.y;
		}
		return result;
	}

	/// <summary>
	/// Uses the same precedence but measures against the parent's size (or Screen) with no extra
	/// offset. The parent's position is added later by ComputeFinalDimensions.
	/// </summary>
	public virtual void Align(int flags)
	{
		float parentWidth = !RuntimeServices.EqualityOperator(m_Parent, null) ? m_Parent.Width() : Screen.width;
		float parentHeight = !RuntimeServices.EqualityOperator(m_Parent, null) ? m_Parent.Height() : Screen.height;
		Vector2 final = new Vector2(0, 0);
		if ((flags & Alignment2D.HCentre) != 0)
		{
			final.x = (parentWidth - Width()) * 0.5f;
		}
		if ((flags & Alignment2D.VCentre) != 0)
		{
			final.y = (parentHeight - Height()) * 0.5f;
		}
		if ((flags & Alignment2D.Right) != 0)
		{
			final.x = parentWidth - Width();
		}
		if ((flags & Alignment2D.Left) != 0)
		{
			final.x = 0;
		}
		if ((flags & Alignment2D.Top) != 0)
		{
			final.y = 0;
		}
		if ((flags & Alignment2D.Bottom) != 0)
		{
			final.y = parentHeight - Height();
		}
		SetDimensions(new Rect(final.x, final.y, GetDimensions().width, GetDimensions().height));
	}

	/// <summary>
	/// Doubles both components on high-density screens unless the def opts out.
	/// </summary>
	public static Vector2 AdjustForHighDensity(Vector2 v, UIControlDef def)
	{
		if (Build.IsHighDensityScreen() && !def.IgnoreHighDensity)
		{
			v *= 2;
		}
		return v;
	}

	/// <summary>
	/// Order matters. Size is set before scaling and stretching so they act on it, and positioning
	/// comes after so Align sees the final width and height. Screen alignment still uses the
	/// unscaled m_Size.
	/// </summary>
	public virtual void Setup(UIControlDef def)
	{
		if (def.has_Size)
		{
			SetSize(AdjustForHighDensity(def.Size, def));
		}
		float iPadscale = 1.0f;
		if (def.iPadScale)
		{
			// The factor is relative to a 768-pixel width; a Screen.width of 1536 gives 2.0. Both
			// size and PixelPos are multiplied by it.
			iPadscale = Screen.width / 768.0f;
			Scale(iPadscale);
		}
		if (def.has_StretchToFit)
		{
			if (def.StretchToFit == Axis.X)
			{
				ScaleUnifomlyToPixels(Screen.width, Axis.X);
			}
			else
			{
				ScaleUnifomlyToPixels(Screen.height, Axis.Y);
			}
		}
		if (def.has_PixelPos)
		{
			if (def.has_Align)
			{
				// With Align, PixelPos is an offset added after alignment; without it, PixelPos is
				// the absolute position.
				Align(def.Align);
				Move(AdjustForHighDensity(def.PixelPos, def) * iPadscale);
			}
			else
			{
				SetPos(AdjustForHighDensity(def.PixelPos, def) * iPadscale);
			}
		}
		if (def.has_PreferredPos)
		{
			if (def._has_Align)
			{
				Vector2 aligned = _CalcScreenAlignedPosition(def._Align, GetSize(), def.PreferredPos);
				_SetPos(aligned);
			}
			else
			{
				_SetPos(def.PreferredPos);
			}
		}
		// Runs after PreferredPos, so on a high-res HUD the iPad position overrides it.
		if (Build.UseHighResHUD() && def.has_IPadPos)
		{
			if (def._has_Align)
			{
				Vector2 aligned = _CalcScreenAlignedPosition(def._Align, GetSize(), def.IPadPos);
				_SetPosIPad(aligned);
			}
			else
			{
				_SetPosIPad(def.IPadPos);
			}
		}
		if (def.has_UVs_Normal)
		{
			// UVs_Normal packs the UV minimum in x,y and the maximum in z,w.
			SetUVs(new Vector2(def.UVs_Normal.x, def.UVs_Normal.y), new Vector2(def.UVs_Normal.z, def.UVs_Normal.w));
		}
		if (def.has_Name)
		{
			m_Name = def.Name;
		}
		if (def.has_TextureName)
		{
			m_TextureName = def.TextureName;
		}
		if (def.has_ZOffset)
		{
			m_ZOffset = def.ZOffset;
		}
		m_IgnoreHighDensity = def.IgnoreHighDensity;
	}

	/// <summary>
	/// Scales both axes by the factor that makes the chosen axis span sizePixels, clamped to
	/// [min,max]. Width 200 targeted at 600 gives 3, and the height triples too. A zero dimension
	/// gives infinity, which the clamp caps at max.
	/// </summary>
	public virtual void ScaleUnifomlyToPixelsMinMax(int sizePixels, Axis axis, float min, float max)
	{
		float desiredScale = 0;
		Rect old = GetDimensions();
		float dim = default(float);
		if (axis == Axis.X)
		{
			dim = old.width;
			desiredScale = sizePixels / dim;
		}
		else
		{
			dim = old.height;
			desiredScale = sizePixels / dim;
		}
		desiredScale = Mathf.Clamp(desiredScale, min, max);
		SetDimensions(new Rect(old.x, old.y, old.width * desiredScale, old.height * desiredScale));
	}

	public virtual void ScaleUnifomlyToPixels(int sizePixels, Axis axis)
	{
		// The bounds 0 and 100000 leave the scale effectively unclamped.
		ScaleUnifomlyToPixelsMinMax(sizePixels, axis, 0, 100000.0f);
	}

	/// <summary>
	/// Changes only the size; the position stays and no notification is sent.
	/// </summary>
	public virtual void Scale(float factor)
	{
		m_Dimensions.height = m_Dimensions.height * factor;
		m_Dimensions.width = m_Dimensions.width * factor;
	}

	/// <summary>
	/// Corners 0 to 3 are top-left, top-right, bottom-left and bottom-right; any other value leaves
	/// x and y at 0 before the shift. Pixels become screen fractions centred on 0 with y flipped:
	/// (480,160) on a 960x640 screen becomes (0.5,0.25), then (0,0.25).
	/// </summary>
	public virtual Vector3 GetAbsoluteCoordinates(int corner, float z)
	{
		Vector3 finalCoords = default(Vector3);
		float screenWidth = Screen.width;
		float screenHeight = Screen.height;
		Rect dimensions = ComputeFinalDimensions();
		if (corner == 0)
		{
			finalCoords.x = dimensions.x / screenWidth;
			finalCoords.y = dimensions.y / screenHeight;
		}
		else
		{
			if (corner == 1)
			{
				finalCoords.x = (dimensions.x + dimensions.width) / screenWidth;
				finalCoords.y = dimensions.y / screenHeight;
			}
			else
			{
				if (corner == 2)
				{
					finalCoords.x = dimensions.x / screenWidth;
					finalCoords.y = (dimensions.y + dimensions.height) / screenHeight;
				}
				else
				{
					if (corner == 3)
					{
						finalCoords.x = (dimensions.x + dimensions.width) / screenWidth;
						finalCoords.y = (dimensions.y + dimensions.height) / screenHeight;
					}
				}
			}
		}
		finalCoords.x = finalCoords.x - 0.5f;
		finalCoords.y = 1 - finalCoords.y - 0.5f;
		if (z == 0)
		{
			finalCoords.z = 0;
		}
		else
		{
			finalCoords.z = 0;
			// The sine terms cancel, so x and y grow by (near + z) / near; with near 1 and z 1
			// they double. This keeps the quad's apparent size when it is pushed back. z is set
			// after the multiply.
			float angle = Camera.main.fieldOfView * Mathf.PI / 180;
			float distFrustum = Mathf.Sin(angle);
			float nearClip = Camera.main.nearClipPlane;
			float scaleFactor = distFrustum * (nearClip + z) / (distFrustum * nearClip);
			finalCoords *= scaleFactor;
			finalCoords.z = z;
		}
		return finalCoords;
	}

	/// <summary>
	/// index is read before appending, so the triangles (0,1,2) and (1,3,2) refer to this quad's
	/// own vertices. Each call adds 4 entries to vertices, uvs and colors and 6 to triangles,
	/// keeping the lists in step.
	/// </summary>
	public virtual void Bake(Array vertices, Array uvs, Array triangles, Array colors)
	{
		int index = vertices.length;
		float z = GetZOffset();
		Vector3 topLeft = GetAbsoluteCoordinates(0, z);
		Vector3 topRight = GetAbsoluteCoordinates(1, z);
		Vector3 bottomLeft = GetAbsoluteCoordinates(2, z);
		Vector3 bottomRight = GetAbsoluteCoordinates(3, z);
		vertices.Add(topLeft);
		vertices.Add(topRight);
		vertices.Add(bottomLeft);
		vertices.Add(bottomRight);
		colors.Add(color);
		colors.Add(color);
		colors.Add(color);
		colors.Add(color);
		uvs.Add(GetTopLeftUV());
		uvs.Add(GetTopRightUV());
		uvs.Add(GetBottomLeftUV());
		uvs.Add(GetBottomRightUV());
		triangles.Add(index + 0);
		triangles.Add(index + 1);
		triangles.Add(index + 2);
		triangles.Add(index + 1);
		triangles.Add(index + 3);
		triangles.Add(index + 2);
	}

	/// <summary>
	/// Returns null when UISystem finds no group for this control.
	/// </summary>
	public virtual Material GetControlGroupMaterial()
	{
		UISystemControlGroup cg = UISystem.FindControlGroup(this);
		return RuntimeServices.EqualityOperator(cg, null) ? null : cg.GetMaterial();
	}
}
