/*
 * Loads hair, skin, clothes, lower clothes and eye colour tables from Config and hands out colours
 * from them. Each table is a list of rows, and each row is a list of Colors. A second set holds
 * each category's colours flattened with duplicates removed, for index-based lookups. Both sets
 * are static and are built together by CheckInitialised, which every public lookup calls first,
 * after start-up or after ReleaseMemory.
 */
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;
using Boo.Lang.Runtime;
using System;
using UnityEngine;

[Serializable]
public class CharacterColourSelector
{
  /// <summary>
  /// Slot of each category within s_ColourArrays and s_UniqueColourArrays; s_ArraysCount is the
  /// number of slots.
  /// </summary>
  [NonSerialized]
  private static int s_HairColorIdx = 0;

  [NonSerialized]
  private static int s_SkinColorIdx = 1;

  [NonSerialized]
  private static int s_ClothesColorIdx = 2;

  [NonSerialized]
  private static int s_LowerClothesColorIdx = 3;

  [NonSerialized]
  private static int s_EyesColorIdx = 4;

  [NonSerialized]
  private static int s_ArraysCount = 5;

  [NonSerialized]
  private static Array s_ColourArrays;

  [NonSerialized]
  private static Array s_UniqueColourArrays;

	/// <summary>
	/// Returns the category's slot from arrayList by exact type name, or null for any other name;
	/// callers turn null into a logged default.
	/// </summary>
	private static Array GetArrayFromTypeString(string type, Array arrayList)
	{
        if (type == "HairColor")
		{
			object a = arrayList[CharacterColourSelector.s_HairColorIdx];
			if (!(a is Array))
			{
				a = RuntimeServices.Coerce(a, typeof(Array));
			}
			return (Array)a;
		}
        else if (type == "SkinColor")
		{
			object b = arrayList[CharacterColourSelector.s_SkinColorIdx];
			if (!(b is Array))
			{
				b = RuntimeServices.Coerce(b, typeof(Array));
			}
			return (Array)b;
		}
        else if (type == "ClothesColor")
		{
			object c = arrayList[CharacterColourSelector.s_ClothesColorIdx];
			if (!(c is Array))
			{
				c = RuntimeServices.Coerce(c, typeof(Array));
			}
			return (Array)c;
		}
        else if (type == "LowerClothesColor")
        {
            object c = arrayList[CharacterColourSelector.s_LowerClothesColorIdx];
			if (!(c is Array))
			{
				c = RuntimeServices.Coerce(c, typeof(Array));
			}
			return (Array)c;
        }
        else if (type == "EyesColor")
		{
			object d = arrayList[CharacterColourSelector.s_EyesColorIdx];
			if (!(d is Array))
			{
				d = RuntimeServices.Coerce(d, typeof(Array));
			}
			return (Array)d;
		}
        else
		{
			return null;
		}
	}

	/// <summary>
	/// Picks a row by idx (a hair or skin index, or a body part mesh index) and returns a random
	/// colour from it, or transparent black for an unknown type.
	/// </summary>
	public static Color GenerateRandomColour(string type, int idx)
	{
		CheckInitialised();
		Array Colours = GetArrayFromTypeString(type, CharacterColourSelector.s_ColourArrays);
		if (RuntimeServices.EqualityOperator(Colours, null))
		{
			Debug.Log("Unable to retrieve colour array");
			return new Color(0, 0, 0, 0);
		}
		// With three rows, an idx of 5 becomes a random row from 0 to 2.
		if (idx > Colours.length - 1)
		{
			// for some reason we're outside the range of our arrays. we shouldn't be!
			idx = Mathf.RoundToInt(UnityEngine.Random.Range(0, Colours.length));
		}
		// Melnotra always uses hair row 2, whatever idx was passed.
		if (Game.IsMelnotra())
		{
			if (type == "HairColor")
			{
				idx = 2;
			}
		}
		Array JaggedArrayRow = Colours[idx] as Array;
		// Integer Range excludes its upper bound, so r is a valid index into the row.
		int r = Mathf.RoundToInt(UnityEngine.Random.Range(0, JaggedArrayRow.length));
		Color Col = (Color)JaggedArrayRow[r];
		return Col;
	}

	/// <summary>
	/// Number of distinct colours in the category, or 0 for an unknown type.
	/// </summary>
	public static int CountUniqueColours(string type)
	{
		CheckInitialised();
		Array Columns = GetArrayFromTypeString(type, CharacterColourSelector.s_UniqueColourArrays);
		if (RuntimeServices.EqualityOperator(Columns, null))
		{
			Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Unable to retrieve '", type), "' colour array"));
			return 0;
		}
		else
		{
			return Columns.length;
		}
	}

	/// <summary>
	/// Inverse of GetIndexByUniqueColour: returns the colour at Index in the deduplicated list, or
	/// transparent black when out of range.
	/// </summary>
	public static Color GetUniqueColourByIndex(string type, int Index)
	{
		CheckInitialised();
		Array Colours = GetArrayFromTypeString(type, CharacterColourSelector.s_UniqueColourArrays);
		if (RuntimeServices.EqualityOperator(Colours, null))
		{
			Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Unable to retrieve '", type), "' colour array"));
			return new Color(0, 0, 0, 0);
		}
		else if (Index >= 0 && Index < Colours.length)
		{
			return (Color)Colours[Index];
		}
		else
		{
			Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Out of bounds colour string '", type), "' access ["), Index), "]."));
			return new Color(0, 0, 0, 0);
		}
	}

