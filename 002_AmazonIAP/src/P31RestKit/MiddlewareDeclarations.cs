using UnityEngine;

/// <summary>
/// These are bit flags that combine with OR, so Badge | Alert is 5.
/// </summary>
public enum P31RemoteNotificationType
{
	None = 0,
	Badge = 1 << 0,
	Sound = 1 << 1,
	Alert = 1 << 2
}

/// <summary>
/// The values do not follow declaration order: LandscapeRight is 3 and LandscapeLeft is 4.
/// </summary>
public enum UIInterfaceOrientation
{
	Portrait = 1,
	PortraitUpsideDown = 2,
	LandscapeLeft = 4,
	LandscapeRight = 3
}

public enum PhotoPromptType
{
	Camera,
	Album,
	CameraAndAlbum
}

// TTS queue modes
public enum TTSQueueMode
{
	Flush, // QUEUE_FLUSH on Android.
	Add   // QUEUE_ADD on Android.
}

public enum IAPEngagementType {
		NONE,               // No IAP promotion.
		OVERLAY,            // The promotion will be displayed as an overlay on top of the game.
		END_CARD,           // The app will show the promotion in a screen between the game and the interstitial.
		AUTOMATIC           // The platform (AdColony) will automatically analyze the ad content and provide the best match.

}



public enum AppStore
{
  /// <summary>
  /// Invalid is 0, so an unset AppStore value reads as Invalid.
  /// </summary>
  Invalid = 0,
  GooglePlay,
  Amazon,
  iTunes,
  ANDROID_SLICONE
}



public interface MessagingPlugin
{
	bool HasPendingMessages();
	bool NextMessage();

	string GetPendingMethod();
	string GetPendingMessage();
}

namespace Priralin
{
	public interface FacebookPlugin
	{
		void OpenActiveSessionWithReadPermissions(string permissions, bool showLoginUI);
		void ReauthorizeWithPublishPermissions(string permissions);
		void ShareImage(string imagePath, string message, string url);
		void CloseSession();
		bool IsSessionOpen();
		void SendRequest(string message, string friendList);
	}
}

interface AnalyticsInterface {
        void StartSession();
        void LogScreen(string title);
        void StopSession();
        void Flush();
        void LogEvent(string eventLabel, string eventCategory, string eventAction, long value);
        void LogTiming(string timingCategory, long timingInterval, string timingName, string timingLabel);
        void SetUserId(string userId);
}
