/*
 * Runs the character editor's photo step, where the player picks an image and fits it onto the
 * character's face with touch gestures. Initialise builds the controls once and stores them away.
 * OnStart puts them back, subscribes to the image picker events and either reloads the saved photo
 * or asks for a new one. Each frame, Update polls the WWW load started by StartLoadingImage, then
 * turns button clicks, drags, pinches and twists into facial mapping offset, scale and rotation
 * for the photo material. OnEnd stores the controls again and restores the camera and character.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class CharacterEditorMode_Photo
{
	public  CharacterEditor editor;
	
	public  virtual  void  Initialise()
	{
		m_DoneButton = ((UIControl_Button)(UIControlFactory.Instance().CreateControl("Editor_Done_Button")));
		m_BreakButton = ((UIControl_Button)(UIControlFactory.Instance().CreateControl("Editor_Break_Button")));
		m_RemoveButton = ((UIControl_Button)(UIControlFactory.Instance().CreateControl("Editor_RemovePhoto_Button")));
		m_NewPhotoButton = ((UIControl_Button)(UIControlFactory.Instance().CreateControl("Editor_NewPhoto_Button")));
		m_ResetPhotoButton = ((UIControl_Button)(UIControlFactory.Instance().CreateControl("Editor_ResetPhoto_Button")));
		m_PhotoFrame = ((UIControl_TextureRegion)(UIControlFactory.Instance().CreateControl("FaceMapping_Frame_Image")));
		m_Photo = ((UIControl_TextureRegion)(UIControlFactory.Instance().CreateControl("FaceMapping_Photo")));
		// Half-transparent white tint on the control; UpdateTextureMatrix later sets the
		// material's _Color to opaque white.
		m_Photo.color = new Color(1f, 1f, 1f, 0.5f);
		UISystem.AddControl(m_DoneButton);
		UISystem.AddControl(m_RemoveButton);
		UISystem.AddControl(m_NewPhotoButton);
		UISystem.AddControl(m_ResetPhotoButton);
		UISystem.AddControl(m_PhotoFrame);
		UISystem.AddControl(m_Photo);
		UIControl control = UIControlFactory.Instance().CreateControl("FaceMapping_Background");
		UISystem.AddControl(control);
		// Snapshot and clear, so the controls stay out of UISystem until OnStart; Initialise must
		// therefore run before the first OnStart.
		SaveAndRemoveUI();
	}
	

	private  void  SaveAndRemoveUI()
	{
		// Captures every control UISystem holds at this moment, not only those made by Initialise,
		// then empties the system.
		m_AllControls = UISystem.GetAllControls();
		UISystem.RemoveAllControls();
	}
	
	public  virtual  void  OnStart()
	{
		UISystem.AddControls(m_AllControls);
		CharacterEditorCamera.allowMovement = false;
		CharacterEditorCamera.SaveTargets();
		CharacterEditorCamera.SetTargetPosition(CharacterEditorCamera.POS_FACE, false);
		GirlAttributes.SetFacialMapping(true);
		// Places the character's object at x = 100000; OnEnd moves it back to the origin.
		editor.m_Character.GetGameObject().transform.position = new Vector3(100000f, 0f, 0f);
		// Sets the input's previous touch count to 0, so the first PreUpdate with a touch down
		// re-seeds the stored positions.
		m_Input.OnStart();
		m_Photo.SetVisible(false);
		// Removing before adding keeps one subscription per handler even if OnStart runs twice
		// without OnEnd.
		EtceteraManager.imagePickerChoseImageEvent -= new System.Action<string>(this.PictureChosenByUser);
		EtceteraManager.imagePickerCancelledEvent -= new System.Action(this.PicturePickingCancelled);
		EtceteraManager.imagePickerChoseImageEvent += new System.Action<string>(this.PictureChosenByUser);
		EtceteraManager.imagePickerCancelledEvent += new System.Action(this.PicturePickingCancelled);
		if (PlayerPrefs.HasKey("game_facialmappingtexture_path"))
		{
			StartLoadingImage();
		}
		else
		{
			RequestNewPhoto();
		}
	}
	
	public  virtual  void  OnEnd()
	{
		SaveAndRemoveUI();
		CharacterEditorCamera.RestoreTargets();
		CharacterEditorCamera.StartInterpolating();
		editor.m_Character.GetGameObject().transform.position = new Vector3(0f, 0f, 0f);
		EtceteraManager.imagePickerChoseImageEvent -= new System.Action<string>(this.PictureChosenByUser);
		EtceteraManager.imagePickerCancelledEvent -= new System.Action(this.PicturePickingCancelled);
	}
	

	/// <summary>
	/// Does nothing when the photo control has no group material.
	/// </summary>
	public  virtual  void  UpdateTextureMatrix()
	{
		Material controlGroupMaterial = m_Photo.GetControlGroupMaterial();
		
		if (controlGroupMaterial != null)
		{
			Matrix4x4 texMatrix = editor.m_Character.FacialMappingMatrix();
			controlGroupMaterial.SetMatrix("_TextureMatrix", texMatrix);
			controlGroupMaterial.SetColor("_Color", new Color(1f, 1f, 1f, 1f));
		}
	}
	

	/// <summary>
	/// Stores the path first, then rejects an image with a zero or negative size by reloading the
	/// character and returning to the Basic state.
	/// </summary>
	public  virtual  void  PictureChosenByUser( string imagePath )
	{
		PlayerPrefs.SetString("game_facialmappingtexture_path", imagePath);
		float maxSize = 1024f;
		Vector2 originalSize = EtceteraBinding.getImageSize(imagePath);
		
		if ((originalSize.x <= 0) || (!(originalSize.y > 0)))
		{
			editor.ReloadCharacter(false);
			editor.m_StateMachine.SetState((int)CharacterEditor.CharacterEditorState.Basic);
		}
		else
		{
			// Scales both sides to fit 1024 and keeps the aspect ratio: 2048x1536 becomes
			// 1024x768, and 1000x3000 becomes about 341x1024. Smaller images are not enlarged.
			if (!(originalSize.x <= maxSize))
			{
				float ratio = maxSize / originalSize.x;
				originalSize *= ratio;
			}
			
			if (!(originalSize.y <= maxSize))
			{
				float ratio = maxSize / originalSize.y;
				originalSize *= ratio;
			}
			
			EtceteraBinding.resizeImageAtPath(imagePath, originalSize.x, originalSize.y);
			GirlAttributes.ResetFacialMappingParams();
			StartLoadingImage();
		}
	}
	

	public  virtual  void  StartLoadingImage()
	{
		// The photo stays hidden until UpdateLoadPicture applies the loaded texture.
		string imageURI = RuntimeServices.op_Addition("file://", PlayerPrefs.GetString("game_facialmappingtexture_path"));
		Debug.Log(RuntimeServices.op_Addition("Starting World Wide Web: ", imageURI));
		m_ImageLoader = new WWW(imageURI);
		m_Photo.SetVisible(false);
	}
	

	/// <summary>
	/// Returns true while nothing is loading, while the load runs and after the texture is applied.
	/// Returns false on an error, a null texture or a missing material, and clears the loader each
	/// time.
	/// </summary>
	public  virtual   bool UpdateLoadPicture()
	{
		if (RuntimeServices.EqualityOperator(m_ImageLoader, null) || !m_ImageLoader.isDone)
		{
			return true;
		}
		
		if (m_ImageLoader.error != null)
		{
			Debug.Log(RuntimeServices.op_Addition("WWW Error loading image: ", m_ImageLoader.error));
		}
		else if ((m_ImageLoader.texture != null))
		{
			Material material = m_Photo.GetControlGroupMaterial();
			if ((material != null))
			{
				material.mainTexture = m_ImageLoader.texture;
				m_Photo.SetVisible(true);
				// Clearing the loader stops the texture from being applied again on later frames.
				m_ImageLoader = null;
				return true;
			}
			Debug.LogError("Unable to find control group material.");
		}
		Debug.LogError("Error loading facial mapping image.");
		m_ImageLoader = null;
		return false;
	}
	

	public  virtual  void  PicturePickingCancelled()
	{
		Debug.Log("PicturePickingCancelled()");
		GirlAttributes.SetFacialMapping(false);
		editor.ReloadCharacter(false);
		editor.m_StateMachine.SetState((int)CharacterEditor.CharacterEditorState.Basic);
	}
	

	/// <summary>
	/// The picker's answer arrives through PictureChosenByUser or PicturePickingCancelled.
	/// </summary>
	public  virtual  void  RequestNewPhoto()
	{
		GirlAttributes.SetFacialMapping(true);
		EtceteraBinding.promptForPhoto(1f, PhotoPromptType.CameraAndAlbum);
	}
	

	public  virtual  void  Update()
	{
		// A failed load drops the saved path, so the next OnStart asks for a new photo instead of
		// retrying.
		if (!UpdateLoadPicture())
		{ 
			PlayerPrefs.DeleteKey("game_facialmappingtexture_path");
			PicturePickingCancelled();
		}
		else
		{
			// PreUpdate must come before any delta is read and PostUpdate after, because deltas
			// are measured against the positions these store.
			m_Input.PreUpdate();
			
			// Done keeps the mapping and Remove turns it off; both leave this mode, so no gesture
			// runs that frame.
			if (!RuntimeServices.EqualityOperator(m_DoneButton, null) && m_DoneButton.Clicked())
			{
				editor.ReloadCharacter(false);
				editor.m_StateMachine.SetState((int)CharacterEditor.CharacterEditorState.Basic);
			}
			else if (!RuntimeServices.EqualityOperator(m_RemoveButton, null) && m_RemoveButton.Clicked())
			{
				GirlAttributes.SetFacialMapping(false);
				editor.ReloadCharacter(false);
				editor.m_StateMachine.SetState((int)CharacterEditor.CharacterEditorState.Basic);
			}
			else
			{
				if (!RuntimeServices.EqualityOperator(m_NewPhotoButton, null) && m_NewPhotoButton.Clicked())
				{
					RequestNewPhoto();
				}
				if (!RuntimeServices.EqualityOperator(m_ResetPhotoButton, null) && m_ResetPhotoButton.Clicked())
				{
					GirlAttributes.ResetFacialMappingParams();
					editor.ReloadCharacter(false);
				}
				if (!RuntimeServices.EqualityOperator(m_BreakButton, null) && m_BreakButton.Clicked())
				{
					PlayerPrefs.SetString("game_facialmappingtexture_path", RuntimeServices.op_Addition(PlayerPrefs.GetString("game_facialmappingtexture_path"), "xxxx"));
				}
				
				// While a HUD button is held, gestures are skipped, but PostUpdate still stores
				// positions so no jump follows.
				if (UITasks.HudButtonDown)
				{
					m_Input.PostUpdate();
				}
				else
				{
					// A one-finger drag pans, except on the frame after two or more touches.
					// Deltas of 0.001 squared pixels or less are ignored.
					if (((m_Input.TouchCount() == 1) && (m_PrevTouchCount < 2)))
					{
						Vector2 diff = m_Input.GetDeltaTouch(0);
						
						if (!(diff.sqrMagnitude <= 0.001f))
						{
							GirlAttributes.SetFacialMappingOffset(GirlAttributes.GetFacialMappingOffset() - (diff * 0.00035f));
						}
					}
					
					// GetDeltaTwo returns a direction of length at most 1, so a two-finger pan
					// moves the offset by at most 0.0005 per frame.
					if ((m_Input.TouchCount() >= 2))
					{
						Vector2 diff = m_Input.GetDeltaTwo();
						
						if (!(diff.sqrMagnitude <= 0.001f))
						{
							GirlAttributes.SetFacialMappingOffset(GirlAttributes.GetFacialMappingOffset() - (diff * 0.0005f));
						}
					}
					
					// The pinch delta is the old span minus the new one per axis: spreading from
					// (100, 50) to (120, 50) gives (-20, 0) and lowers scale.x by 0.01.
					if ((m_Input.TouchCount() == 2))
					{
						Vector2 diff = m_Input.GetDeltaDistTouch01();
						
						if (!(diff.sqrMagnitude <= 0.001f))
						{
							GirlAttributes.SetFacialMappingScale(GirlAttributes.GetFacialMappingScale() + (diff * 0.0005f));
						}
					}
					
					if ((m_Input.TouchCount() == 2))
					{
						GirlAttributes.SetFacialMappingRotation(GirlAttributes.GetFacialMappingRotation() + m_Input.GetDeltaAngleTouch01());
					}
					
					UpdateTextureMatrix();
					// Kept for the next frame's one-finger check; separate from MultiTouchInput's
					// own count.
					m_PrevTouchCount = m_Input.TouchCount();
					m_Input.PostUpdate();
				}
			}
		}
	}
	

	/// <summary>
	/// Holds the controls between OnEnd and OnStart, while they are out of UISystem.
	/// </summary>
	private UnityScript.Lang.Array m_AllControls;
	
	private  UIControl_Button m_DoneButton;
	
	private  UIControl_Button m_BreakButton;
	
	private  UIControl_Button m_RemoveButton;
	
	private  UIControl_Button m_NewPhotoButton;
	
	private  UIControl_Button m_ResetPhotoButton;
	
	private  UIControl_TextureRegion m_PhotoFrame;
	
	private  UIControl_TextureRegion m_Photo;
	
	private  int m_PrevTouchCount;
	
	private  MultiTouchInput m_Input;
	
	/// <summary>
	/// Pending image load; null when nothing is loading.
	/// </summary>
	private  WWW m_ImageLoader;
	
	public CharacterEditorMode_Photo()
	{
		m_AllControls = new UnityScript.Lang.Array();
		m_Input = new MultiTouchInput();
	}
}
