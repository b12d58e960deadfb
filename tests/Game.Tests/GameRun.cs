using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game the way the player does: the scene table, the Resources folders, a fresh prefs file.
public static class GameRun
{
	public static void Start(int scene)
	{
		string root = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(root, "Game.sln"))) root = Path.GetDirectoryName(root);
		EngineHost.ResourceRoots = new string[] { Path.Combine(root, "001_Assets", "src"), Path.Combine(root, "002_AmazonIAP", "src") };
		// The process id keeps two test processes from sharing one prefs file. Deleting it means
		// every Start begins with no saved prefs, so counts and saved girls never carry over
		// between tests.
		EngineHost.PrefsPath = Path.Combine(Path.GetTempPath(), "game-tests-" + System.Environment.ProcessId + ".prefs");
		File.Delete(EngineHost.PrefsPath);
		EngineHost.Log = delegate { };
		// No test reaches the game's hosts: without a server stand-in of the test's own, requests go to a closed local port.
		if (string.IsNullOrEmpty(System.Environment.GetEnvironmentVariable("http_proxy")))
			System.Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:9");
		EngineHost.Reset();
		// A fresh start of the app: boot loads the dialogue sheet once, as on a device (a second boot appends its lines).
		typeof(DialogueSheet).GetField("s_Instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
		Scenes.Register();
		EngineHost.LoadScene(scene);
	}

	// Boots (scene 0, config parsed) until the main menu is loaded.
	public static void Boot()
	{
		Start(Loader.SCENE_BOOT);
		// This gives up after 100 frames without failing. A boot held on a popup returns still in
		// scene 0 and leaves the check to the test.
		for (int i = 0; i < 100 && EngineHost.LoadedScene != Loader.SCENE_MAINMENU; i++) EngineHost.Frame();
	}

	// The full game, bought through the IAP stand-in: only a test's own call makes it grant a purchase.
	public static void Unlock()
	{
		com.amazon.device.iap.cpt.AmazonIapV2Impl.GrantNextPurchaseForTest();
		InAppPurchaseManager.Get().RequestPurchase(Config.GetString("iap_itemid_prefix_android") + "unlockfullgame");
		EngineHost.Frames(5);
	}

	// Taps a control by name or text once it is on screen (after a speech, a reaction or an advert).
	public static void Tap(string name)
	{
		// It waits at most 60 × 0.25 = 15 game seconds before the assert reports the control
		// missing.
		for (int i = 0; i < 60 && ScreenView.Find(name) == null; i++) EngineHost.Wait(0.25f);
		Rect? r = ScreenView.Find(name);
		Assert.True(r != null, name + " is not on screen");
		// The tap lands on the centre of the control's rectangle.
		EngineHost.Tap(r.Value.x + r.Value.width / 2, r.Value.y + r.Value.height / 2);
	}

	// Runs the game with the app-control server stand-in, reporting version 4.0 with its clock today (a test may change either).
	public static void WithServer(Action<AppControlServer> run)
	{
		AppControlServer server = new AppControlServer(0, "4.0", 0);
		server.Start();
		// This is set before run, and Start only fills an empty http_proxy, so a boot inside run
		// keeps sending requests to this server.
		System.Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + server.Port);
		try
		{
			run(server);
		}
		finally
		{
			// The variable is cleared, not restored; the next Start sets the closed port again.
			System.Environment.SetEnvironmentVariable("http_proxy", null);
			server.Stop();
		}
	}
}
