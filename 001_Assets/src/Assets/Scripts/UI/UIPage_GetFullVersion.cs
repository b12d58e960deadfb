/*
 * Builds the full-version prompt page. It registers three buttons and three texts. If a connection
 * exists and no video is ready yet, it asks for a video to load. It disables the advert button and
 * hides the texts, the same way the active mode's DisableAllControls does. The page then starts
 * inactive, and the modes decide what to show from UITasks.GetFullVersion.
 */
using UnityEngine;
using SummerTime;

[System.Serializable]
public class UIPage_GetFullVersion : UIPage
{
	public UIPage_GetFullVersion() : base()
	{
	}

	public override bool Initialise(){
		if ( UIControlFactory.HasInstance() ) {
			RegisterControl(UIControlFactory.Instance().CreateControl("GetFullVersion_GetFullVersion"));
			RegisterControl(UIControlFactory.Instance().CreateControl("GetFullVersion_NewGame"));
			RegisterControl(UIControlFactory.Instance().CreateControl("GetFullVersion_ViewAdvert"));
			RegisterControl(UIControlFactory.Instance().CreateControl("GetFullVersion_Text"));
			RegisterControl(UIControlFactory.Instance().CreateControl("LoadingVideo_Text"));
			RegisterControl(UIControlFactory.Instance().CreateControl("NotInternetConnection_Text"));

			bool adAvailable = VideoAds.IsVideoAvailable();
			// Video loading starts here and again when the active mode begins, so a video may
			// already be ready by the time the prompt appears.
			if(GameController.GetConnectionStatus() && !VideoAds.IsVideoAvailable())
				VideoAds.Init();

			// Each lookup is null-checked, so the page still builds if a named control is missing.
			UIControl fullVersionBtn = GetControlByName("GetFullVersion_ViewAdvert");
			if(fullVersionBtn != null)
				fullVersionBtn.SetEnabled(false);
			UIControl fullVersionLabel = GetControlByName("GetFullVersion_Text");
			if(fullVersionLabel != null)
				fullVersionLabel.SetVisible(false);
			UIControl LoadingVideoText = GetControlByName("LoadingVideo_Text");
			if(LoadingVideoText != null)
				LoadingVideoText.SetVisible(false);
			UIControl InternetErrorText = GetControlByName("NotInternetConnection_Text");
			if(InternetErrorText != null)
				InternetErrorText.SetVisible(false);

			this.RegisterMode(new UIPageMode_GetFullVersion_Inactive(), LogicModeID.Inactive);
			this.RegisterMode(new UIPageMode_GetFullVersion_Active(), LogicModeID.Active);
			SetLogicMode(LogicModeID.Inactive);
		}
		return true;
	}
}
