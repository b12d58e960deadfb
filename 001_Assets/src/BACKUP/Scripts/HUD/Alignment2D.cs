/*
 * Turns a text alignment description into a bit mask of independent flags, each a distinct power
 * of two, so layout code can combine them with OR and test them with AND.
 */
using System;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;
using Boo.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public class Alignment2D
{
	/// <summary>
	/// Left at its default of 0, which is also what FromString returns when no keyword matches.
	/// </summary>
	[System.NonSerialized]
	public static int Invalid;
	[System.NonSerialized]
	public static int HCentre = 1;
	[System.NonSerialized]
	public static int VCentre = 2;
	[System.NonSerialized]
	public static int Left = 4;
	[System.NonSerialized]
	public static int Right = 8;
	[System.NonSerialized]
	public static int Top = 16;
	[System.NonSerialized]
	public static int Bottom = 32;
	/// <summary>
	/// Each keyword is a case-sensitive substring search, so "topleft" yields Top|Left = 20 and
	/// "centre" alone yields 0; a null string throws on IndexOf.
	/// </summary>
	public static int FromString(String s)
	{
		int result = 0;
		if (s.IndexOf("left") != -1)
		{
			result |= Left;
		}
		if (s.IndexOf("hcentre") != -1)
		{
			result |= HCentre;
		}
		if (s.IndexOf("vcentre") != -1)
		{
			result |= VCentre;
		}
		if (s.IndexOf("right") != -1)
		{
			result |= Right;
		}
		if (s.IndexOf("top") != -1)
		{
			result |= Top;
		}
		if (s.IndexOf("bottom") != -1)
		{
			result |= Bottom;
		}
		return result;
	}

}
