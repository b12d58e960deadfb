/*
 * Drives the full-version prompt while it is shown. Every frame DisableAllControls first resets
 * the advert button and the three texts. Then one of three states turns some of them back on:
 * video ready, no connection, or connected but waiting for a video. The buttons then act: 0 opens
 * the store scene, 1 enters IAPAdvert mode, and 2 either plays the advert or, after the wait runs
 * out, skips straight to GirlStatement. Clicks 0 and 1 clear UITasks.GetFullVersion, so the next
 * Update moves the page to inactive.
 */
using System;
using UnityEngine;
using SummerTime;

[System.Serializable]
public class UIPageMode_GetFullVersion_Active : UIPageMode_GetFullVersion
{
	/// <summary>
	/// Seconds left to wait for a video while connected. Only the constructor and the reset paths
	/// below set it, so Begin does not refill it and an earlier visit can leave it already below
	/// zero.
	/// </summary>
	private float connectionTimer;
	public UIPageMode_GetFullVersion_Active() : base() { connectionTimer = 15f; }

	public override void Begin(int PreviousMode){
		GetUIPage().SetControlsVisible(true);
		GetUIPage().SetControlsEnabled(true);
		DisableAllControls();
		if(!VideoAds.IsVideoAvailable())
			VideoAds.Init();
	}

	public override  void Update(){
		if ( ShouldBeInactive() )
			SetLogicMode(LogicModeID.Inactive);
		else {
			// Starting every frame from a disabled state means a control is only on if this
			// frame's state turns it on.
			DisableAllControls();
			int clickedButton = GetUIPage().GetClickedButtonIndex();
			bool ConnectionOk = false;
			UIControl fullVersionBtn = GetUIPage().GetControlByName("GetFullVersion_ViewAdvert");
			UIControl LoadingVideoText = GetUIPage().GetControlByName("LoadingVideo_Text");
			UIControl InternetErrorText = GetUIPage().GetControlByName("NotInternetConnection_Text");
			UIControl NoVideoAds = GetUIPage().GetControlByName("GetFullVersion_Text");
			connectionTimer -= Time.deltaTime;


			bool isVideoAvailable = VideoAds.IsVideoAvailable();

			if(isVideoAvailable)
			{
				if(fullVersionBtn != null)
					fullVersionBtn.SetEnabled(isVideoAvailable);
			}
			else
			{
				if(!GameController.GetConnectionStatus())
				{
					if(InternetErrorText != null)
						InternetErrorText.SetVisible(true);
					// Losing the connection restarts the full 15 second wait, so the timeout only
					// counts time spent connected.
					connectionTimer = 15f;
				}
				else
				{
					if(LoadingVideoText != null)
						LoadingVideoText.SetVisible(true);
					// After 15 connected seconds without a video, the advert button is enabled
					// anyway and ConnectionOk is raised for this frame.
					if(connectionTimer < 0 && !isVideoAvailable)
					{
						ConnectionOk = true;
						if(fullVersionBtn != null)
							fullVersionBtn.SetEnabled(ConnectionOk);
						if(LoadingVideoText != null)
							LoadingVideoText.SetVisible(false);
					}
				}
			}

			// Button indexes follow the page's registration order of clickable controls.
			if ( clickedButton == 0 ) {
				UITasks.GetFullVersion = false;
				UITasks.DoGetFullVersion = -1;
				Loader.DoLoad(Loader.SCENE_STORE);
			}
			else if ( clickedButton == 1 ) {
				UITasks.GetFullVersion = false;
				UITasks.DoGetFullVersion = -1;
				GameLogicController.Instance().SetLogicMode(GameModes.IAPAdvert);
			}
			else if ( clickedButton == 2 && isVideoAvailable != false) {
				connectionTimer = 15f;
				GameLogicController.Instance().SetLogicMode(GameModes.WatchAdvert);
			}
			else if(clickedButton == 2)
			{
				// ConnectionOk is only true in a frame where the timeout has passed with no video.
				// In that case the click stores the current tick count and girl level in
				// PlayerPrefs, closes the page and moves the game on without an advert.
				if(ConnectionOk)
				{
					connectionTimer = 15f;
					PlayerPrefs.SetString("LastDisplayedVideoAds", DateTime.Now.Ticks.ToString());
					PlayerPrefs.SetInt("LevelLastVideoAdShown", GirlAttributes.GetLevel());
					SetLogicMode(LogicModeID.Inactive);
					GameLogicController.Instance().SetLogicMode(GameModes.GirlStatement);
				}
			}
		}
	}

	public virtual void DisableAllControls()
	{
		UIControl fullVersionBtn = GetUIPage().GetControlByName("GetFullVersion_ViewAdvert");
		if(fullVersionBtn != null)
			fullVersionBtn.SetEnabled(false);
		UIControl fullVersionLabel = GetUIPage().GetControlByName("GetFullVersion_Text");
		if(fullVersionLabel != null)
			fullVersionLabel.SetVisible(false);
		UIControl LoadingVideoText = GetUIPage().GetControlByName("LoadingVideo_Text");
		if(LoadingVideoText != null)
			LoadingVideoText.SetVisible(false);
		UIControl InternetErrorText = GetUIPage().GetControlByName("NotInternetConnection_Text");
		if(InternetErrorText != null)
			InternetErrorText.SetVisible(false);
	}
}
