/*
 * Runs the girl selection screen. It builds the screen's UI once enough GirlAttribTmp components
 * are present and shows one girl's 3D character and attribute text at a time. The player can page
 * through the girls with a sliding animation, or leave for the game, the editor, the store or a
 * fresh generation. Update is a two-state machine: state 0 waits for input while easing the
 * current character to x = 0, and state 1 slides her off screen before LoadGirl swaps in the next
 * one. LoadGirl makes the chosen GirlAttribTmp current, refreshes the text controls and rebuilds
 * the Character at m_GirlInitialXPos.
 */
using UnityEngine;

[System.Serializable]
public class GirlGenerationController : MonoBehaviour
{
	private UIControl_Button m_ButtonNext;
	private UIControl_Button m_ButtonPrevious;
	private UIControl_Button m_ButtonSelect;
	private UIControl_Button m_ButtonRematch;
	private UIControl_Button m_ButtonCustomise;

	private UIControl_Text m_GirlName;
	private UIControl_Text m_GirlNumber;
	private UIControl_Text m_LikesDislikes;
	private UIControl_Text m_AttributesLeft;
	private UIControl_Text m_AttributesRight;

	private UnityScript.Lang.Array m_Gauges;

	/// <summary>
	/// Index of the girl on screen, matched against GirlAttribTmp.HudIndex. It wraps between 0 and
	/// m_TotalCharacters - 1 and is shown 1-based as #1, #2 and so on.
	/// </summary>
	private int m_CurrentGirl;
	private bool m_Initialised;
	private Character m_Character;
	/// <summary>
	/// The side the next girl enters from: -m_GirlOffset after Previous, +m_GirlOffset after Next.
	/// Its negation is where the outgoing girl slides to.
	/// </summary>
	private float m_GirlInitialXPos;
	/// <summary>
	/// 0 means idle and easing the girl to the centre; 1 means sliding the current girl out before
	/// the next one is loaded.
	/// </summary>
	private int m_State;

	/// <summary>
	/// Units per second. At 4, each 3-unit slide out or in takes 0.75 s.
	/// </summary>
	private float m_GirlMovingSpeed = 4.0f;
	private float m_GirlOffset = 3.0f;

	private int m_TotalCharacters;

	/// <summary>
	/// Counts frames so that UglyTintHack is reapplied to the character every 30 frames.
	/// </summary>
	private int m_UglyTintHackCounter;

	/// <summary>
	/// Cleared on each LoadGirl, so the new character's first selection clip starts with Play
	/// rather than CrossFade.
	/// </summary>
	private bool m_WasAnimSet;
	
	
	public virtual void LoadGirl(int index)
	{
		
		GirlAttributes.ResetBoneMods();

		// The matching girl is made current before UpdateControls runs, because UpdateControls
		// reads the text it shows from GirlAttributes.
		Component[] components = gameObject.GetComponents(typeof(GirlAttribTmp));
		foreach(GirlAttribTmp gat in components)
		{
			if(index == gat.HudIndex)
			{
				gat.MakeCurrent();
				break;
			}
		}

		UpdateControls();

		// The previous character is shut down before the new one is built, so only one is on
		// screen.
		if (m_Character != null)
		{
			m_Character.Shutdown();
			m_Character = null;
		}
			
		GirlAttributes.ClearSpreadsheetFlag("pumpkin_mask");

		// These two flags depend on the player's first name and are set just before the new
		// Character is created.
		GirlAttributes.SetUseZVirus (PlayerAttributes.GetFirstName () == "ZombieMaster");
		GirlAttributes.SetVampireEnabled (PlayerAttributes.GetFirstName () == "Dracula");

		m_Character = new Character(new CharacterAttributes(), -1);

		// Turned 180 degrees about y and placed on the entry side. Update then eases her toward x
		// = 0.
		m_Character.GetGameObject().transform.Rotate(new Vector3(0, 180, 0));
		m_Character.GetGameObject().transform.position = new Vector3(this.m_GirlInitialXPos, 0, 0);

		m_Character.UglyTintHack ();

		m_WasAnimSet = false;
	}
	
