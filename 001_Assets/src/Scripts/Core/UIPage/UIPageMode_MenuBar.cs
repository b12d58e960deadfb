/*
 * Controls the top menu bar through three modes that share one rule, ShouldBeInactive, which hides
 * the bar while an overlay flag in UITasks is set or a full-screen game mode runs. Inactive hides
 * the controls and waits for that rule to clear. Disabled shows them greyed out until emote
 * selection ends. Active handles the main menu, info and store buttons, the music toggle and the
 * Facebook share button. Sharing can pay a coin reward at most once per 24 hours of server time,
 * tracked in PlayerPrefs.
 */
using UnityEngine;
using System;
[System.Serializable()]
public class UIPageMode_MenuBar : UIPageMode
{
/// <summary>
/// Checks each condition in turn and stops at the first that holds: girl info shown, text awaiting
/// acceptance, the full-version prompt, a plea, or one of five game modes. Example: a non-null
/// TextToAccept alone makes it true.
/// </summary>
public virtual  bool ShouldBeInactive() {
	bool inactive = UITasks.ShowGirlInfo;
	if(!inactive) inactive = UITasks.TextToAccept != null;
	if(!inactive) inactive = UITasks.GetFullVersion;
	if(!inactive) inactive = UITasks.Plead;
	if(!inactive) inactive = (GameLogicController.CurrentModeIdS() == GameModes.LevelUp);
	if(!inactive) inactive = (GameLogicController.CurrentModeIdS() == GameModes.AwardAchievement);
	if(!inactive) inactive = (GameLogicController.CurrentModeIdS() == GameModes.OfferCoins);
	if(!inactive) inactive = (GameLogicController.CurrentModeIdS() == GameModes.DailyReward);
	if(!inactive) inactive = (GameLogicController.CurrentModeIdS() == GameModes.IAPAdvert);
	return inactive;
}
public UIPageMode_MenuBar() {
}
}
[System.Serializable()]
public class UIPageMode_MenuBar_Inactive : UIPageMode_MenuBar
{
public override void  Begin(int PreviousMode) {
	GetUIPage().SetControlsVisible(false);
}
public override void  Update() {
	if(!ShouldBeInactive())
		SetLogicMode(LogicModeID.Active);
}
public UIPageMode_MenuBar_Inactive() {
}
}
[System.Serializable()]
public class UIPageMode_MenuBar_Disabled : UIPageMode_MenuBar
{
public override void  Begin(int PreviousMode) {
	GetUIPage().SetControlsEnabled(false);
	GetUIPage().SetControlsVisible(true);
}
/// <summary>
/// The inactive check runs second, so if both conditions hold, Inactive is the last mode requested
/// this frame.
/// </summary>
public override void  Update() {
	if(UITasks.SelectEmote == false)
		SetLogicMode(LogicModeID.Active);
	if(ShouldBeInactive())
		SetLogicMode(LogicModeID.Inactive);
}
public UIPageMode_MenuBar_Disabled() {
}
}
[System.Serializable()]
public class UIPageMode_MenuBar_Active : UIPageMode_MenuBar
{
public UIControl_Button m_MusicDisabledButton;

public UIControl_Button m_MusicEnabledButton;

public UIControl_Button m_MusicNextSongButton;

public UIControl_Button m_StoreButton;

public UIControl_Button m_FacebookShareButton;

public UIControl m_FacebookCoin;

/// <summary>
/// True when the platform reports music from outside the game playing. Android builds always set it
/// false.
/// </summary>
public bool m_IsIPodMusicPlaying = false;

public int m_UpdateCount = 0;

/// <summary>
/// Caches the buttons by name for Update. The two Facebook controls are optional, and every use of
/// them checks for null first.
/// </summary>
public override void  Begin(int PreviousMode) {
	m_MusicDisabledButton = (UIControl_Button)GetUIPage().GetControlByName("MenuBar_MusicDisabled");
	m_MusicEnabledButton = (UIControl_Button) GetUIPage().GetControlByName("MenuBar_Music");
	m_MusicNextSongButton = (UIControl_Button)GetUIPage().GetControlByName("MenuBar_NextSong");
	m_StoreButton = (UIControl_Button)GetUIPage().GetControlByName("MenuBar_Store");
	m_FacebookShareButton = (UIControl_Button)GetUIPage().GetControlByName("MenuBar_FacebookShare");
	m_FacebookCoin = GetUIPage().GetControlByName("MenuBar_FacebookShareCoin");
	GetUIPage().SetControlsVisible(true);
	GetUIPage().SetControlsEnabled(true);
	if(m_FacebookCoin != null)
		m_FacebookCoin.SetVisible(ShouldFacebookCoinBeVisible());
	UpdateIPodMusicActive();
}
public virtual  void UpdateIPodMusicActive() {
	if(Build.IsAndroidBuild()) m_IsIPodMusicPlaying = false;
	else m_IsIPodMusicPlaying = PlatformSpecificUtils.IsMusicPlaying();
}
public override void  Update() {
	m_UpdateCount++;
	// Polls outside music every 20th frame (frames 20, 40, 60 and so on) and switches the jukebox
	// off whenever that music is playing.
	if (m_UpdateCount % 20 == 0) {
		UpdateIPodMusicActive();
		if (m_IsIPodMusicPlaying)
			MusicJukebox.SetActive(false);
	}
	
	
	UpdateMusicButton();
	
	if(m_FacebookCoin != null)
		m_FacebookCoin.SetVisible(ShouldFacebookCoinBeVisible());
	
	if(ShouldBeInactive()) {
		SetLogicMode(LogicModeID.Inactive);
	} else {
		int button_index = GetUIPage().GetClickedButtonIndex();
		// Index 0 or the Escape key returns to the main menu. The return also skips the Facebook
		// check for this frame.
		if(button_index == 0 || Input.GetKeyDown(KeyCode.Escape)) {
			Loader.DoLoad(Loader.SCENE_MAINMENU);
			return;
		} else if(!Game.IsMelnotra() && button_index == 1) {
			UITasks.ShowGirlInfo = true;
		} else if(m_StoreButton.Clicked()) {
			Loader.DoLoad(Loader.SCENE_STORE);
		}
	}
	if (m_FacebookShareButton != null && m_FacebookShareButton.Clicked()) {
		Priralin.FacebookImageSharing.Start(GetRandomSharingText(), Game.IsMVG() ? "http://www.app-g.example/" : "http://www.app-b.example/", FacebookSharingSuceeded);
	}
}
/// <summary>
/// Callback handed to the share call. The 50-coin reward and the saved timestamp apply only when
/// the reward is currently available and server time can be read. The saved timestamp is later
/// parsed by ShouldFacebookCoinBeVisible.
/// </summary>
public virtual  void  FacebookSharingSuceeded() {
	UnityEngine.Debug.Log("facebookSharingSuceeded!");
	Analytics.LogEvent ("facebookSharingSuceeded", "facebookSharingSuceeded", "facebookSharingSuceeded");
	if (ShouldFacebookCoinBeVisible()) {
		DateTime serverTime = new DateTime();
		if (Priralin.ServerTime.Get(ref serverTime)) {
			PlayerAttributes.ChangeMoneyByDelta(50, false);
			PlayerPrefs.SetString("FacebookSharedLastTime", serverTime.ToString());
		}
	}
	SoundFX.PlayAudioClip("audio__fx_shared_image");
}
/// <summary>
/// Returns false without server time and true if no share has been saved yet. Otherwise it returns
/// true once more than 1440 minutes (24 hours) have passed since the saved time. Example: a share
/// at 10:00 and a server time of 09:59 the next day gives 1439 minutes, so false.
/// </summary>
public virtual  bool ShouldFacebookCoinBeVisible() {
	if (Priralin.ServerTime.hasTime == false) {
		return false;
	}
	if (PlayerPrefs.HasKey("FacebookSharedLastTime") == false) {
		return true;
	}
	
	string lasttime = PlayerPrefs.GetString("FacebookSharedLastTime");
	DateTime prefsTime = new DateTime();
	try {
		prefsTime = DateTime.Parse(lasttime);
	} catch (Exception) {
		UnityEngine.Debug.LogError("Unable to convert string to date: " + lasttime);
	}
	DateTime serverTime = new DateTime();
	if (Priralin.ServerTime.Get(ref serverTime)) {
		if (serverTime.Subtract(prefsTime).TotalMinutes  > 1440)
			return true;
	}
	return false;
}
public virtual  string GetRandomSharingText() {
	string myVirtualGirlBoyfriend = Game.IsMVG() ? "Girlfriend" : "Boyfriend";
	float randomSeed = UnityEngine.Random.value;
	return !Build.IsFreeVersion() ? (randomSeed >= 0.2f ? (randomSeed >= 0.4f ? (randomSeed >= 0.6f ? (randomSeed >= 0.8f ? Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("This app is so awesome, I can make my very own Virtual " ,myVirtualGirlBoyfriend) ,".") : Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Look who I'm dating now ;) Create your own Virtual " ,myVirtualGirlBoyfriend) ," with this app! ")) : Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Don't ya wish your " ,myVirtualGirlBoyfriend) ," was hot like mine?  Get your own here! ")) : Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Let me introduce you to " ,GirlAttributes.GetString("Name")) ,", My Virtual ") ,myVirtualGirlBoyfriend) ,". I made ") ,(Game.IsMVG() ? "her" : "him")) ," with this app. ")) : Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Here is a pic of My Virtual " ,myVirtualGirlBoyfriend) ,". What do you think? Get yours here ;) ")) : (randomSeed >= 0.2f ? (randomSeed >= 0.4f ? (randomSeed >= 0.6f ? (randomSeed >= 0.8f ? Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("This app is so awesome, I can make my very own Virtual " ,myVirtualGirlBoyfriend) ,".") : Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Look who I'm dating now ;) Create your own Virtual " ,myVirtualGirlBoyfriend) ," with this free app! ")) : Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Don't ya wish your " ,myVirtualGirlBoyfriend) ," was hot like mine?  Get your own here! ")) : Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Let me introduce you to " ,GirlAttributes.GetString("Name")) ,", My Virtual ") ,myVirtualGirlBoyfriend) ,". I made ") ,(Game.IsMVG() ? "her" : "him")) ," with this free app. ")) : Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Here is a pic of My Virtual " ,myVirtualGirlBoyfriend) ,". What do you think? Get yours for free here ;) "));
}
public virtual  void  UpdateMusicButton() {
	// With jukebox control, the enabled and disabled music buttons swap with the jukebox state and
	// each toggles it. Next-song works only while music is on. While outside music plays, the
	// enabled icon and next-song button show but cannot be pressed.
	if(!m_IsIPodMusicPlaying) {
		if(m_MusicNextSongButton.Clicked()) {
			MusicJukebox.RequestNextSong();
		}
	
		if(MusicJukebox.GetActive()) {
			m_MusicDisabledButton.SetVisible(false);
			m_MusicEnabledButton.SetVisible(true);
			m_MusicEnabledButton.SetEnabled(true);
		
			if(m_MusicEnabledButton.Clicked()) {
				MusicJukebox.SetActive(false);
			}
			m_MusicNextSongButton.SetEnabled(true);
		} else {
			m_MusicDisabledButton.SetVisible(true);
			m_MusicEnabledButton.SetVisible(false);
		
			if(m_MusicDisabledButton.Clicked()) {
				MusicJukebox.SetActive(true);
			}
			m_MusicNextSongButton.SetEnabled(false);
		}
	} else {
		m_MusicDisabledButton.SetVisible(false);
		m_MusicEnabledButton.SetVisible(true);
		m_MusicNextSongButton.SetVisible(true);
		
		m_MusicEnabledButton.SetEnabled(false);
		m_MusicNextSongButton.SetEnabled(false);
	}
}
public UIPageMode_MenuBar_Active() {
}
}