	/// <summary>
	/// Linear search of the deduplicated list; returns the first matching position, or -1.
	/// </summary>
	public static int GetIndexByUniqueColour(string type, Color colour)
	{
		CheckInitialised();
		Array Colours = GetArrayFromTypeString(type, CharacterColourSelector.s_UniqueColourArrays);
		if (RuntimeServices.EqualityOperator(Colours, null))
		{
			Debug.Log("Unable to retrieve colour array");
			return -1;
		}
		for (int i = 0; i < Colours.length; i++)
		{
			if (RuntimeServices.EqualityOperator(Colours[i], colour))
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Reads entries named VariableName_row_colour, so HairColor_1_0 is the first colour of row 1.
	/// Rows stop at the first one whose _0 entry is missing or empty, and colours stop at the first
	/// gap, so each stored row holds at least one colour.
	/// </summary>
	private static Array InitColorArrayFromConfigVariables(string VariableName)
	{
		Array ColourArrays = new Array();
		for (int ColourArrayIdx = 0; true; ColourArrayIdx++)
		{
			string Entry = Config.GetString(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(VariableName, "_"), ColourArrayIdx), "_0"));
			if (Entry == null || Extensions.get_length(Entry) == 0)
			{
				break;
			}
			ColourArrays.Add(new Array());
			object obj = ColourArrays[ColourArrays.length - 1];
			if (!(obj is Array))
			{
				obj = RuntimeServices.Coerce(obj, typeof(Array));
			}
			Array ColourArray = (Array)obj;
			for (int ColourIdx = 0; true; ColourIdx++)
			{
				Entry = Config.GetString(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(VariableName, "_"), ColourArrayIdx), "_"), ColourIdx));
				if (Entry == null || Extensions.get_length(Entry) == 0)
				{
					break;
				}
				Vector3 Rgb = StringUtils.ParseVec3(Entry);
				// Config components run 0–255; dividing by 255 maps them to Color's 0–1 range, so
				// 255,128,0 becomes 1, about 0.5, 0.
				Color Colour = new Color(Rgb.x / 255, Rgb.y / 255, Rgb.z / 255);
				ColourArray.Add(Colour);
			}
		}
		return ColourArrays;
	}

	/// <summary>
	/// Flattens the rows in order, keeping each colour's first occurrence: rows [A, B] and [B, C]
	/// give [A, B, C].
	/// </summary>
	private static Array GetUniqueColoursArray(Array arrays)
	{
		Array UniqueColours = new Array();
		for (int ArrayIdx = 0; ArrayIdx < arrays.length; ArrayIdx++)
		{
			object obj = arrays[ArrayIdx];
			if (!(obj is Array))
			{
				obj = RuntimeServices.Coerce(obj, typeof(Array));
			}
			Array colArray = (Array)obj;
			for (int ColourIdx = 0; ColourIdx < colArray.length; ColourIdx++)
			{
				bool Insert = true;
				for (int UniqueColourIdx = 0; Insert && UniqueColourIdx < UniqueColours.length; UniqueColourIdx++)
				{
					if (RuntimeServices.EqualityOperator(UniqueColours[UniqueColourIdx], colArray[ColourIdx]))
					{
						Insert = false;
					}
				}
				if (Insert)
				{
					UniqueColours.Add(colArray[ColourIdx]);
				}
			}
		}
		return UniqueColours;
	}

	/// <summary>
	/// Builds both sets when s_ColourArrays is null. Null placeholders are added first so each slot
	/// index exists before it is assigned, and the unique tables are derived from the full ones
	/// afterwards.
	/// </summary>
	private static void CheckInitialised()
	{
		if (RuntimeServices.EqualityOperator(CharacterColourSelector.s_ColourArrays, null))
		{
			CharacterColourSelector.s_ColourArrays = new Array();
			CharacterColourSelector.s_UniqueColourArrays = new Array();
			for (int i = 0; i < CharacterColourSelector.s_ArraysCount; i++)
			{
				CharacterColourSelector.s_ColourArrays.Add(null);
				CharacterColourSelector.s_UniqueColourArrays.Add(null);
			}
			CharacterColourSelector.s_ColourArrays[CharacterColourSelector.s_HairColorIdx] = InitColorArrayFromConfigVariables("HairColor");
			CharacterColourSelector.s_ColourArrays[CharacterColourSelector.s_SkinColorIdx] = InitColorArrayFromConfigVariables("SkinColor");
			CharacterColourSelector.s_ColourArrays[CharacterColourSelector.s_ClothesColorIdx] = InitColorArrayFromConfigVariables("ClothesColor");
            CharacterColourSelector.s_ColourArrays[CharacterColourSelector.s_LowerClothesColorIdx] = InitColorArrayFromConfigVariables("LowerClothesColor");
            CharacterColourSelector.s_ColourArrays[CharacterColourSelector.s_EyesColorIdx] = InitColorArrayFromConfigVariables("EyesColor");
			for (int i = 0; i < CharacterColourSelector.s_ArraysCount; i++)
			{
				object obj = CharacterColourSelector.s_ColourArrays[i];
				if (!(obj is Array))
				{
					obj = RuntimeServices.Coerce(obj, typeof(Array));
				}
				CharacterColourSelector.s_UniqueColourArrays[i] = GetUniqueColoursArray((Array)obj);
			}
		}
	}

	/// <summary>
	/// Clears both caches so the next lookup rebuilds them from Config.
	/// </summary>
	public static void ReleaseMemory()
	{
		CharacterColourSelector.s_ColourArrays = null;
        CharacterColourSelector.s_UniqueColourArrays = null;
	}
}
