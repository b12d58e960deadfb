/*
 * Runs the match-making questionnaire as a sequence of pages, alongside a component that keeps
 * music playing across scenes. MatchMakingController builds a name-entry page, then six rating
 * pages unless Game.IsChantel(), then a completion page. It keeps only the page at m_CurrentPage
 * enabled, so only that page holds its texture. Each frame Update handles Next and Back, cheat
 * names typed as the first name, and the timed hand-off from the completion page. It then forwards
 * Update and OnGUI to the current page. UISystem is initialised in Start and shut down in
 * OnDisable.
 */
using System;
using UnityScript.Lang;

[Serializable]
public class MusicPlayerJ : UnityEngine.MonoBehaviour
{
	[System.NonSerialized]
	public static MusicPlayerJ s_MusicPlayer;

	/// <summary>
	/// The first instance that finds the MusicPlayer audio source starts it and becomes
	/// s_MusicPlayer, and later instances remove themselves. If the source is missing,
	/// s_MusicPlayer stays null and the next instance tries again.
	/// </summary>
	public virtual void Awake()
	{
		if (null !=  s_MusicPlayer)
		{
			UnityEngine.Object.Destroy(this);
			return;
		}
		UnityEngine.Object.DontDestroyOnLoad(this);
		UnityEngine.AudioSource audioSource = SoundFX.FindAudioSource("MusicPlayer");
		if (null !=  audioSource)
		{
			audioSource.Play();
			s_MusicPlayer = this;
		}
	}

	public virtual void Main()
	{
	}
}

[Serializable]
public class MatchMakingController : UnityEngine.MonoBehaviour
{
	public int m_CurrentPage;

	private int m_UpdateCount;

	private UIControl_Button m_ButtonNext;

	private UIControl_Button m_ButtonBack;

	private UIControl_Text m_CheatText;

	private UIControl_TextureRegion m_Bottom;

	private float m_CheatTimer;

	private UnityScript.Lang.Array m_Pages;

	private UnityEngine.AsyncOperation m_UnloadOperation;

	public MatchMakingController()
	{
		m_Pages = new UnityScript.Lang.Array();
	}

	/// <summary>
	/// Clears GirlAttributes before character generation loads.
	/// </summary>
	public virtual void StartGirlGeneration()
	{
		GirlAttributes.Reset();
		Loader.DoLoad(Loader.SCENE_CHARACTERGENERATION, false);
	}

	/// <summary>
	/// Starts a new UnloadUnusedAssets only when none is pending, so quick page flips don't stack
	/// operations. Disabled pages drop their texture reference, which leaves that texture for this
	/// pass to free.
	/// </summary>
	public virtual void DoUnloadUnusedObjects()
	{
		if (null ==  m_UnloadOperation || m_UnloadOperation.isDone)
		{
			m_UnloadOperation = UnityEngine.Resources.UnloadUnusedAssets();
		}
	}
	
	public virtual void Start()
	{
		UISystem.Initialise();
		// If any of these three controls can't be created, the boot scene is loaded instead and
		// the rest of setup is skipped.
		try
		{
			m_ButtonBack = (UIControl_Button)UIControlFactory.Instance().CreateControl("MatchMaking_ButtonBack");
			m_ButtonNext = (UIControl_Button)UIControlFactory.Instance().CreateControl("MatchMaking_ButtonNext");
			m_CheatText = (UIControl_Text)UIControlFactory.Instance().CreateControl("MatchMaking_CheatEnabledText");
		}
		catch (System.Exception)
		{
			Loader.DoLoad(Loader.SCENE_BOOT);
			return;
		}
		m_Bottom = (UIControl_TextureRegion)UIControlFactory.Instance().CreateControl("MatchMaking_BackgroundBottom");
		UISystem.AddControl(m_Bottom);
		UISystem.AddControl(m_ButtonBack);
		UISystem.AddControl(m_ButtonNext);
		UISystem.AddControl(m_CheatText);
		m_CheatText.SetVisible(false);
		Cheats.ClearCheats();
		// The order here fixes the indices Update relies on: with Chantel there are two pages and
		// the completion page is index 1; otherwise there are eight and it is index 7.
		m_Pages.Add(new MatchMakingPage_NameEntry("specific/textures/match_making/Matching_02_Basic_info"));
		if (!Game.IsChantel())
		{
			m_Pages.Add(new MatchMakingPage_Page1("specific/textures/match_making/Matching_03_RateYourself_pg1"));
			m_Pages.Add(new MatchMakingPage_Page2("specific/textures/match_making/Matching_04_RateYourself_pg2"));
			m_Pages.Add(new MatchMakingPage_Page3("specific/textures/match_making/Matching_05_player_physical"));
			m_Pages.Add(new MatchMakingPage_Page4("specific/textures/match_making/Matching_06_RateYourMate_pg1"));
			m_Pages.Add(new MatchMakingPage_Page5("specific/textures/match_making/Matching_07_RateYourMate_pg2"));
			m_Pages.Add(new MatchMakingPage_Page6("specific/textures/match_making/Matching_08_PartnerPhysical"));
		}
		m_Pages.Add(new MatchMakingPageBase("specific/textures/match_making/Matching_09_Complete"));
		UpdateActivePage();
	}

