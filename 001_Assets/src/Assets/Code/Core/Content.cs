using System.Collections.Generic;
using UnityEngine;

// Loads the game's text and textures by resource path: the ContentLoader's downloaded copy first, else Resources.
public class Content
{
	static List<string> s_ServedFromResources = new List<string>();

	public static string LoadText(string path)
	{
		WWW download = ContentLoader.Downloaded(path);
		if (download != null)
		{
			return download.text;
		}
		TextAsset asset = ServeFromResources(path, typeof(TextAsset)) as TextAsset;
		return asset != null ? asset.text : null;
	}

	public static Texture2D LoadTexture(string path)
	{
		WWW download = ContentLoader.Downloaded(path);
		if (download != null)
		{
			return download.texture;
		}
		return ServeFromResources(path, typeof(Texture2D)) as Texture2D;
	}

	// The paths served from Resources so far, for the ContentLoader to fetch anew.
	public static string[] ServedFromResources()
	{
		return s_ServedFromResources.ToArray();
	}

	static Object ServeFromResources(string path, System.Type type)
	{
		if (!s_ServedFromResources.Contains(path))
		{
			s_ServedFromResources.Add(path);
		}
		return Resources.Load(path, type);
	}
}
