/*
 * Game mode that plays a video ad when one is available and otherwise returns to the previous
 * mode; OnVideoFinished, registered as the callback, then moves to ActivityFeedback.
 */
using UnityEngine;

[System.Serializable]
public class GameMode_WatchATrailer : GameLogicMode
{
	public GameMode_WatchATrailer()
	{
	}


	public override void Begin(int previousMode)
	{
		if (!VideoAds.IsVideoAvailable())
		{
			SetLogicMode(previousMode);
		}
		else
		{
			DoWatchVideo();
		}
	}

	public override void End(int nextMode)
	{
		
	}


	public virtual void DoWatchVideo()
	{
		VideoAds.onVideoFinished = OnVideoFinished;
		VideoAds.Show();
	}


	public virtual void OnVideoFinished(bool adWasShown)
	{
		Debug.Log("GameMode_WatchATrailer: OnVideoFinished");
		
		SetLogicMode(GameModes.ActivityFeedback);
	}
}
