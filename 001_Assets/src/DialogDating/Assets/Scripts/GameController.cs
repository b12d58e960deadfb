/*
 * Unity behaviour that runs a dating scene. Its constructor resets the UI and game task state and
 * initialises the game logic controller. Start builds the character, the camera, the UI, the
 * environment, audio and the UI pages, and starts a connection check that repeats. Each frame,
 * Update steps the middleware, the character, touch input, the logic mode, the motor system, the
 * pages, the camera, the UI and music in a fixed order. OnGUI draws the current mode, the HUD and
 * debug overlays, and OnDisable shuts the subsystems down.
 */
using System;
using Priralin;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/////////////////////////////////////////////////////////////////////
//
// GameController.cs
//

#pragma warning disable 0219

[Serializable]
public class GameController : MonoBehaviour
{
	private GirlMotorSystem		m_GirlMotorSystem 	= null;
	private UIPageManager		m_PageManager		= null;
	
	private string url = "http://content.example/upsell.txt";
	/// <summary>
	/// Static so that the modes can reach the character through GetCharacter. It is null before
	/// Start and again after OnDisable.
	/// </summary>
	static Character s_Character = null;

	/// <summary>
	/// Written only by CheckConnection, and false until a download succeeds.
	/// </summary>
	static bool connectionStatus;

	private WWW www;
	///////////////////////////////////////////////////////////////////////////
	//
	//
	//
	
	public GameController()
	{
		UITasks.Reset();
		GameTasks.Reset();
		
		GameLogicController logicController = GameLogicController.Instance();
		logicController.Initialise();
	
		m_PageManager = new UIPageManager();
	}
	
	///////////////////////////////////////////////////////////////////////////
	//
	//
	//
	
	public static Character GetCharacter()
	{
		return s_Character;
	}

	///////////////////////////////////////////////////////////////////////////
	//
	//
	//
	
	public static bool GetConnectionStatus()
	{
		return connectionStatus;
	}
	
	///////////////////////////////////////////////////////////////////////////
	//
	//
	//
	
	public static void ResetStateForNewGame()
	{
		GirlAttributes.InitDefaultDynamic();
		
		MotorTasks.Reset();
		UITasks.Reset();
	}

	///////////////////////////////////////////////////////////////////////////
	//
	//
	//
	
	public virtual void Start()
	{
		Analytics.SetUserId(PlayerAttributes.GetFirstName());
		
		m_GirlMotorSystem = new GirlMotorSystem();
		// The new character is built with the stored outfit index.
		m_GirlMotorSystem.SetCharacter(s_Character = new Character(new CharacterAttributes(), MotorTasks.OutfitIndex));
		PositionCamera.DoPosition();
		
		UISystem.Initialise();
		FreeCamera.Initialise(Camera.main);
		
		Environment.Initialise();
		
		VOPlayer.Initialise();
	    
	    MusicJukebox.Initialise();
	    
		m_PageManager.AddPage(new UIPage_GirlInfo());
		m_PageManager.AddPage(new UIPage_GameOver());
		m_PageManager.AddPage(new UIPage_PlayerEmote());
		m_PageManager.AddPage(new UIPage_MenuBar());
		m_PageManager.AddPage(new UIPage_Heart());
		m_PageManager.AddPage(new UIPage_Activities());
		m_PageManager.AddPage(new UIPage_TalkBubble());
		m_PageManager.AddPage(new UIPage_LevelUp());
		m_PageManager.AddPage(new UIPage_GetFullVersion());
		m_PageManager.AddPage(new UIPage_Achievement());
		m_PageManager.AddPage(new UIPage_Plead());
	
		m_PageManager.Initialise();

		// The request starts here, and CheckConnection waits for it to finish.
		www = new WWW(url);
		StartCoroutine("CheckConnection"); 
	}

	public virtual IEnumerator CheckConnection()
	{
		// Success means that some bytes arrived, and failure means a non-empty error. Either way
		// the coroutine waits 15 seconds and then starts a new request and a new coroutine. If a
		// request finishes with no bytes and no error, the checks stop.
		yield return www;
		
		if(www.isDone && www.bytesDownloaded > 0)
		{
			connectionStatus = true;
			yield return new WaitForSeconds(15);
			www = new WWW(url);
			StartCoroutine("CheckConnection"); 
		}
		else if(!string.IsNullOrEmpty(www.error))
		{
			connectionStatus = false;
			yield return new WaitForSeconds(15);
			www = new WWW(url);
			StartCoroutine("CheckConnection"); 

		}
	

	}

	///////////////////////////////////////////////////////////////////////////
	//
	//
	//

	public virtual void OnDisable()
	{
		Environment.Shutdown();
		if(null != m_PageManager)
			m_PageManager.Shutdown();
		UISystem.Shutdown();
		
		if(null != s_Character)
		{
			s_Character.Shutdown();
			s_Character = null;
		}
		
		MusicJukebox.Shutdown();
	}
	
	///////////////////////////////////////////////////////////////////////////
	//
	//
	//
	
	public virtual void Update()
	{
		Middleware.Update(this);
		
		// In the editor only, a failed lookup of activity 0 means the sheet has not been parsed,
		// so the boot scene is loaded and the frame ends early.
		if(Application.isEditor)
		{
			try
			{
				ActivitySheet.Instance().GetActivityByIndex(0);
			}
			catch(Exception)
			{
				Debug.LogWarning("ActivitySheet not parsed. Loading Boot.");
				Loader.DoLoad(Loader.SCENE_BOOT);
				return;
			}
		}

		if(null != s_Character)
			s_Character.Update();

		TouchDetector.DoUpdate();
		GameLogicController.Instance().Update();
		// The logic mode updates before the motor system, so tasks a mode sets are acted on in the
		// same frame.
		m_GirlMotorSystem.Update();
		
		m_PageManager.Update();
		
		// The free camera is used when interaction is not allowed, and the fixed camera otherwise.
		if(MotorTasks.AllowInteraction == false)
			FreeCamera.Update();		
		else
			FixedCamera.Update();

		UISystem.Update();

		MusicJukebox.Update();
	}
	
	///////////////////////////////////////////////////////////////////////////
	//
	//
	//
	
	public virtual void LateUpdate()
	{
		// LateUpdate runs after every Update in the frame, so head tracking sees this frame's
		// motion.
		HeadTracking.DoUpdate();
	}
	
	///////////////////////////////////////////////////////////////////////////
	//
	//
	//
	
	public virtual void OnGUI()
	{
		GameLogicController.Instance().OnGUI();

		HudSystem.DoGUI();
		
		FPSCount.DoGUI();
		OnScreenDebug.DoGUI();
	}

	///////////////////////////////////////////////////////////////////////////
	//
	//
	//

	public virtual void OnApplicationPause(bool pause)
	{
		// Pause and resume are both passed on to the middleware.
		if(pause)
			Middleware.OnPause();
		else
			Middleware.OnResume();
	}
}