	public virtual void OnDisable()
	{
		UISystem.Shutdown();
	}
	
	public virtual void UpdateActivePage()
	{
		for (int i = 0; i < m_Pages.length; i++)
		{
			MatchMakingPageBase page = (MatchMakingPageBase)m_Pages[i];
			page.SetEnabled(i == m_CurrentPage);
		}
	}
	
	/// <summary>
	/// A first name matching a cheat enables that cheat, except on the free build, where a notice
	/// is set instead. The name is then cleared and the text shown for 4 seconds. Returning true
	/// keeps this click of Next from advancing the page.
	/// </summary>
	public virtual bool CheckCheatActivation()
	{
		if (Cheats.IsCheat(PlayerAttributes.GetFirstName()))
		{
			SoundFX.PlayAudioClip("audio__fx_cheat_enabled");
			if (!Build.IsFreeVersion())
			{
				Cheats.SetCheat(PlayerAttributes.GetFirstName());
			}
			else
			{
				m_CheatText.SetText("cheat not available on lite version");
			}
			PlayerAttributes.SetFirstName(string.Empty);
			m_CheatTimer = 4;
			return true;
		}
		return false;
	}
	
	public virtual void Update()
	{
		// On the completion page, once 30 frames have passed, each frame either calls
		// LoaderController.UpdateRemoveMusic while MVG music remains or starts girl generation.
		if (Game.IsChantel() && m_CurrentPage == 1 || !Game.IsChantel() && m_CurrentPage == 7)
		{
			m_UpdateCount++;
			if (m_UpdateCount >= 30)
			{
				if (Game.IsMVG() && LoaderController.HasMusic())
				{
					LoaderController.UpdateRemoveMusic();
				}
				else
				{
					StartGirlGeneration();
				}
			}
		}
		// Next stays disabled on the name page until a name is present, which also holds right
		// after a cheat name has been cleared.
		if (m_CurrentPage == 0 && PlayerAttributes.GetFirstName().Length <= 0)
		{
			m_ButtonNext.SetEnabled(false);
		}
		else
		{
			m_ButtonNext.SetEnabled(true);
		}
		if (m_ButtonNext.Clicked())
		{
			if (!CheckCheatActivation())
			{
				GoForward();
				DoUnloadUnusedObjects();
			}
		}
		if (m_ButtonBack.Clicked() || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
		{
			// Back on the first page leaves the scene; an empty name becomes Player before it is
			// passed to Analytics as the user id.
			if (m_CurrentPage == 0)
			{
				if (PlayerAttributes.GetFirstName().Length <= 0)
				{
					PlayerAttributes.SetFirstName("Player");
				}
				Loader.DoLoad(Loader.SCENE_MAINMENU);
				Analytics.SetUserId(PlayerAttributes.GetFirstName());
				return;
			}
			else
			{
				GoBack();
				DoUnloadUnusedObjects();
			}
		}
		if (Game.IsChantel() && m_CurrentPage == 1 || !Game.IsChantel() && m_CurrentPage == 7)
		{
			m_ButtonBack.SetVisible(false);
			m_ButtonNext.SetVisible(false);
		}
		// m_CheatTimer counts down in seconds of frame time, so the notice stays up for about the
		// 4 seconds set when a cheat is entered.
		if (m_CheatTimer > 0)
		{
			m_CheatText.SetVisible(true);
			m_CheatTimer -= UnityEngine.Time.deltaTime;
		}
		else
		{
			m_CheatText.SetVisible(false);
		}
		// The bottom bar is laid out in 1024x768 terms and rescaled every frame, so it follows the
		// current screen size.
		m_Bottom.SetDimensions(Build.RescaleFrom1024x768(new UnityEngine.Rect(0, 936, 768, 262)));
		UISystem.Update();
		CHK.DO(m_CurrentPage < m_Pages.length, "Invalid page index.");
		MatchMakingPageBase page = (MatchMakingPageBase)m_Pages[m_CurrentPage];
		page.Update();
	}
	
	/// <summary>
	/// Stays at page 0 rather than going negative, then re-applies which page is enabled.
	/// </summary>
	public virtual void GoBack()
	{
		if (m_CurrentPage > 0)
		{
			m_CurrentPage--;
		}
		UpdateActivePage();
	}
	
	public virtual void GoForward()
	{
		m_CurrentPage++;
		UpdateActivePage();
	}

	public virtual void OnGUI()
	{
		CHK.DO(m_CurrentPage < m_Pages.length, "Invalid page index.");
		MatchMakingPageBase page = (MatchMakingPageBase)m_Pages[m_CurrentPage];
		page.OnGUI();
	}

	/// <summary>
	/// Forwards pause and resume to Middleware.
	/// </summary>
	public virtual void OnApplicationPause(bool pause)
	{
		if (pause)
		{
			Middleware.OnPause();
		}
		else
		{
			Middleware.OnResume();
		}
	}
	
	public virtual void Main()
	{
	}
}
