/*
 * Builds and runs the title screen. Awake sets up the build and UI, clears a stored girl name
 * after a game version bump, adds the menu controls and may open the rate-us prompt. Update polls
 * the buttons by name in a fixed priority order and handles at most one click per frame. Each
 * click becomes a scene load through Loader, an opened URL, or a switch between the main controls
 * and the rate-us container. Controls added through AddMainControl are kept in m_MainControls, so
 * the whole menu can be hidden while the prompt is shown.
 */
using UnityEngine;

[System.Serializable]
public class MainScreenController : MonoBehaviour
{
	private bool m_RecommendActive;
	
	private UnityScript.Lang.Array m_MainControls = new UnityScript.Lang.Array();
	
	/// <summary>
	/// True until the first main button has been placed. That button fixes the starting position
	/// for the buttons stacked after it.
	/// </summary>
	public bool firstTimeAround = true;
	public Vector2 lastButtonPos;
	public TextAsset buildVersion;
	
	
	
	public virtual void CheckRecommend()
	{
		// Every visit is counted until the RecommendedGame preference is 1. The prompt opens on
		// every 8th visit, for example the 8th and the 16th.
		if(PlayerPrefs.GetInt("RecommendedGame") != 1)
		{
			var playerPref = "VAR_TimesVisitedMainMenu";
			var timesVisited = PlayerPrefs.GetInt(playerPref);
			timesVisited++;
			PlayerPrefs.SetInt(playerPref, timesVisited);
			if (timesVisited % 8 == 0)
				SetRecommendActive(true);
			
		}
	}
	
	public virtual void SetRecommendActive(bool b)
	{
		m_RecommendActive = b;
		if (b) {
			SetMainControlsVisible(false);
			SetRecommendControlsVisible(true);
		} else {
			SetMainControlsVisible(true);
			SetRecommendControlsVisible(false);
		}
	}
	
