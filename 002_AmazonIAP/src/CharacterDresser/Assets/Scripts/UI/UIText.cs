/*
 * Keeps one dictionary of texts keyed by the spreadsheet's first column and filled from the column
 * the language provider names. Init must run first; without a provider, LoadAdditionalText logs an
 * error and loads nothing.
 */
namespace Priralin
{
	using System.Collections.Generic;
	using UnityEngine;

	// The texts the UI shows, by key, in the language the game asks for. A text may hold the placeholders
	// {0}, {1}, ... which Get fills with its arguments.
	public static class UIText
	{
		public delegate string LanguageProvider();

		private static LanguageProvider languageProvider = null;
		private static Dictionary<string, string> texts = new Dictionary<string, string>();

		public static void Init(Spreadsheet sheet, LanguageProvider provider)
		{
			UIText.languageProvider = provider;
			// Init starts empty; later LoadAdditionalText calls merge on top, and a repeated key
			// takes the newest text.
			UIText.texts.Clear();
			UIText.LoadAdditionalText(sheet);
		}

		public static void LoadAdditionalText(Spreadsheet sheet)
		{
			if (sheet == null || UIText.languageProvider == null)
			{
				Debug.LogError("UIText: no spreadsheet or language to load text from");
				return;
			}

			// The language is asked on each load, so a sheet loaded after a language change reads
			// the new column.
			string language = UIText.languageProvider();
			int column = sheet.GetColumnIndex(language);
			if (column < 0)
			{
				Debug.LogError("UIText: the spreadsheet has no column for language " + language);
				return;
			}

			for (int row = 0; row < sheet.rowCount; ++row)
			{
				string key = sheet.GetCell(row, 0);
				string text = sheet.GetCell(row, column);
				// Rows with an empty or null key are skipped, but an empty text is kept.
				if (key != null && key.Length > 0 && text != null)
				{
					UIText.texts[key] = text;
				}
			}
		}

		public static bool HasText(string key)
		{
			return key != null && UIText.texts.ContainsKey(key);
		}

		public static string Get(string key, params string[] args)
		{
			if (UIText.HasText(key) == false)
			{
				// A missing key comes back as itself, so the screen shows the key rather than
				// failing.
				return key;
			}

			string text = UIText.texts[key];
			for (int i = 0; i < args.Length; ++i)
			{
				// Placeholders are replaced in order: "Score: {0}" with the argument "7" gives
				// "Score: 7", and a placeholder with no argument stays as written.
				text = text.Replace("{" + i + "}", args[i]);
			}
			return text;
		}
	}
}
