/*
 * Holds one parsed HUD element definition: the factory fills it and UIControl.Setup reads it. Each
 * value has a has_ flag recording whether it was given, because a zero default can't be told apart
 * from a set zero. IgnoreHighDensity and iPadScale have no flag; their false default is the off
 * state.
 */
using System;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;
using Boo.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public class UIControlDef
{
	public bool has_Name;
	public String Name;
	public bool has_TextureName;
	public String TextureName;
	public bool has_ZOffset;
	public float ZOffset;
	public bool has_Type;
	public String Type;
	public bool has_UVs_Normal;
	/// <summary>
	/// Normalised texture rectangles with the minimum in x,y and the maximum in z,w, as ComputeTCV4
	/// builds them.
	/// </summary>
	public Vector4 UVs_Normal;
	public bool has_UVs_Ghost;
	public Vector4 UVs_Ghost;
	public bool has_UVs_Down;
	public Vector4 UVs_Down;
	public bool has_Size;
	public Vector2 Size;
	public bool has_PreferredPos;
	public Vector2 PreferredPos;
	public bool has_IPadPos;
	public Vector2 IPadPos;
	public bool has_PixelPos;
	public Vector2 PixelPos;
	public bool has_Text;
	public String Text;
	public bool has_FontName;
	public String FontName;
	public bool has_FontSize;
	public int FontSize;
	public bool has_CharsPerLine;
	public int CharsPerLine;
	public bool has_Colour;
	public Vector4 Colour;
	public bool has_TextAlign;
	public int TextAlign;
	/// <summary>
	/// Two separate Alignment2D masks. _Align drives screen alignment of PreferredPos and IPadPos,
	/// while Align drives parent-relative Align combined with PixelPos.
	/// </summary>
	public bool _has_Align;
	public int _Align;
	public bool has_Align;
	public int Align;
	public bool has_DoubleText;
	public int UseDoubleText;
	public bool has_UVDisplacement;
	public Vector2 UVDisplacement;
	public bool has_StretchToFit;
	/// <summary>
	/// X means horizontal; read only when has_StretchToFit is set.
	/// </summary>
	public UIControl.Axis StretchToFit = UIControl.Axis.X;
	public bool IgnoreHighDensity;
	public bool iPadScale;
	public UIControlDef()
	{
		// A def without a colour key keeps (1,1,1,1).
		Colour = new Vector4(1, 1, 1, 1);
	}

	/// <summary>
	/// Concatenates fields whatever their has_ flags, so unset ones show their defaults.
	/// </summary>
	public virtual String DebugText()
	{
		String debugText = String.Empty;
		debugText += "Name(" + Name + ") ";
		debugText += "Type(" + Type + ") ";
		debugText += "UVs_Normal(" + UVs_Normal + ") ";
		debugText += "UVs_Ghost(" + UVs_Ghost + ") ";
		debugText += "UVs_Down(" + UVs_Down + ") ";
		debugText += "Size(" + Size + ") ";
		debugText += "PreferredPos(" + PreferredPos + ") ";
		debugText += "IPadPos(" + IPadPos + ") ";
		debugText += "zOffset(" + ZOffset + ") ";
		debugText += "Text(" + Text + ") ";
		debugText += "FontName(" + FontName + ") ";
		debugText += "CharsPerLine(" + CharsPerLine + ") ";
		debugText += "Colour(" + Colour + ") ";
		debugText += "TextAlign(" + TextAlign + ") ";
		debugText += "UseDoubleText(" + UseDoubleText + ") ";
		debugText += "UVDisplacement(" + UVDisplacement + ") ";
		return debugText;
	}

}
