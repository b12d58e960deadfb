/*
 * Drives startup one stage per frame. Start sets the frame rate, seeds player preferences on first
 * run and initialises middleware, analytics, ads and a Facebook session. Update loads the basic
 * config and a loading screen, then polls for a remote latest-version number. After that it loads
 * the remaining config sheets and the main menu scene. The loaders are static and record
 * completion in static flags, so EnsureConfigIsLoaded can load whatever is still missing when this
 * flow did not run.
 */
using System;
using UnityEngine;
using Priralin;

using Boo.Lang.Runtime;


[Serializable]
public class BootController : MonoBehaviour {
	[Serializable]
	private enum BootStage {
		LoadBasicConfig,	
		CheckVersion,
		LoadRemainingConfigFiles,
	}

	/// <summary>
	/// Advances only forward: LoadBasicConfig, then CheckVersion until the check reports done, then
	/// LoadRemainingConfigFiles.
	/// </summary>
	private BootStage currentStage = BootStage.LoadBasicConfig;
	private ContentLoader contentLoader;
	private float downloadTimer;
	[NonSerialized]
static private bool loadedBasicConfig;
	[NonSerialized]
static private bool loadedRemainingConfig;
	public WWW checkVersionWWW;

	public void Start ()
	{
		Application.targetFrameRate = 60;
		// The preference key makes this block run only while that key is absent from stored
		// preferences.
		if (!PlayerPrefs.HasKey("HasResetMoney"))
		{
			PlayerAttributes.ResetMoney();
			PlayerPrefs.SetInt("HasResetMoney", 1);
			// Some of these stats can go up, then back down, might as well initialise them at 3.
			PlayerPrefs.SetInt("GTA_HairColour", 3);
			PlayerPrefs.SetInt("GTA_Complexion", 3);
			PlayerPrefs.SetInt("GTA_PersonalityType", 3);
		}
		AppStore appStore = AppStore.iTunes;
		// Android uses GooglePlay; every other platform uses iTunes.
		if (Application.platform == RuntimePlatform.Android)
			appStore = AppStore.GooglePlay;
		Middleware.Init("title/config/MWConfig", appStore);
		Analytics.Init(Game.config);
		
		VideoAds.Init();

		Priralin.Facebook.OpenActiveSessionWithReadPermissions("email", false);
		
		downloadTimer = 0;
	}

	static public void ParseConfigFile(FileParser parser, string path)
	{
		if (RuntimeServices.EqualityOperator(parser, null))
			Debug.LogError("parser is null");
		string text = Content.LoadText(path);
		if (text == null)
		{
			Debug.LogError("Could not load config file " + path);
		}
		else
		{
			parser.ParseString(text, path);
		}
	}

	static public void LoadBasicConfig()
	{
		FileParser parser = new FileParser(new ConfigLineProcessor());
		ParseConfigFile(parser, "title/config/ConfigTitle");
		ParseConfigFile(parser, "shared/config/Config");
		ParseConfigFile(parser, "specific/config/ConfigSpecific");
		ParseConfigFile(parser, "specific/config/BonesMod");
		LocalNotifications.CancelAll();
		GameInAppPurchases.Init();
		
		parser = new FileParser(UIControlFactory.Instance());
		ParseConfigFile(parser, "shared/config/UIScript");
		loadedBasicConfig = true;
	}
	
	/// <summary>
	/// Parses ConfigTitle, Config and ConfigSpecific again before reading the activity and dialogue
	/// sheets.
	/// </summary>
	static public void LoadRemainingConfig()
	{
		FileParser parser = new FileParser(new ConfigLineProcessor());
		ParseConfigFile(parser, "title/config/ConfigTitle");
		ParseConfigFile(parser, "shared/config/Config");
		ParseConfigFile(parser, "specific/config/ConfigSpecific");
		
		parser = new FileParser(ActivitySheet.Instance());
		ParseConfigFile(parser, "specific/config/ActionsAndActivities");
		
		parser = new FileParser(DialogueSheet.Instance());
		ParseConfigFile(parser, "specific/config/Dialog");
		loadedRemainingConfig = true;
	}
	
