using System.Collections.Generic;
using UnityEngine;

// Fetches newer copies of the game's content from the content server (config `content_url` + resource path).
// Created at boot, it asks for every file Content has served from Resources so far, so that boot's second pass
// over the config files reads the server's copies; from then on Content serves a finished download first.
public class ContentLoader
{
	static ContentLoader s_Current;

	private Dictionary<string, WWW> m_Downloads = new Dictionary<string, WWW>();

	public ContentLoader(string baseUrl)
	{
		s_Current = this;
		if (baseUrl.Length == 0)
		{
			return;
		}
		string[] paths = Content.ServedFromResources();
		for (int i = 0; i < paths.Length; i++)
		{
			m_Downloads[paths[i]] = new WWW(baseUrl + paths[i]);
		}
		Debug.Log("ContentLoader: checking " + paths.Length + " files at " + baseUrl);
	}

	// The finished download of path, or null when there is none or it failed.
	public static WWW Downloaded(string path)
	{
		WWW download;
		if (s_Current != null && s_Current.m_Downloads.TryGetValue(path, out download) && download.isDone && download.error == null)
		{
			return download;
		}
		return null;
	}
}
