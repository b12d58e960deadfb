/*
 * Parses key/value lines of a HUD layout into UIControlDef entries and builds controls from them
 * by name. A "name" key starts a new entry, and each later key fills the most recent one until the
 * next "name". "@tex_size" sets the atlas size that later UV keys divide by. CreateControl finds a
 * def, picks a control class from its Type, falls back to another def named by that Type, then
 * runs Setup. One shared instance comes from Instance().
 */
using System;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;
using Boo.Lang;
using Boo.Lang.Runtime;
using Array = UnityScript.Lang.Array;

[System.Serializable]
public class UIControlFactory : LineProcessor
{
	protected Array m_Entries;
	[System.NonSerialized]
	private static UIControlFactory s_Instance;
	[System.NonSerialized]
	private static bool s_HasInstance;
	protected Vector2 m_TexSize = new Vector2(512, 512);
	private UIControlFactory()
	{
		m_Entries = new Array();
		// Becomes true with the first construction and is never reset.
		s_HasInstance = true;
	}

	static UIControlFactory()
	{
	}

	public virtual Vector2 TexSize()
	{
		return m_TexSize;
	}

	public static UIControlFactory Instance()
	{
		if (RuntimeServices.EqualityOperator(s_Instance, null))
		{
			s_Instance = new UIControlFactory();
		}
		return s_Instance;
	}

	public static bool HasInstance()
	{
		return s_HasInstance;
	}

	/// <summary>
	/// Turns a pixel origin and the element size into a normalised UV rectangle. An origin of
	/// (64,128) with size 32x32 on a 512 atlas gives (0.125, 0.25, 0.1875, 0.3125).
	/// </summary>
	public virtual Vector4 ComputeTCV4(String s, Vector2 size)
	{
		Vector2 tc = StringUtils.ParseVec2(s);
		Vector4 pr = default(Vector4);
		pr.x = tc.x / m_TexSize.x;
		pr.y = tc.y / m_TexSize.y;
		pr.z = pr.x + size.x / m_TexSize.x;
		pr.w = pr.y + size.y / m_TexSize.y;
		return pr;
	}

	/// <summary>
	/// Keys here are compared as given, not lowercased. Returns false for an unknown key or when no
	/// entry exists yet.
	/// </summary>
	public override bool ProcessFloat(String key, float number)
	{
		int result;
		if (m_Entries.length == 0)
		{
			Debug.LogError("Error: we still don't have an element, cannot process '" + key + "'");
			result = 0;
		}
		else
		{
			UIControlDef top = (UIControlDef)m_Entries[m_Entries.length - 1];
			if (key == "line_length")
			{
				top.CharsPerLine = (int)number;
				top.has_CharsPerLine = true;
				result = 1;
			}
			else if (key == "font_size")
			{
				top.FontSize = (int)number;
				top.has_FontSize = true;
				result = 1;
			}
			else if (key == "zoffset")
			{
				top.has_ZOffset = true;
				top.ZOffset = number;
				result = 1;
			}
			else if (key == "ignore_high_density")
			{
				// Only exactly 1 enables it; any other number sets it false.
				top.IgnoreHighDensity = number == 1;
				result = 1;
			}
			else
			{
				result = 0;
			}
		}
		return result != 0;
	}

