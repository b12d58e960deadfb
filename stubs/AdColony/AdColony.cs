// Stand-in for the AdColony video-ad SDK, as VideoAds calls it: the zones it is configured with have a video
// available; a video shown "plays" until the next frame, then ends and the SDK's callback tells the game it was shown.
using System.Collections.Generic;
using UnityEngine;

public class AdColony : MonoBehaviour
{
	public delegate void VideoFinishedDelegate(bool adWasShown);

	public static VideoFinishedDelegate OnVideoFinished;

	static List<string> s_ZoneIds = new List<string>();
	static AdColony s_PlayingVideo;

	public static void Configure(string appVersion, string appId, params string[] zoneIds)
	{
		s_ZoneIds.Clear();
		s_ZoneIds.AddRange(zoneIds);
	}

	public static bool IsVideoAvailable(string zoneId)
	{
		return s_ZoneIds.Contains(zoneId) && s_PlayingVideo == null;
	}

	public static void ShowVideoAd(string zoneId)
	{
		if (!IsVideoAvailable(zoneId))
			return;
		Debug.Log("AdColony (stand-in): playing a video of zone " + zoneId);
		GameObject video = new GameObject("AdColonyVideo");
		DontDestroyOnLoad(video);
		s_PlayingVideo = video.AddComponent<AdColony>();
	}

	void Update()
	{
		Debug.Log("AdColony (stand-in): the video ended");
		s_PlayingVideo = null;
		Destroy(gameObject);
		if (OnVideoFinished != null)
			OnVideoFinished(true);
	}
}