	public virtual bool Initialise_Internal()
	{
		// Update retries this every frame until at least 5 GirlAttribTmp components exist. Until
		// then nothing is built and false is returned.
		Component[] components = gameObject.GetComponents(typeof(GirlAttribTmp));

		m_TotalCharacters = 0;
		foreach(Component gat in components)
		{
			m_TotalCharacters += 1;	
		}		
		
		if (m_TotalCharacters < 5) return false;
		
		UISystem.Initialise();	

		// Controls are created only on the first successful run. Later calls reuse them and only
		// reload the girl.
		if(m_ButtonNext == null)
		{
			if (!Game.IsChantel())
			{
				UISystem.AddControl(UIControlFactory.Instance().CreateControl("CharacterInfo_Background"));
			}
			m_ButtonNext = (UIControl_Button)UIControlFactory.Instance().CreateControl("CharacterInfo_ButtonNext");
			m_ButtonPrevious = (UIControl_Button)UIControlFactory.Instance().CreateControl("CharacterInfo_ButtonPrevious");
			m_ButtonSelect = (UIControl_Button)UIControlFactory.Instance().CreateControl("CharacterInfo_ButtonSelect");
			m_ButtonRematch = (UIControl_Button)UIControlFactory.Instance().CreateControl("CharacterInfo_ButtonRematch");
			m_GirlName = (UIControl_Text)UIControlFactory.Instance().CreateControl("GirlSelect_GirlName");
			m_GirlNumber = (UIControl_Text)UIControlFactory.Instance().CreateControl("GirlSelect_GirlNumber");
			if (!Game.IsChantel())
			{
				m_LikesDislikes = (UIControl_Text)UIControlFactory.Instance().CreateControl("GirlSelect_LikesDislikes");
			}
			if (!Game.IsChantel())
			{
				m_AttributesLeft = (UIControl_Text)UIControlFactory.Instance().CreateControl("GirlSelect_Attributes_Left");
			}
			if (!Game.IsChantel())
			{
				m_AttributesRight = (UIControl_Text)UIControlFactory.Instance().CreateControl("GirlSelect_Attributes_Right");
			}
			m_ButtonCustomise = (UIControl_Button)UIControlFactory.Instance().CreateControl("CharacterInfo_ButtonCustomise");

			UISystem.AddControl(UIControlFactory.Instance().CreateControl("CharacterInfo_NameBackground"));
			UISystem.AddControl(m_ButtonNext);
			UISystem.AddControl(m_ButtonPrevious);
			UISystem.AddControl(m_ButtonSelect);
			UISystem.AddControl(m_ButtonRematch);
			UISystem.AddControl(m_GirlName);
			UISystem.AddControl(m_GirlNumber);
			UISystem.AddControl(m_LikesDislikes);
			UISystem.AddControl(m_AttributesLeft);
			UISystem.AddControl(m_AttributesRight);
			UISystem.AddControl(m_ButtonCustomise);

			// Gauges exist only outside Chantel mode, matching the guard in UpdateControls.
			if (!Game.IsChantel())
			{
				m_Gauges = UIPage_GirlInfo.CreateGauges();
				for(int i = 0; i < m_Gauges.length; i++)
				{
					UISystem.AddControl((UIControl)m_Gauges[i]);
				}
			}
		}

		GirlAttributes.SetFacialMapping(false);
		LoadGirl(m_CurrentGirl);

		m_Initialised = true;

		return true;
	}

	public virtual void UpdateControls()
	{
		m_GirlName.SetText(GirlAttributes.GetString("Name"));
		m_GirlNumber.SetText("#" + (m_CurrentGirl + 1));
		if (!Game.IsChantel())
		{
			m_LikesDislikes.SetText	(GirlAttributes.GetLikesDislikesString("", false));
		}
		if (!Game.IsChantel())
		{
			m_AttributesLeft.SetText(GirlAttributes.GirlInfoLeftString());
		}
		if (!Game.IsChantel())
		{
			m_AttributesRight.SetText(GirlAttributes.GirlInfoRightString());
		}
		if (!Game.IsChantel())
		{
			UIPage_GirlInfo.UpdateGauges(m_Gauges);
		}
	}

