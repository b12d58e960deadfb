/*
 * Holds static flags and values that UI page modes and game logic use to pass requests and results
 * to each other. Examples are the emote choice, the talk bubble text, the plea outcome and the
 * level-up end signal.
 */
using UnityEngine;

[System.Serializable()]
public class UITasks
{
[System.NonSerialized()]
public static bool ShowGirlSelect;

[System.NonSerialized()]
public static bool SelectEmote;

[System.NonSerialized()]
public static int SelectedEmote;

[System.NonSerialized()]
public static string TalkBubble;

[System.NonSerialized()]
public static string TextToAccept;

[System.NonSerialized()]
public static bool ShowGirlInfo;

[System.NonSerialized()]
public static bool GetFullVersion;

[System.NonSerialized()]
public static bool Plead;

[System.NonSerialized()]
public static int PleadNextGameMode;

[System.NonSerialized()]
public static int DoGetFullVersion;

[System.NonSerialized()]
public static bool HudButtonDown;

[System.NonSerialized()]
public static bool ActivitiesMenu;

[System.NonSerialized()]
public static ActivityDef SelectedActivity;

[System.NonSerialized()]
public static bool SpeakSelected;

[System.NonSerialized()]
public static bool LevelUpEnded;

[System.NonSerialized()]
public static bool AwardAchievementEnded;

/// <summary>
/// Restores every field to its idle value. The -1 for SelectedEmote and PleadNextGameMode means
/// nothing is chosen yet, and a null TalkBubble keeps the bubble hidden.
/// </summary>
public static void  Reset() {
	
	ShowGirlSelect = false;
	SelectEmote = false;
	SelectedEmote = (-1);
	TalkBubble = null;
	TextToAccept = null;
	ShowGirlInfo = false;
	GetFullVersion = false;
	Plead = false;
	PleadNextGameMode = (-1);
	DoGetFullVersion = 1;
	HudButtonDown = false;
	ActivitiesMenu = false;
	SelectedActivity = null;
	SpeakSelected = false;
	LevelUpEnded = false;
	AwardAchievementEnded = false;
}
public UITasks() {
}
}
