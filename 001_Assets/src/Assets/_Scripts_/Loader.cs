/*
 * Keeps the build indices of the game's scenes and sends every scene change through DoLoad. DoLoad
 * stores the destination in static state, then either opens that scene directly or opens the
 * loader scene first. When the loader scene is used, its controller reads NextLevel to find where
 * to go after that in-between scene.
 */
using UnityEngine;

[System.Serializable]
public class Loader
{
	/// <summary>
	/// Each constant is passed to Application.LoadLevel as a build index, so it must match the
	/// scene's position in the build settings.
	/// </summary>
	[System.NonSerialized]
	public static int SCENE_BOOT = 0;

	[System.NonSerialized]
	public static int SCENE_LOADER = 1;
	[System.NonSerialized]
	public static int SCENE_MATCHMAKING = 2;
	[System.NonSerialized]
	public static int SCENE_CHARACTERGENERATION = 3;
	[System.NonSerialized]
	public static int SCENE_GAME = 4;
	[System.NonSerialized]
	public static int SCENE_CUTSCENE = 5;
	[System.NonSerialized]
	public static int SCENE_CHARACTEREDITOR = 6;
	[System.NonSerialized]
	public static int SCENE_UISYSTEMTEST = 7;
	[System.NonSerialized]
	public static int SCENE_STATS = 8;	
	[System.NonSerialized]
	public static int SCENE_BUYMEMOREINFO = 9;		
	[System.NonSerialized]
	public static int SCENE_MAINMENU = 10;		
	[System.NonSerialized]
	public static int SCENE_ACHIEVEMENTS = 11;
	[System.NonSerialized]
	public static int SCENE_DEBUG = 12;
	[System.NonSerialized]
	public static int SCENE_DIALOGDEBUGGER = 13;
	[System.NonSerialized]
	public static int SCENE_STORE = 14;
	[System.NonSerialized]
	public static int SCENE_MOREGAMES = 15;
		
	/// <summary>
	/// Read by the loader scene. It holds the matchmaking index until the first DoLoad call sets
	/// it.
	/// </summary>
	[System.NonSerialized]
	public static int NextLevel = SCENE_MATCHMAKING;


	/// <summary>
	/// Maps a scene index back to its constant's name for the analytics event. Any index outside 0
	/// to 15 yields "unknown".
	/// </summary>
	public static string ToNameString(int level) {
		string result = "unknown";

		switch (level)
		{
		case 0: result = "SCENE_BOOT"; break; 
		case 1: result = "SCENE_LOADER"; break; 
		case 2: result = "SCENE_MATCHMAKING"; break; 
		case 3: result = "SCENE_CHARACTERGENERATION"; break; 
		case 4: result = "SCENE_GAME"; break; 
		case 5: result = "SCENE_CUTSCENE"; break; 
		case 6: result = "SCENE_CHARACTEREDITOR"; break; 
		case 7: result = "SCENE_UISYSTEMTEST"; break; 
		case 8: result = "SCENE_STATS"; break; 
		case 9: result = "SCENE_BUYMEMOREINFO"; break; 
		case 10: result = "SCENE_MAINMENU"; break; 
		case 11: result = "SCENE_ACHIEVEMENTS"; break; 
		case 12: result = "SCENE_DEBUG"; break; 
		case 13: result = "SCENE_DIALOGDEBUGGER"; break; 
		case 14: result = "SCENE_STORE"; break; 
		case 15: result = "SCENE_MOREGAMES"; break; 
		default: break;
		}

		return result;
	}

	public static void DoLoad(int nextLevel) { DoLoad(nextLevel, true); }
	public static void DoLoad(int nextLevel, bool useLoadingScreen)
	{
		// Both statics are set before any load starts, so the loader scene can read them once it
		// opens.
		NextLevel = nextLevel;
		UseLoadingScreen = useLoadingScreen;
		Resources.UnloadUnusedAssets ();

		if (useLoadingScreen)
		{
			Application.LoadLevel(Loader.SCENE_LOADER);
		}
			else
		{
			Application.LoadLevel(nextLevel);
		}


		Analytics.LogEvent("sceneLoad", ToNameString(nextLevel), ToNameString(nextLevel));

	}

	[System.NonSerialized]
	public static bool UseLoadingScreen;
}