	public virtual void Update()
	{
		m_UglyTintHackCounter++;
		if (m_UglyTintHackCounter == 30)
		{
			if (m_Character != null)
			{
				m_Character.UglyTintHack();
				m_UglyTintHackCounter = 0;
			}
		}

		// Until initialisation succeeds, the rest of Update is skipped, including input handling
		// and UI updates.
		if (!m_Initialised)
		{
			m_Initialised = Initialise_Internal();
			if (m_Initialised == false)
				return;
		}
		float tempPosX;
		switch (m_State)
		{
			case 0:
				// Previous and Next both wrap around the list: stepping back from 0 gives
				// m_TotalCharacters - 1, and stepping forward from the last girl gives 0.
				if (m_ButtonPrevious.ClickedOnce())
				{
					m_GirlInitialXPos = -m_GirlOffset;
					m_CurrentGirl -= 1;
					m_State = 1;
					if (m_CurrentGirl < 0)  m_CurrentGirl = m_TotalCharacters - 1;
				}
				if (m_ButtonNext.ClickedOnce())
				{
					m_GirlInitialXPos = m_GirlOffset;
					m_CurrentGirl += 1;
					m_State = 1;
					if (m_CurrentGirl >= m_TotalCharacters)  m_CurrentGirl = 0;
				}

				// The m_State == 0 checks stop these buttons from acting in a frame where Previous
				// or Next has already started a slide. Each branch returns after starting a scene
				// load, so nothing else in this frame runs.
				if ((m_State == 0) && (m_ButtonRematch.Clicked()))
				{
					Loader.DoLoad(Loader.SCENE_CHARACTERGENERATION, false);
					return;
				}
				else if ((m_State == 0) && (m_ButtonSelect.Clicked()))
				{
					// Resets game state and updates the dating stats for the chosen girl. Each
					// hair-colour streak grows when her HairColor matches its check and is cleared
					// otherwise.
					GameController.ResetStateForNewGame();
					LoaderBackgroundImage.SetUseSpecificNextTime();
					Loader.DoLoad(Loader.SCENE_GAME);

					Stats.AddGirlDated();

					if (GirlAttributes.GetInt("HairColor") == HairColour.Blond)
						Stats.AddBlondeInARow();
					else
						Stats.ClearBlondesInARow();
					if (GirlAttributes.GetInt("HairColor") == HairColour.Black)
						Stats.AddBrunetteInARow();
					else
						Stats.ClearBrunettesInARow();
					if (GirlAttributes.GetInt("HairColor") == HairColour.Brown)
						Stats.AddRedHairInARow();
					else
						Stats.ClearRedHairInARow();
					return;
				}
				else if ((m_State == 0) && (m_ButtonCustomise.Clicked()))
				{
					// Free builds send the customise button to the store instead of the editor.
					if (!Build.IsFreeVersion())
					{
						GameController.ResetStateForNewGame();
						LoaderBackgroundImage.SetUseSpecificNextTime();
						Loader.DoLoad(Loader.SCENE_CHARACTEREDITOR);
					}
					else
					{
						Loader.DoLoad(Loader.SCENE_STORE);
					}
					return;
				}

				if (m_Character != null)
				{
					// Eases the incoming girl toward x = 0 at m_GirlMovingSpeed and stops once she
					// is within 0.01. For example, after Next she starts at 3 and moves left, and
					// a step that crosses 0 is snapped to exactly 0.
					if (Mathf.Abs(m_Character.GetGameObject().transform.position.x) > 0.01f)
					{
						if (m_Character.GetGameObject().transform.position.x > 0)
						{
							tempPosX = m_Character.GetGameObject().transform.position.x - m_GirlMovingSpeed * Time.deltaTime; 
							m_Character.GetGameObject().transform.position = new Vector3(tempPosX,
						                                                              m_Character.GetGameObject().transform.position.y,
						                                                              m_Character.GetGameObject().transform.position.z);
						} else {
							tempPosX = m_Character.GetGameObject().transform.position.x + m_GirlMovingSpeed * Time.deltaTime; 
							m_Character.GetGameObject().transform.position = new Vector3(tempPosX,
						                                                              m_Character.GetGameObject().transform.position.y,
						                                                              m_Character.GetGameObject().transform.position.z);
						}

						if ((m_GirlInitialXPos < 0) && (m_Character.GetGameObject().transform.position.x > 0)) {
							m_Character.GetGameObject().transform.position = new Vector3(0,
							                                                             m_Character.GetGameObject().transform.position.y,
							                                                             m_Character.GetGameObject().transform.position.z);
						}

						if ((m_GirlInitialXPos > 0) && (m_Character.GetGameObject().transform.position.x < 0)) {
							m_Character.GetGameObject().transform.position = new Vector3(0,
							                                                             m_Character.GetGameObject().transform.position.y,
							                                                             m_Character.GetGameObject().transform.position.z);
						}
					}
				}
				break;
			case 1:
				// The outgoing girl slides to the side opposite the new girl's entry side. After
				// Next (+3), she leaves toward -3.
				var targetX =  -m_GirlInitialXPos;
				// Exact comparison works here because an overshooting step is snapped to targetX
				// below, so on the next frame the else branch runs.
				if ((m_Character != null) && (Mathf.Abs(m_Character.GetGameObject().transform.position.x - targetX) > 0))
				{
					if (m_Character.GetGameObject().transform.position.x > targetX)
					{
						tempPosX = m_Character.GetGameObject().transform.position.x - m_GirlMovingSpeed * Time.deltaTime; 
						m_Character.GetGameObject().transform.position = new Vector3(tempPosX,
					                                                              m_Character.GetGameObject().transform.position.y,
					                                                              m_Character.GetGameObject().transform.position.z);
					} else {
						tempPosX = m_Character.GetGameObject().transform.position.x + m_GirlMovingSpeed * Time.deltaTime; 
						m_Character.GetGameObject().transform.position = new Vector3(tempPosX,
					                                                              m_Character.GetGameObject().transform.position.y,
					                                                              m_Character.GetGameObject().transform.position.z);
					}

					var dist = m_Character.GetGameObject().transform.position.x - targetX;

					if ((m_GirlInitialXPos < 0 && dist > 0) || (m_GirlInitialXPos > 0 && dist < 0)) {
						m_Character.GetGameObject().transform.position = new Vector3(targetX,
						                                                             m_Character.GetGameObject().transform.position.y,
						                                                             m_Character.GetGameObject().transform.position.z);
					}
				} else {
					// Once the old girl reaches the edge, the new one is loaded at
					// m_GirlInitialXPos and state 0 eases her in.
					LoadGirl(m_CurrentGirl);
					m_State = 0;
				}
				break;
		}

		// Runs after the state switch, including on the frame when LoadGirl has just created a new
		// character.
		SetRandomSelectAnim(m_Character);

		if (m_Character != null)
			m_Character.Update();

		UISystem.Update();	
	}
	
