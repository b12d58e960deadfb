/*
 * Wraps AdColony video ads behind static calls. Init reads a store-specific app id and zone id
 * from config, configures AdColony, stores the zone id, and routes AdColony's finished callback to
 * the public onVideoFinished hook. IsVideoAvailable and Show both use the stored zone id, so Init
 * must run first.
 */
using UnityEngine;
using Priralin;
using P31RestKit;

public class VideoAds {

	public delegate void OnVideoFinished(bool adWasShown);


	/// <summary>
	/// This listener is optional; while it is null, finish events are only logged.
	/// </summary>
	public static OnVideoFinished onVideoFinished = null;

    /// <summary>
    /// Stays null until InitAdColony stores the configured zone id.
    /// </summary>
    static string _adColonyZoneId;
    
    public static string adColonyZoneId
    {
        get { return _adColonyZoneId; }
    }

    private static void InitAdColony()
    {
        string adColonyAppIdConfigName;
        string adColonyZoneIdName;

        // Google Play and Amazon have their own config keys; any other store, including Invalid,
        // uses the iOS keys.
        if (Middleware.GetAppStore() == AppStore.GooglePlay)
        {
            adColonyAppIdConfigName = "adcolony_play_appid";
            adColonyZoneIdName = "adcolony_play_zoneid";
        }
        else if (Middleware.GetAppStore() == AppStore.Amazon)
        {
            adColonyAppIdConfigName = "adcolony_amazon_appid";
            adColonyZoneIdName = "adcolony_amazon_zoneid";
        }
        else
        {
            adColonyAppIdConfigName = "adcolony_ios_appid";
            adColonyZoneIdName = "adcolony_ios_zoneid";
        }

        string adColonyAppId = Game.config.GetString(adColonyAppIdConfigName);
        string adColonyZoneId = Game.config.GetString(adColonyZoneIdName);




        // The version string reads "version:", the bundle version, a comma, then the store enum
        // name, such as Amazon.
        AdColony.Configure (
            "version:" + CurrentBundleVersion.version + "," + Middleware.GetAppStore().ToString(), // Arbitrary app version.
            adColonyAppId,
            new string[] { adColonyZoneId }
        );

        Debug.Log("Initialised AdColony with " + adColonyAppIdConfigName + "=" + adColonyAppId + " " + adColonyZoneIdName + "=" + adColonyZoneId);

        _adColonyZoneId = adColonyZoneId;

        AdColony.OnVideoFinished = OnVideoFinishedFuncAdColony;
    }

	public static void Init()
	{
		InitAdColony ();
	}

	public static bool IsVideoAvailable()
	{
        return AdColony.IsVideoAvailable(adColonyZoneId);
	}


	static void OnVideoFinishedFuncAdColony(bool adWasShown)
	{
        Debug.Log("OnVideoFinishedFuncAdColony");
        if (onVideoFinished != null)
        {
            onVideoFinished(adWasShown);
        }
	}



	public static void Show()
	{
        // When no video is ready, nothing is shown and no finish callback is raised from here.
        if (AdColony.IsVideoAvailable(adColonyZoneId))
                AdColony.ShowVideoAd(adColonyZoneId);
            return;
        
	}
		
}
