// The player's scene table for the Unity engine stand-in: each Loader scene number (Loader.cs) and the objects
// that its scene holds in Unity, as the scene's scripts look them up (the README's scene table).
using System;
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		PriralinView.Register();
		OldUIView.Register();
		// 0 SCENE_BOOT: the boot controller, and the Priralin UI kept across scenes (its root under an orthographic camera).
		EngineHost.RegisterScene(0, null, delegate {
			Add("Boot", null, typeof(BootController));
			GameObject ui = Add("GameUI", null, typeof(GameUI));
			GameObject camera = Add("UICamera", ui.transform, typeof(Camera));
			camera.camera.orthographic = true;
			Add("UIRoot", camera.transform, typeof(UISystemRoot));
		});
		EngineHost.RegisterScene(1, null, delegate { Add("Loader", null, typeof(LoaderController), typeof(LoaderBackgroundImage)); });
		EngineHost.RegisterScene(2, null, delegate {
			Add("MatchMaking", null, typeof(MatchMakingController));
			Add("audio__fx_cheat_enabled", null, typeof(AudioSource));
		});
		// 3: five candidates, HudIndex 0..4 (set in the scene in Unity).
		EngineHost.RegisterScene(3, null, delegate {
			GameObject go = Add("GirlGeneration", null, typeof(GirlGenerationController));
			for (int i = 0; i < 5; i++) ((GirlAttribTmp)go.AddComponent(typeof(GirlAttribTmp))).HudIndex = i;
		});
		// 4 SCENE_GAME: the game controller, the main camera the girl is seen through, the scene's sounds and songs.
		EngineHost.RegisterScene(4, null, delegate {
			Add("Game", null, typeof(GameController));
			Add("Main Camera", null, typeof(Camera)).tag = "MainCamera";
			foreach (string sound in new string[] { "game_over", "_fx_earned_money", "_fx_level_up", "_budspeaker_level20", "_fx_love_reached", "_fx_achievement_awarded", "music_00", "music_01", "vo_celebrate", "vo_laugh_00", "vo_laugh_01" })
				Add("audio_" + sound, null, typeof(AudioSource));
		});
		EngineHost.RegisterScene(5, null, delegate { Add("Cutscene", null, typeof(CutsceneManager), typeof(ImageScroller), typeof(CutsceneHud)); });
		EngineHost.RegisterScene(6, null, delegate {
			Add("CharacterEditor", null, typeof(CharacterEditor));
			Add("Main Camera", null, typeof(Camera)).tag = "MainCamera";
		});
		EngineHost.RegisterScene(7, null, delegate { Add("UISystemTest", null, typeof(UISystemTest)); });
		EngineHost.RegisterScene(8, null, delegate { Add("Stats", null, typeof(StatsScreenController)); });
		EngineHost.RegisterScene(9, null, delegate { Add("BuyMeMoreInfo", null, typeof(BuyMeMoreInfoScreenController)); });
		EngineHost.RegisterScene(10, "Main Menu", delegate {
			Add("MainMenu", null, typeof(MainScreenController));
			Add("MusicPlayer", null, typeof(AudioSource), typeof(MusicPlayerJ));
		});
		EngineHost.RegisterScene(11, null, delegate { Add("Achievements", null, typeof(AchievementsController)); });
		EngineHost.RegisterScene(12, null, delegate { Add("Debug", null, typeof(DebugController)); });
		// 13: the dialogue debugger's girl, with the voice-over sounds that her VOPlayer finds by name.
		EngineHost.RegisterScene(13, null, delegate {
			Add("DialogDebugger", null, typeof(DialogDebugger));
			Add("Main Camera", null, typeof(Camera)).tag = "MainCamera";
			foreach (string sound in new string[] { "vo_celebrate", "vo_laugh_00", "vo_laugh_01" })
				Add("audio_" + sound, null, typeof(AudioSource));
		});
		EngineHost.RegisterScene(14, null, delegate { Add("Store", null, typeof(StoreController)); });
		// 15 SCENE_MOREGAMES: no controller in the tree; the scene stays empty.
		EngineHost.RegisterScene(15, null, delegate { });
	}

	// A scene object named `name` under `parent` (null: a root) with the given components.
	public static GameObject Add(string name, Transform parent, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}
}
