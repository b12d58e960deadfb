/*
 * Holds config values as strings by key, and a later Set of the same key replaces the earlier
 * value.
 */
using System.Collections.Generic;
using System.Globalization;

namespace Priralin
{
	// The values read by ConfigFileParser (Game.config).
	public class ConfigFileContents
	{
		private Dictionary<string, string> m_Values = new Dictionary<string, string>();

		public void Set(string key, string value)
		{
			m_Values[key] = value;
		}

		public bool ContainsKey(string key)
		{
			return m_Values.ContainsKey(key);
		}

		public string GetString(string key)
		{
			string value;
			// A missing key reads as an empty string, which GetInt cannot parse, so it returns the
			// default.
			return m_Values.TryGetValue(key, out value) ? value : string.Empty;
		}

		public int GetInt(string key, int defaultValue)
		{
			int i;
			// The device culture is ignored: "-5" gives -5, and "4.0" gives the default.
			return int.TryParse(GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : defaultValue;
		}
	}
}