	public override bool ProcessString(String key, String s)
	{
		// Keys match case-insensitively; values keep their case.
		key = key.ToLower();
		int result;
		if (key == "@tex_size")
		{
			m_TexSize = StringUtils.ParseVec2(s);
			result = 1;
		}
		else if (key == "name")
		{
			// A duplicate name adds a second entry, but FindDefByName returns the first match.
			UIControlDef def = new UIControlDef();
			def.Name = s;
			def.has_Name = true;
			m_Entries.Add(def);
			result = 1;
		}
		else if (m_Entries.length == 0)
		{
			Debug.LogError("Error: we still don't have an element, cannot process '" + key + "'");
			result = 0;
		}
		else
		{
			UIControlDef top = (UIControlDef)m_Entries[m_Entries.length - 1];
			if (key == "texture")
			{
				top.has_TextureName = true;
				top.TextureName = s.Trim();
				result = 1;
			}
			else if (key == "text")
			{
				top.Text = s.Trim();
				top.has_Text = true;
				result = 1;
			}
			else if (key == "font")
			{
				top.FontName = s;
				top.has_FontName = true;
				result = 1;
			}
			else if (key == "type")
			{
				top.Type = s;
				top.has_Type = true;
				result = 1;
			}
			else if (key == "size")
			{
				top.Size = StringUtils.ParseVec2(s);
				top.has_Size = true;
				result = 1;
			}
			else if (key == "pixel_pos")
			{
				top.PixelPos = StringUtils.ParseVec2(s);
				top.has_PixelPos = true;
				result = 1;
			}
			else if (key == "iphone_pos")
			{
				top.PreferredPos = StringUtils.ParseVec2(s);
				top.has_PreferredPos = true;
				result = 1;
			}
			else if (key == "ipad_pos")
			{
				top.IPadPos = StringUtils.ParseVec2(s);
				top.has_IPadPos = true;
				result = 1;
			}
			else if (key == "uvs_displ")
			{
				top.UVDisplacement = StringUtils.ParseVec2(s);
				top.has_UVDisplacement = true;
				result = 1;
			}
			else if (key == "colour")
			{
				top.Colour = StringUtils.ParseVec4(s);
				top.has_Colour = true;
				result = 1;
			}
			else if (key == "uvs_down")
			{
				// Uses top.Size as known at this point, so a later "size" key does not change
				// these UVs.
				top.UVs_Down = ComputeTCV4(s, top.Size);
				top.has_UVs_Down = true;
				result = 1;
			}
			else if (key == "uvs_normal")
			{
				top.UVs_Normal = ComputeTCV4(s, top.Size);
				top.has_UVs_Normal = true;
				result = 1;
			}
			else if (key == "uvs_ghost")
			{
				top.UVs_Ghost = ComputeTCV4(s, top.Size);
				top.has_UVs_Ghost = true;
				result = 1;
			}
			else if (key == "doubletext")
			{
				// Only the exact, case-sensitive "true" yields 1.
				if (s == "true")
				{
					top.UseDoubleText = 1;
				}
				else
				{
					top.UseDoubleText = 0;
				}
				top.has_DoubleText = true;
				result = 1;
			}
			else if (key == "textalign")
			{
				top.TextAlign = Alignment2D.FromString(s);
				// Invalid is 0, so a string with no known keyword fails the key, but TextAlign has
				// already been overwritten with 0.
				if (top.TextAlign != Alignment2D.Invalid)
				{
					top.has_TextAlign = true;
					result = 1;
				}
				else
				{
					Debug.Log("Invalid alignment string");
					result = 0;
				}
			}
			else if (key == "_align")
			{
				top._Align = Alignment2D.FromString(s);
				if (top._Align != Alignment2D.Invalid)
				{
					top._has_Align = true;
					result = 1;
				}
				else
				{
					Debug.Log("Invalid alignment string");
					result = 0;
				}
			}
			else if (key == "align")
			{
				top.Align = Alignment2D.FromString(s);
				if (top.Align != Alignment2D.Invalid)
				{
					top.has_Align = true;
					result = 1;
				}
				else
				{
					Debug.Log("Invalid alignment string");
					result = 0;
				}
			}
			else if (key == "stretchtofit")
			{
				// Any value other than "horizontal" means Y.
				top.StretchToFit = (((s == "horizontal")) ? UIControl.Axis.X : UIControl.Axis.Y);
				top.has_StretchToFit = true;
				result = 1;
			}
			else if (key == "ipad_scale")
			{
				// The value is ignored; the key's presence alone enables it.
				top.iPadScale = true;
				result = 1;
			}
			else
			{
				// Unknown keys return false without logging.
				result = 0;
			}
		}
		return result != 0;
	}

	public virtual UIControlDef FindDefByName(String Name)
	{
		int control_def_count = m_Entries.length;
		int i = 0;
		for(; i < control_def_count; i++)
		{
			UIControlDef cntrl_def = (UIControlDef)m_Entries[i];
			if (cntrl_def.Name == Name)
			{
				return cntrl_def;
			}
		}
		return null;
	}

	public virtual UIControl CreateControl(String Name)
	{
		UIControlDef def = FindDefByName(Name);
		if (RuntimeServices.EqualityOperator(def, null))
		{
			Debug.LogError("Error: Could not create hud element '" + Name + "' because it's definition has not been found.");
			return null;
		}
		return CreateControlFromDef(def);
	}

	/// <summary>
	/// Type matching is exact and case-sensitive. An unrecognised Type is resolved as the name of
	/// another def and built recursively; if no def has that name, the result is null.
	/// </summary>
	private UIControl CreateControlFromDef(UIControlDef def)
	{
		UIControl result = null;
		if (def.Type == "Button")
		{
			result = new UIControl_Button();
		}
		if (def.Type == "TextButton")
		{
			result = new UIControl_TextButton();
		}
		if (def.Type == "TextureRegion")
		{
			result = new UIControl_TextureRegion();
		}
		if (def.Type == "TextWithBackground")
		{
			result = new UIControl_TextWithBackground();
		}
		if (def.Type == "Text")
		{
			result = new UIControl_Text();
		}
		if (def.Type == "Sprite")
		{
			result = new UIControl_Sprite();
		}
		if (def.Type == "Scroller")
		{
			result = new UIControl_Scroller();
		}
		if (RuntimeServices.EqualityOperator(result, null))
		{
			UIControlDef overriddenControl = FindDefByName(def.Type);
			if (!RuntimeServices.EqualityOperator(overriddenControl, null))
			{
				result = CreateControlFromDef(overriddenControl);
			}
		}
		if (!RuntimeServices.EqualityOperator(result, null))
		{
			// Setup runs once per level of Type indirection, base def first, so this def's present
			// fields override the base's.
			result.Setup(def);
		}
		return result;
	}
}
