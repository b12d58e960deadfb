/*
 * Static helpers that decide how this build looks and behaves: the game title, platform string,
 * HUD resolution and font size. Feature toggles live in the in-memory Config store, except the
 * sound flag, which goes to PlayerPrefs. The free-versus-paid decision in IsFreeVersion feeds the
 * title, cheat availability and the upsell check. IsAndroidBuild returns true, so
 * GetPlatformString gives "android" and UseHighResHUD is true. Config keys that were never set
 * read as 0, which picks the default branch of each toggle.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Build
{
	public static string GetGameTitle() {
		string title = null;
		if (Game.IsMVY()) {
			title = "My Virtual Gay Boyfriend";
		}
		else if (Game.IsMVB()) {
			title = "My Virtual Boyfriend";
		}
		else {
			title = "My Virtual Girlfriend";
		}
		
		if (IsFreeVersion()) {
			// Appends to the variant name, so a free build of the boyfriend variant is titled "My
			// Virtual Boyfriend Free".
			title += " Free";
		}
		
		return title;
	}
	
	public static string GetPlatformString() {
		if (IsAndroidBuild()) {
			return "android";
		}
		else {
			return "ios";
		}
	}
	
	public static void SetDebugMenuEnabled(bool b) {
		if (!b) {
			Config.SetInt("debug_menu_enabled", 0);
			Debug.Log("Debug menu disabled");
		}
		else {
			Config.SetInt("debug_menu_enabled", 1);
			Debug.Log("Debug menu enabled");
		}
	}
	
	public static bool GetSoundEnabled() {
		return true;
	}
	
	public static void SetSoundEnabled(bool b) {
		// The stored flag is inverted: passing true writes 0 to "allsounds_disabled" and false
		// writes 1.
		PlayerPrefs.SetInt("allsounds_disabled", b ? 0 : 1);
	}
	
	public static bool GetFPSCounterEnabled() {
		return Config.GetInt("fps_counter_enabled") == 1;
	}
	
	public static void SetFPSCounterEnabled(bool b) {
		Config.SetInt("fps_counter_enabled", (b ? 1 : 0));
	}
	
	public static bool GetEnvironmentsEnabled() {
		// The key holds a "disabled" flag, so a missing key (GetInt gives 0) means environments
		// are on.
		return Config.GetInt("environments_disabled") != 1;	
	}
	
	public static void SetEnvironmentsEnabled(bool b) {
		Config.SetInt("environments_disabled", (b ? 0 : 1));
	}
	
	public static void InitialiseBuild() {
		// Cheats are usable only in the paid version. If the purchase manager is not yet
		// available, IsFreeVersion reports paid and cheats stay enabled, so the result depends on
		// when this is called.
		if (IsFreeVersion()) {
			Cheats.EnableCheats(false);
		}
		else {
			Cheats.EnableCheats(true);
		}
	}
	
	public static bool IsFreeVersion() {
		// A missing "force_paid_version" key reads as 0 and leaves the free check running; any
		// non-zero value forces paid.
		bool isFree = Config.GetInt("force_paid_version") == 0;
		if (isFree) {
			// The build counts as free only if a purchase manager exists and reports zero
			// purchased items. A null manager, or one or more purchases, gives paid.
			isFree = (InAppPurchaseManager.Get() != null);
		}
		
		if (isFree) {
			isFree = InAppPurchaseManager.Get().GetTotalNumberOfPurchasedItems() == 0;
		}
		
		return isFree;
	}
	
	public static Vector2 GetScreenRes() {
		if (UseHighResHUD()) {
			return new Vector2(768, 1024);
		}
		else {
			return new Vector2(320, 480);
		}
	}
	
	public static bool ShouldJumpToBuyCheck() {
		// Sends the player to the buy screen only in the free version, and only once the level
		// reaches the upsell level.
		return (IsFreeVersion() && (GirlAttributes.GetLevel() >= LevelChecker.GetUpsellLevel()));
	}
	
	// Font stuff
	public static Font LoadBestFont(string name, int size, bool ignoreHighDensityScreen) {
		// Doubles the requested size on screens of 240 dpi or more, unless told to ignore density.
		if (!ignoreHighDensityScreen && IsHighDensityScreen()) {
			size *= 2;
		}
		
		// Round to nearest even number
		size += (size % 2);
		
		// Clamp
		if (size < 14) {
			// After doubling and rounding the size is kept within 14..34. For example 9 becomes 10
			// and then 14, and 20 doubled to 40 becomes 34.
			size = 14;
		}
		if (size > 34) {
			size = 34;
		}
		
		
		
		// With name "arial" and size 16 the resource path is "shared/fonts/arial_16", so a font
		// asset must exist for each even size in range.
		string fullName =  "shared/fonts/" + name + "_" + size;
		Font f = null;
		f = (Font) Resources.Load(fullName, typeof(Font));
		if (f == null) {
			// On failure the error is logged and null is returned, so callers must handle a null
			// font.
			Debug.LogError("Error loading font: " + name);
		}
		
		return f;
	}
	
	public static bool IsAndroidBuild() {
		return true;
	}
	
	public static Rect RescaleFrom1024x768(Rect r) {
		// Maps a rect laid out on a 768-wide, 1024-tall portrait canvas to the current screen.
		float screen_width = Screen.width;
		float screen_height = Screen.height;
		
		// The scale comes from the width alone and is applied to both axes, so the layout keeps
		// its proportions.
		float scale = screen_width / 768.0f;
		
		float width = r.width * scale;
		float height = r.height * scale;
		
		float x = r.x * scale;
		// Centres the 4:3 canvas vertically. On a 768x1280 screen the scale is 1 and the offset is
		// (1280 - 1024) / 2 = 128, so y = 0 maps to 128. On a taller-than-wide-ratio screen the
		// offset is negative.
		float y = (r.y * scale) + (screen_height - (4.0f/3.0f) * screen_width) * 0.5f;
		
		return new Rect(x, y, width, height);
	}
	
	public static bool UseHighResHUD() {
		// True if the config forces HD, if this is an Android build, or if the device model is
		// exactly "iPad".
		return (Config.GetInt("force_hd_ui") == 1) 
			|| IsAndroidBuild() 
			|| (SystemInfo.deviceModel == "iPad");
	}
	
	public static bool IsHighDensityScreen() {
		// Unity's Screen.dpi reports 0 when the density is unknown, and such devices count as not
		// high density.
		if (Screen.dpi >= 240) {
			return true;
		}
		
		return false;
	}
}
