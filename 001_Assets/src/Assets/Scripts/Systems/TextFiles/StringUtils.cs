/*
 * Parses comma-separated config values into vectors or mixed int/float Arrays. StringTokenizer
 * trims the tokens and drops empty ones, and the invariant culture makes '.' the decimal point on
 * every device.
 */
using System.Globalization;
using UnityEngine;
using Array = UnityScript.Lang.Array;

// Vectors written in config values as comma lists: "64,32", "255,200,180", "1,1,1,1".
public class StringUtils
{
	public static Vector2 ParseVec2(string s)
	{
		float[] f = ParseFloats(s, 2);
		return new Vector2(f[0], f[1]);
	}

	public static Vector3 ParseVec3(string s)
	{
		float[] f = ParseFloats(s, 3);
		return new Vector3(f[0], f[1], f[2]);
	}

	public static Vector4 ParseVec4(string s)
	{
		float[] f = ParseFloats(s, 4);
		return new Vector4(f[0], f[1], f[2], f[3]);
	}

	// The components as an Array: ints where they are whole numbers, floats otherwise.
	public static Array BreakDownVector(string s)
	{
		Array a = new Array();
		StringTokenizer tokens = new StringTokenizer(s, ",");
		for (int i = 0; i < tokens.Count(); i++)
		{
			int n;
			// "3, 1.5" gives int 3 then float 1.5; a token that is neither makes float.Parse
			// throw.
			if (int.TryParse(tokens.Token(i), NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
				a.Add(n);
			else
				a.Add(float.Parse(tokens.Token(i), CultureInfo.InvariantCulture));
		}
		return a;
	}

	static float[] ParseFloats(string s, int count)
	{
		float[] f = new float[count];
		StringTokenizer tokens = new StringTokenizer(s, ",");
		// Missing components stay 0 and extra ones are ignored: ParseVec3("1,2") gives (1,2,0).
		for (int i = 0; i < count && i < tokens.Count(); i++)
		{
			f[i] = float.Parse(tokens.Token(i), CultureInfo.InvariantCulture);
		}
		return f;
	}
}
