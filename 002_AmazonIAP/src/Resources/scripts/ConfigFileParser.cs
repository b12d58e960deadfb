using UnityEngine;

namespace Priralin
{
	// Reads `key = value` config text assets (the grammar of FileParser) into a ConfigFileContents.
	public class ConfigFileParser
	{
		public static ConfigFileContents ParseTextResource(string resourcePath)
		{
			return ParseTextResource(resourcePath, new ConfigFileContents());
		}

		// Adds the file's values to contents; a key already there takes the file's value.
		public static ConfigFileContents ParseTextResource(string resourcePath, ConfigFileContents contents)
		{
			TextAsset asset = Resources.Load(resourcePath) as TextAsset;
			if (asset == null)
			{
				Debug.LogError("Could not load config resource " + resourcePath);
				return contents;
			}
			string[] lines = asset.text.Split('\n');
			for (int i = 0; i < lines.Length; i++)
			{
				string line = lines[i].Replace("\r", string.Empty);
				string key, value;
				if (FileParser.IsBlankOrComment(line))
				{
					continue;
				}
				if (FileParser.SplitKeyValue(line, out key, out value))
				{
					contents.Set(key, value);
				}
				else
				{
					Debug.LogError(resourcePath + ":" + (i + 1) + ": expected 'key = value': " + line);
				}
			}
			return contents;
		}
	}
}
