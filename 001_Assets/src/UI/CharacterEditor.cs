/*
 * Drives the character editor scene. Start builds the character, initialises the camera and UI,
 * registers the Basic and Photo modes on a state machine and enters Basic. Each frame updates the
 * character, camera, state machine and UI in that order. OnGUI shows a name field only in Basic
 * mode.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class CharacterEditor : MonoBehaviour
{
	[Serializable]
	public enum CharacterEditorState
	{
		Basic = 0,
		Photo = 1,
	}

	public Character m_Character;
	public CharacterEditorCamera m_EditorCamera;
	public SimpleStateMachine m_StateMachine;

	public CharacterEditor()
	{
		m_EditorCamera = new CharacterEditorCamera();
		m_StateMachine = new SimpleStateMachine();
	}

	/// <summary>
	/// Static and not serialised, it defaults to Loader.SCENE_GAME.
	/// </summary>
	[NonSerialized]
	public static int s_NextLevel = Loader.SCENE_GAME;

	/// <summary>
	/// First copies each part's mesh index onto its linked part (BodyPartLink_i above -1), so
	/// linked parts match. It then builds a new Character with outfit -1 playing "selection_00"
	/// when none exists or forceRecreate is set. Otherwise it refreshes skins and tint in place.
	/// </summary>
	public virtual void ReloadCharacter(bool forceRecreate)
	{
		for(int i = 0; i < Config.GetInt("BodyPartCount"); i++)
		{
			int linkedPart = Config.GetInt("BodyPartLink_" + i);
			if(linkedPart > -1)
			{
				GirlAttributes.SetMeshIndex(linkedPart, GirlAttributes.GetMeshIndex(i));
			}
		}
		if(RuntimeServices.EqualityOperator(m_Character, null) || forceRecreate)
		{
			m_Character = new Character(new CharacterAttributes(), -1);
			m_Character.SetAnim("selection_00", false);
		}
		else
		{
			m_Character.UpdateSkins();
			m_Character.UglyTintHack();
		}
	}

	public new virtual void Start()
	{
		BootController.EnsureConfigIsLoaded();
		// The flag is cleared before the character is built, so MeshNameFilter_PumpkinMask applies
		// no override.
		GirlAttributes.ClearSpreadsheetFlag("pumpkin_mask");
		ReloadCharacter(true);
		CharacterEditorCamera.Initialise();
		UISystem.Initialise();
		// This replaces the machine made in the constructor. Each mode gets a reference to this
		// editor before Initialise.
		m_StateMachine = new SimpleStateMachine();
		CharacterEditorMode_Basic basic = new CharacterEditorMode_Basic();
		basic.editor = this;
		basic.Initialise();
		m_StateMachine.RegisterState(s => basic.OnStart(), s => basic.OnEnd(), basic.Update, (int)CharacterEditorState.Basic);
		CharacterEditorMode_Photo photo = new CharacterEditorMode_Photo();
		photo.editor = this;
		photo.Initialise();
		m_StateMachine.RegisterState(s => photo.OnStart(), s => photo.OnEnd(), photo.Update, (int)CharacterEditorState.Photo);
		m_StateMachine.SetState((int)CharacterEditorState.Basic);
		Analytics.LogEvent("characterEditor", "visit", "visit");
	}

	public new virtual void Update()
	{
		if(!RuntimeServices.EqualityOperator(m_Character, null))
		{
			m_Character.Update();
		}
		CharacterEditorCamera.Update();
		m_StateMachine.Update();
		UISystem.Update();
	}

	public new virtual void OnDisable()
	{
		UISystem.Shutdown();
		CharacterColourSelector.ReleaseMemory();
	}

	public new virtual void OnGUI()
	{
		if(m_StateMachine.GetStateId() == (int)CharacterEditorState.Basic)
		{
			Rect rect = new Rect(10, 10, 100, 30);
			if(Build.IsHighDensityScreen())
			{
				rect = new Rect(20, 20, 200, 60);
			}
			// Edits go straight back to GirlAttributes, capped at 15 characters. The rect doubles
			// on high-density screens.
			GirlAttributes.SetString("Name", GUI.TextField(rect, GirlAttributes.GetString("Name"), 15));
		}
	}

	public new virtual void OnApplicationPause(bool pause)
	{
		if(pause)
		{
			Middleware.OnPause();
		}
		else
		{
			Middleware.OnResume();
		}
	}
}