	/// <summary>
	/// Other callers can use this to load only the halves that are not yet flagged as loaded.
	/// </summary>
	static public void EnsureConfigIsLoaded()
	{
		if (!loadedBasicConfig)
			LoadBasicConfig();
		if (!loadedRemainingConfig)
			LoadRemainingConfig();
	}

	public void Update ()
	{
		switch (currentStage)
		{
			case BootStage.LoadBasicConfig: {
				// Called without checking loadedBasicConfig, so the basic config is parsed here
				// even if it was already loaded.
				LoadBasicConfig();
				RecreateUI();
				
				string baseLocation = Config.GetString("content_url");
				contentLoader = new ContentLoader(baseLocation);
				currentStage = BootStage.CheckVersion;
				break;
			}
		
			case BootStage.CheckVersion: {
				if (Update_CheckVersion())
					currentStage = BootStage.LoadRemainingConfigFiles;
				break;
			}
			
			case BootStage.LoadRemainingConfigFiles: {
				LoadRemainingConfig();
				GoToMainMenu();
				// Returns rather than breaks, so Middleware.Update and UISystem.Update are skipped
				// on the frame the main menu load starts.
				return;
			}
		}
		Middleware.Update(this);
		UISystem.Update();
	}

	public void OnDisable ()
	{
		contentLoader = null;
		UISystem.RemoveAllControls();
	}
	
	public void OnScreenResChanged()
	{
		this.RecreateUI();
	}

	void AddControl(string name)
	{
		// Skips the add when a control with this name already exists.
		if (RuntimeServices.EqualityOperator(UISystem.GetControlByName(name), null))
			UISystem.AddControl(UIControlFactory.Instance().CreateControl(name));
	}

	void RecreateUI()
	{
		UISystem.RemoveAllControls();
		UIControl_TextureRegion background = UIControlFactory.Instance().CreateControl("Loading_Background") as UIControl_TextureRegion;
		UISystem.AddControl(background);
		int desiredControlSize = 256;
		// Centres a 256-pixel square and raises it by 50. On a 1024x768 screen this gives x = 384
		// and y = (768 - 256) / 2 - 50 = 206, using integer division.
		background.SetDimensions(new Rect(
			(Screen.width - desiredControlSize) / 2, 
			(Screen.height - desiredControlSize) / 2 - 50, 
			desiredControlSize, 
			desiredControlSize));
		AddControl("Updating_Content");
	}
	
	void GoToMainMenu()
	{
		Loader.DoLoad(Loader.SCENE_MAINMENU, true);
	}
	
	/// <summary>
	/// Returns false while the request is pending or a newer version is reported. It returns true
	/// when the request finished with an unparsable reply, an error, or a version that is not
	/// newer.
	/// </summary>
	public bool Update_CheckVersion()
	{
		bool finishedUpdating = false;

		if (checkVersionWWW == null)
		{
			checkVersionWWW = new WWW("http://appcontrol.example/latestversion");
		}
		
		if (checkVersionWWW.isDone)
		{
			if (checkVersionWWW.text != null)
			{
				float latestVersion = 0;
				if (float.TryParse(checkVersionWWW.text.Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out latestVersion))
				{
					// The 0.00001 margin keeps float rounding of equal versions from counting as
					// newer. For example, current 1.2 and latest 1.3 show the update screen.
					if (CurrentBundleVersionAsFloat.value + 0.00001f < latestVersion)
					{
						// Update version
						if (RuntimeServices.EqualityOperator(GameUI.drawCall.FindControl<UIControl_Container>("updateScreen", true), null))
							GameUI.drawCall.Add(Priralin.UISystem.CreateControl<UIControl_Container>("updateScreen"), true, -1);

						return false;
					}
					else
					{
						return true;
					}
				}
				else
				{
					finishedUpdating = true;
				}
			}
			
			if (checkVersionWWW.error != null)
			{
				finishedUpdating = true;
			}
		}
		return finishedUpdating;
	}	
}