	/// <summary>
	/// Leaving the scene shuts the UI system down and clears the jukebox flag.
	/// </summary>
	public virtual void OnDisable() {
		MusicJukebox.ClearPlayedInitialMusic ();
		UISystem.Shutdown();	
	}	
	
	public virtual void SetRandomSelectAnim(Character character)
	{
		GameObject characterObject = character.GetGameObject();
		
		UnityScript.Lang.Array selectAnims = new UnityScript.Lang.Array();
		selectAnims.Add("selection_00");
		selectAnims.Add("selection_01");
		selectAnims.Add("selection_02");
		selectAnims.Add("selection_03");
		
		for (int i = 0; i < selectAnims.length; i++)
		{
			// Returns while any selection clip is still within its length. With ClampForever set
			// below, a clip that has ended stays on its last frame, so the time check, not
			// IsPlaying, decides when the next clip is picked.
			if (characterObject.animation.IsPlaying((string)selectAnims[i]))
			{
				float time = characterObject.animation[(string)selectAnims[i]].time;
				if (time < characterObject.animation[(string)selectAnims[i]].clip.length)
					return;
			}
		}
		
		// The int overload of Random.Range excludes the upper bound, so any one of the four clips
		// can be picked.
		int animID = Random.Range(0, selectAnims.length);
		string animName = (string)selectAnims[animID];
		
		// A character's first clip starts with Play; later ones cross-fade from the previous clip.
		if (m_WasAnimSet)
			characterObject.animation.CrossFade(animName);
		else {
			characterObject.animation.Play(animName);
			m_WasAnimSet = true;
		}

		// Time is reset so that a clip picked again restarts from its beginning.
		characterObject.animation[animName].time = 0;
		characterObject.animation.wrapMode = WrapMode.ClampForever;

		characterObject.animation.Sample();//in case the character is idle....
	}	
}
