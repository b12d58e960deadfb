/*
 * Loads a tab-separated TextAsset from Resources into a header row and data rows. Callers then
 * read the rows by column name and row index through GetColumnIndex and GetCell.
 */
namespace Priralin
{
	using System.Collections.Generic;
	using UnityEngine;

	// A table saved as tab-separated text: the first line names the columns, each further line is a row.
	public class Spreadsheet
	{
		private string[] columns;
		private List<string[]> rows = new List<string[]>();

		public int rowCount
		{
			get { return this.rows.Count; }
		}

		public static Spreadsheet FromResourcePath(string resourcePath)
		{
			TextAsset textAsset = Resources.Load(resourcePath) as TextAsset;
			if (textAsset == null)
			{
				Debug.LogError("Unable to load spreadsheet " + resourcePath);
				return null;
			}

			Spreadsheet sheet = new Spreadsheet();
			string[] lines = textAsset.text.Split('\n');
			for (int i = 0; i < lines.Length; ++i)
			{
				// Strips the '\r' of CRLF files so the last cell matches its column name; empty
				// lines are skipped wherever they fall.
				string line = lines[i].TrimEnd('\r');
				if (line.Length == 0)
				{
					continue;
				}
				if (sheet.columns == null)
				{
					sheet.columns = line.Split('\t');
				}
				else
				{
					sheet.rows.Add(line.Split('\t'));
				}
			}
			return sheet;
		}

		public int GetColumnIndex(string columnName)
		{
			return this.columns != null ? System.Array.IndexOf(this.columns, columnName) : -1;
		}

		public string GetCell(int row, int column)
		{
			string[] cells = this.rows[row];
			// Short rows read as null past their last cell; a row index out of range throws.
			return column < cells.Length ? cells[column] : null;
		}
	}
}
