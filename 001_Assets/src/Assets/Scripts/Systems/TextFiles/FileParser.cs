using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using Array = UnityScript.Lang.Array;

// Reads a text file line by line and hands it to a LineProcessor.
//   # a full-line comment; blank lines are skipped too
//   key = value        split at the first '=', both trimmed; a plain number goes to ProcessFloat, anything else to ProcessString
// A Spreadsheet gets each line instead as one Array of TAB-separated cells (an empty cell is null) through AddLine.
public class FileParser
{
	static Regex s_Number = new Regex(@"^[-+]?[0-9]+(\.[0-9]+)?$");

	private LineProcessor m_Processor;

	public FileParser(LineProcessor processor)
	{
		m_Processor = processor;
	}

	public void ParseString(string text, string sourceName)
	{
		Spreadsheet sheet = m_Processor as Spreadsheet;
		string[] lines = text.Split('\n');
		for (int i = 0; i < lines.Length; i++)
		{
			string line = lines[i].Replace("\r", string.Empty);
			if (IsBlankOrComment(line))
			{
				continue;
			}
			bool taken;
			if (sheet != null)
			{
				taken = sheet.AddLine(SplitRow(line));
			}
			else
			{
				string key, value;
				if (!SplitKeyValue(line, out key, out value))
				{
					Debug.LogError(sourceName + ":" + (i + 1) + ": expected 'key = value': " + line);
					continue;
				}
				if (IsNumber(value))
				{
					taken = m_Processor.ProcessFloat(key, float.Parse(value, CultureInfo.InvariantCulture));
				}
				else
				{
					taken = m_Processor.ProcessString(key, value);
				}
			}
			if (!taken)
			{
				Debug.LogWarning(sourceName + ":" + (i + 1) + ": line not taken: " + line);
			}
		}
	}

	public static bool IsBlankOrComment(string line)
	{
		return line.Trim().Length == 0 || line.TrimStart().StartsWith("#");
	}

	public static bool SplitKeyValue(string line, out string key, out string value)
	{
		int eq = line.IndexOf('=');
		key = eq > 0 ? line.Substring(0, eq).Trim() : string.Empty;
		value = eq > 0 ? line.Substring(eq + 1).Trim() : string.Empty;
		return key.Length > 0;
	}

	public static bool IsNumber(string s)
	{
		return s_Number.IsMatch(s);
	}

	static Array SplitRow(string line)
	{
		Array row = new Array();
		string[] cells = line.Split('\t');
		for (int c = 0; c < cells.Length; c++)
		{
			row.Add(cells[c].Trim().Length > 0 ? cells[c] : null);
		}
		return row;
	}
}
