using UnityEngine;
using Priralin;

// The middleware facade: the app store this build sells through, the log, and the in-app purchase manager's
// per-frame pump and pause/resume hooks.
public class Middleware
{
	static AppStore s_AppStore = AppStore.Invalid;

	// appStore is the platform's default; `app_store` in the middleware config (an AppStore name) overrides it.
	public static void Init(string mwConfigResource, AppStore appStore)
	{
		ConfigFileContents config = ConfigFileParser.ParseTextResource(mwConfigResource);
		s_AppStore = appStore;
		if (config.ContainsKey("app_store") && !System.Enum.TryParse<AppStore>(config.GetString("app_store"), out s_AppStore))
		{
			Debug.LogError("Unknown app_store in " + mwConfigResource + ": " + config.GetString("app_store"));
			s_AppStore = appStore;
		}
		Log("initialised for the " + s_AppStore + " store");
	}

	public static AppStore GetAppStore()
	{
		return s_AppStore;
	}

	public static void Log(string message)
	{
		Debug.Log("Middleware: " + message);
	}

	public static void Update(MonoBehaviour host)
	{
		InAppPurchaseManager.Get().Update();
	}

	public static void OnPause()
	{
		InAppPurchaseManager.Get().Pause();
	}

	public static void OnResume()
	{
		InAppPurchaseManager.Get().Resume();
	}
}