	public virtual void CheckInvalidate()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so a first run also clears the name and
		// records the current version.
		if (PlayerPrefs.GetInt("CurrentGameVersion") < Config.GetInt("game_version"))
		{
			GirlAttributes.SetString("Name", "");
			PlayerPrefs.SetInt("CurrentGameVersion", Config.GetInt("game_version"));
		}
	}
	

	
	public virtual void TellAFriend()
	{
		var tafURL = Config.GetString("url_tell_a_friend");
		Application.OpenURL(tafURL);
		Stats.AddTellSomeone();
	}
	
	public virtual void GetSong()
	{
		var url = Config.GetString("url_get_song");
		Application.OpenURL(url);
	}
	
	public virtual void GetHelp()
	{
		var url = Config.GetString("url_help");
		Application.OpenURL(url);
	}
	
	
	public virtual void SetMainControlsVisible(bool b)
	{
		for(int i = 0; i < m_MainControls.length; i++)
		{
			var control = (UIControl)m_MainControls[i];
			control.SetVisible(b);
		}
	}
	
	public virtual void SetRecommendControlsVisible(bool b)
	{
		// Only adds the rate_us container when it is not already present. Passing false changes
		// nothing here; Update returns to the main controls once the container is gone.
		if (b) {
			if(GameUI.drawCall.FindControl<Priralin.UIControl_Container>("rate_us", true) == null) {
				GameUI.drawCall.Add(Priralin.UISystem.CreateControl<Priralin.UIControl_Container>("rate_us"), true);
			}			
		}
	}
	
	public virtual UIControl AddControl(string controlName, UnityScript.Lang.Array array)
	{
		var newControl = UIControlFactory.Instance().CreateControl(controlName);
		if (newControl != null)
		{
			UISystem.AddControl(newControl);
			array.Add(newControl);
		}
		return newControl;
	}
	
	public virtual UIControl AddMainControl(string controlName)
	{
		return AddControl(controlName, m_MainControls);
	}
	
	/// <summary>
	/// Stacks buttons: the first keeps its own layout position, and each later one is placed 0.822
	/// of its height further along y than the previous one. For example, a height of 90 gives a
	/// step of 74.
	/// </summary>
	public virtual UIControl AddMainButton(string controlName) {
		var control = (UIControl_Button)AddMainControl(controlName); 
		if(firstTimeAround)
		{
			if(control != null)  {
				lastButtonPos = control._GetPos();
				firstTimeAround = false;
			}
		}
		else
		{
			lastButtonPos = lastButtonPos + new Vector2(0, 0.82222223f*control.GetDimensions().height);
			control._SetPos(lastButtonPos);
		}
		return control;
	}
	
	
	public virtual void Awake()
	{
		Middleware.Update (this);
		
		Build.InitialiseBuild();

			UISystem.Initialise();

			CheckInvalidate();
			
			AddUIElements();
			SetRecommendActive(false);
			CheckRecommend();
    
    MusicJukebox.ClearPlayedInitialMusic();

		DailyRewardChecker.StartCheck();
	}
	
	public virtual void AddUIElements()
	{
		UISystem.RemoveAllControls();
		
		// Add order matters because AddMainButton positions buttons by call order. Resume takes
		// the slot after MatchMaking only when a game can be resumed.
		AddMainControl("Title_Screen");
		
		if(Game.GetDebugMenuEnabled())
			 AddMainControl("Debug_Options");
		
		if (!Build.IsAndroidBuild()) {
			AddMainControl("Title_TellAFriend");
		}
		
		if(!Game.IsMVY() && !Game.IsChantel() && Game.IsMVB() && !Build.IsAndroidBuild())
			AddMainControl("Title_GetSong");
		
		AddMainButton("Title_Screen_MatchMaking");
		if (GirlAttributes.CanResumeGame())
		{
			AddMainButton("Title_Screen_Resume");
		}
		
		AddMainButton("Title_Screen_Store");
		
		AddMainButton("Title_Screen_Help");
		AddMainButton("Title_Screen_Achievements");
		AddMainButton("Title_Screen_Stats");
		AddMainControl("Title_Screen_More_Apps");
		
		if(Build.IsFreeVersion())
		{
			AddMainControl("Title_Screen_Lite_Button");
			AddMainControl("Title_Screen_Rate_Us");
			
			// In free builds, the rate-us control's y is increased by its own height; for example,
			// y 400 with height 60 becomes 460.
			var rateus = UISystem.GetControlByName("Title_Screen_Rate_Us");
			if (rateus != null) {
				var dimensions = rateus.GetDimensions();
				dimensions.y += dimensions.height;
				rateus.SetDimensions(dimensions);
			}
		}
		else
		{
			AddMainControl("Title_Screen_Rate_Us");
		}
		if (GirlAttributes.CanResumeGame() || Build.IsFreeVersion())
		{
			var customiseButton = (UIControl_TextButton)AddMainButton("Title_Screen_Customise");
			
			if(Game.IsChantel())
				customiseButton.SetText("Customise Chantel");
			else if(Game.IsMVG())
				customiseButton.SetText(customiseButton.GetText() + " Girlfriend");
			else
				customiseButton.SetText(customiseButton.GetText() + " Boyfriend");
		}
		
		if (Build.IsFreeVersion())
		{
			var upgrade = (UIControl_TextButton)UISystem.GetControlByName("Title_Screen_Store");
			upgrade.SetText("Unlock full game!");
		}
	}
	
	public virtual bool ButtonClicked(string name)
	{
		var button = (UIControl_Button)UISystem.GetControlByName(name);
		return ((button != null) && (button.ClickedOnce()));
	}
	
	public virtual void Update()
	{
		// If the rate-us container has been removed while the prompt was active, the main controls
		// are shown again.
		if(m_RecommendActive && GameUI.drawCall.FindControl<Priralin.UIControl>("rate_us", true) == null){
			SetRecommendActive(false);	
		}
		Middleware.Update(this);
		LevelChecker.Update();
		MotorTasks.OutfitIndex = -1;
		
		// Only the first clicked button in this chain is handled. UISystem.Update and the Escape
		// check run only on frames with no click.
		if (ButtonClicked("Title_TellAFriend"))
		{
			TellAFriend();
		}
		else if (ButtonClicked("Title_GetSong"))
		{
			GetSong();
		}
		else if (ButtonClicked("Title_Screen_Lite_Button"))
		{
			Loader.DoLoad(Loader.SCENE_STORE);
		}
		else if (ButtonClicked("Title_Screen_More_Apps"))
		{
			Loader.DoLoad(Loader.SCENE_MOREGAMES);
			return;
		}
		else if (ButtonClicked("Title_Screen_Resume"))
		{
			LoaderBackgroundImage.SetUseSpecificNextTime();
			MotorTasks.Reset();
			UITasks.Reset();
			MotorTasks.JustReturned = true;
			Loader.DoLoad(Loader.SCENE_GAME);
		}
		else if(ButtonClicked("Title_Screen_MatchMaking"))
		{
			Loader.DoLoad(Loader.SCENE_MATCHMAKING);
		}
		else if(ButtonClicked("Title_Screen_Help"))
		{
			GetHelp();
		}
		else if(ButtonClicked("Debug_Options"))
		{
			Loader.DoLoad(Loader.SCENE_DEBUG);
		}
		else if(ButtonClicked("Title_Screen_Customise"))
		{
			if (Build.IsFreeVersion())
			{
				Loader.DoLoad(Loader.SCENE_STORE);
			}
			else
			{
				Loader.DoLoad(Loader.SCENE_CHARACTEREDITOR);
			}
		}
		else if(ButtonClicked("Title_Screen_Achievements"))
		{
			Loader.DoLoad(Loader.SCENE_ACHIEVEMENTS);
		}
		else if(ButtonClicked("Title_Screen_Store"))
		{
			Loader.DoLoad(Loader.SCENE_STORE);
		}
		else if(ButtonClicked("Title_Screen_Recommend_Later"))
		{
			SetRecommendActive(false);
		}
		else if(ButtonClicked("Title_Screen_Stats"))
		{
			Loader.DoLoad(Loader.SCENE_STATS, true);
		}
		else if(ButtonClicked("Title_Screen_Rate_Us"))
		{
			SetRecommendActive(true);
		}
		else
		{
			SetRecommendActive(m_RecommendActive);
			LevelChecker.Update();
			UISystem.Update();
			// Escape shuts down the in-app purchase manager before quitting.
			if(Input.GetKeyDown (KeyCode.Escape))
			{
        InAppPurchaseManager.Get().Shutdown();
        
				Application.Quit(); 
			}
		}
	}
	
	public virtual void OnDisable() {
		UISystem.Shutdown();
	}
	
   	public virtual void OnApplicationPause(bool pause)
 	 {
    	if (pause)
     		Middleware.OnPause();
    	else
      		Middleware.OnResume();
	 }

	/// <summary>
	/// When the debug menu is enabled, the _BuildInfo text is loaded once and drawn near the bottom
	/// of the screen.
	/// </summary>
	public virtual void OnGUI(){
		if(Game.GetDebugMenuEnabled()){
			if( buildVersion== null)
				buildVersion = Resources.Load("_BuildInfo") as TextAsset;
			if(buildVersion != null)
				MYGUI.Label(new Rect( 90, Screen.height-25, Screen.width, 25), buildVersion .text);
		}
	}
	
	
}
