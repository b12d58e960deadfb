/*
 * Builds and drives one on-screen character from a shared meshes prefab. Init instantiates that
 * prefab and enables only the skinned meshes that GetMeshName and the mesh-name filters pick for
 * each body part. It then adds capsule colliders to five bones, tints materials from
 * GirlAttributes colours and applies config-driven bone modifications. Update, when called
 * repeatedly, re-runs tinting for a counted number of calls after UglyTintHack; otherwise it polls
 * a pending facial-mapping image load, and it refreshes the facial-mapping matrix and UVs while a
 * dirty counter is above zero. Hit tests map screen rays or screen-space lines against the bone
 * colliders to a region number, and static fields cache the prefab name list and the loaded meshes
 * prefab for all instances.
 */
using System;
using UnityScript.Lang;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using Priralin;

[System.Serializable]
public class Character
{
	private CharacterAttributes m_Attributes = null;
	private GameObject m_GameObject = null;

	/// <summary>
	/// -1 means no outfit: GetMeshName then builds every part from per-part mesh indices, while any
	/// other value makes parts 2 to 7 use "L_" outfit meshes and makes TintMesh pick the clothes
	/// colour for most tint types.
	/// </summary>
	private int m_OutfitIndex = -1;
	/// <summary>
	/// Number of Update calls that still re-run DoTinting; while it is above zero, Update does not
	/// poll the face image loader.
	/// </summary>
	private int m_UglyTintHack = 0;
	/// <summary>
	/// Becomes true after the first UpdateBoneModifications; from then on ApplyBoneModifications
	/// only processes objects that already carry a CharacterBoneMod.
	/// </summary>
	private bool m_BonesInitialised = false;
	/// <summary>
	/// Head material created by TintMesh when facial mapping is on; UpdateFacialMappingPicture
	/// writes the face texture into it, and the facial-mapping updates do nothing while it is null.
	/// </summary>
	private Material m_FacialMappingMat = null;
	
	/// <summary>
	/// Countdown of Update calls that still run UpdateFacialMapping; SetFacialMappingDirty sets it
	/// to 2, so the refresh runs on the next two Update calls.
	/// </summary>
	private int m_FacialMappingDirty = 2;
	/// <summary>
	/// Pending image load started by LoadFacialMappingTexture and cleared once
	/// UpdateFacialMappingPicture sees it finished.
	/// </summary>
	private WWW m_ImageLoader = null;
	
	/// <summary>
	/// Stays false until the first SetAnim, which forces that first animation to Play rather than
	/// CrossFade.
	/// </summary>
	public bool m_WasAnimSet = false;

	/// <summary>
	/// Filters in the order Init adds them; GetMeshName returns the first non-null override, and
	/// UpdateSkins passes the valid-name list through each filter in turn.
	/// </summary>
	public UnityScript.Lang.Array m_MeshNameFilters;
	
	[System.NonSerialized]
	public static UnityScript.Lang.Array s_AllPrefabs = null;

	[System.NonSerialized]
	public static UnityEngine.Object s_Meshes = null;
	/// <summary>
	/// Counts how often the tint countdown reaches zero; on the fifth time it resets and unused
	/// assets are unloaded.
	/// </summary>
	public int DoUnload = 0;
	
	public Character( CharacterAttributes attributes, int outfitIndex )
	{
		Init( attributes, outfitIndex );
	}
	
	static Character()
	{
	}
	
	  /// <summary>
	  /// Reads keys prefab_0, prefab_1 and so on, stopping at the first missing index, so a gap
	  /// ends the list: keys prefab_0, prefab_1 and prefab_3 give two names. The first result is
	  /// cached and every later call returns the same array.
	  /// </summary>
	  public static UnityScript.Lang.Array GetAllPrefabNames()
	  {
		if ( s_AllPrefabs == null )
		{
		  UnityScript.Lang.Array names = new UnityScript.Lang.Array();
		  ConfigFileContents fc = ConfigFileParser.ParseTextResource("specific/meshes/Prefabs/AllPrefabs");

		  int i = 0;
		  while (fc.ContainsKey(RuntimeServices.op_Addition("prefab_", i)))
		  {
			string prefabDesc = fc.GetString(RuntimeServices.op_Addition("prefab_", i));
			names.Add(prefabDesc);
			i++;
		  }

		  s_AllPrefabs = names;
		}

		return s_AllPrefabs;
	  }

	  /// <summary>
	  /// Destroys this instance's object and drops its references; the static caches and any
	  /// pending image loader are left as they are.
	  /// </summary>
	  public virtual void  Shutdown()
	  {
		UnityEngine.Object.Destroy(m_GameObject);
		m_GameObject = null;
		m_Attributes = null;
		m_BonesInitialised = false;
		m_FacialMappingMat = null;
		this.SetFacialMappingDirty();
	  }
	  
	  /// <summary>
	  /// Loads the shared meshes prefab on the first call only and logs how long the load took.
	  /// </summary>
	  public virtual UnityEngine.Object GetMeshesObject()
	  {
		if (s_Meshes == null)
		{
		  float time = Time.realtimeSinceStartup;
		  s_Meshes = Resources.Load("specific/meshes/Meshes_Prefab");
		  time = Time.realtimeSinceStartup - time;
		  Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition("specific/meshes/Meshes loaded in ", time), " seconds"));
		}

		return s_Meshes;
	  }

	  protected virtual void  Init(CharacterAttributes attributes, int outfitIndex )
	  {
		// Checks that attributes is not null.
		CHK.DO(!RuntimeServices.EqualityOperator(attributes, null));
		// The filters must exist before UpdateSkins, because GetMeshName consults them for every
		// body part.
		m_MeshNameFilters = new UnityScript.Lang.Array();
		m_MeshNameFilters.Add(new MeshNameFilter_Vampire(this));
		m_MeshNameFilters.Add(new MeshNameFilter_Cop(this));
		m_MeshNameFilters.Add(new MeshNameFilter_PumpkinMask(this));
		m_MeshNameFilters.Add(new MeshNameFilter_Soldier(this));
		m_MeshNameFilters.Add(new MeshNameFilter_Fireman(this));
		m_MeshNameFilters.Add(new MeshNameFilter_Cowboy(this));

		m_Attributes = attributes;
		m_OutfitIndex = outfitIndex;
		
		UnityEngine.Object prefab = GetMeshesObject();

		Debug.Log("Instantiating meshesObject");
		// Every character clones the same cached prefab.
		m_GameObject = ((GameObject)(UnityEngine.Object.Instantiate(prefab)));
		Debug.Log("meshesObject instantiated");
		
		if ((m_GameObject == null))
		{
		  Debug.Log("Failed creating character object.");
		} else {
		  m_WasAnimSet = false;
		  m_GameObject.transform.localScale = new Vector3(10, 10, 10);
		  
		  // Order matters: meshes are enabled first, colliders go onto the bones, and then
		  // TintMesh can create m_FacialMappingMat, which UpdateFacialMapping needs.
		  // GameObject.Find in these steps searches the whole scene by name, not only this
		  // instance.
		  UpdateSkins();
		  this.CreateColliders();
		  DoTinting();
		  this.UpdateBoneModifications();
		  this.UpdateFacialMapping();
		  SetFacialMappingDirty();
		}
	  }
	  
	  public virtual CharacterAttributes Attributes()
	  {
		return m_Attributes;
	  }
	  
	  public virtual void  SetFacialMappingDirty()
	  {
		m_FacialMappingDirty = 2;
	  }
	  
	  /// <summary>
	  /// Resetting before applying keeps repeated calls from stacking modifications on top of
	  /// earlier ones.
	  /// </summary>
	  public virtual void  UpdateBoneModifications()
	  {
		this.ResetBoneModifications(m_GameObject);
		this.ApplyBoneModifications(m_GameObject);
		m_BonesInitialised = true;
		this.SetFacialMappingDirty();
	  }
	  
	  /// <summary>
	  /// Queues exactly one DoTinting call for the next Update.
	  /// </summary>
	  public virtual void  UglyTintHack()
	  {
		m_UglyTintHack = 1;
	  }
	  
	  /// <summary>
	  /// Example: after UglyTintHack the next Update tints and drops the counter from 1 to 0,
	  /// adding one to DoUnload; the fifth such completion unloads unused assets. Later Updates
	  /// poll the face image instead. Separately, each call with the dirty counter above zero
	  /// refreshes facial mapping, so two calls follow any SetFacialMappingDirty.
	  /// </summary>
	  public virtual void Update()
	  {
		if (m_UglyTintHack > 0)
		{
		  DoTinting();
		  m_UglyTintHack--;
		  
		  if (m_UglyTintHack == 0)
		  {
			DoUnload++;
			if (DoUnload == 5)
			{
			  DoUnload = 0;
			  UnityEngine.Resources.UnloadUnusedAssets();
			}
		  }
		} else
		{
		  UpdateFacialMappingPicture();
		}

		if (m_FacialMappingDirty > 0)
		{
		  UpdateFacialMapping();
		  m_FacialMappingDirty--;
		}

		// These AddTo calls run on every Update while the game-mode checks hold.
		if (Game.IsMVG())
		{
		  BreastPhysics.AddTo("B_Chest/B_Boob_L");
		  BreastPhysics.AddTo("B_Chest/B_Boob_R");
		}
		
		if (Game.IsMelnotra())
		{
		  DimpleController.AddTo("B_dimples");
		}
	  }
	  
	  public virtual Transform GetTransform()
	  {
		return m_GameObject.transform;
	  }
	  
	  public virtual UnityEngine.GameObject GetGameObject()
	  {
		return m_GameObject;
	  }
	  
	/// <summary>
	/// Enables at most one eye mesh, according to b, and disables the rest, with priority vampire,
	/// then zombie virus, then Melnotra with a non-white eye colour, then the default Eyes_00. If
	/// Eyes_00, Eyes_01 or Eyes_02 is missing (or Eyes_03 in Melnotra mode), it only logs and
	/// changes no renderer.
	/// </summary>
	private void ShowEyes( bool b )
	{
		var eyes = GameObject.Find( "Eyes_00" );
		var eyes_zombie = GameObject.Find( "Eyes_01" );
		var eyes_vamp = GameObject.Find( "Eyes_02" );
		var eyes_melnotra = GameObject.Find( "Eyes_03" );
		if ( eyes == null )
			Debug.LogError( "Eyes_00 not found!" );
		else if ( eyes_zombie == null )
			Debug.LogError( "Eyes_01 (Zombie?)  not found!" );
		else if ( eyes_vamp == null )
			Debug.LogError( "Eyes_02 (Vampire?) not found!" );
		else if ( Game.IsMelnotra() && eyes_melnotra == null )
			Debug.LogError( "Eyes_03 (Melnotra?) not found!" );
		else if ( GirlAttributes.GetVampireEnabled() )
		{
			eyes.renderer.enabled = false;
			eyes_zombie.renderer.enabled = false;
			eyes_vamp.renderer.enabled = b;
			if ( eyes_melnotra != null )
				eyes_melnotra.renderer.enabled = false;
		}
		else if ( GirlAttributes.GetUseZVirus() )
		{
			eyes.renderer.enabled = false;
			eyes_zombie.renderer.enabled = b;
			eyes_vamp.renderer.enabled = false;
			if ( eyes_melnotra != null )
				eyes_melnotra.renderer.enabled = false;
		}
		else if ( Game.IsMelnotra() && GirlAttributes.GetEyesColour() != Color.white )
		{
			eyes.renderer.enabled = false;
			eyes_zombie.renderer.enabled = false;
			eyes_vamp.renderer.enabled = false;
			if ( eyes_melnotra != null )
			{
				eyes_melnotra.renderer.enabled = b;
				eyes_melnotra.renderer.material.mainTexture = Resources.Load( "specific/textures/character_textures/head_spv" ) as Texture2D;
			}
		}
		else
		{
			eyes.renderer.enabled = b;
			eyes_zombie.renderer.enabled = false;
			eyes_vamp.renderer.enabled = false;
			if ( eyes_melnotra != null )
				eyes_melnotra.renderer.enabled = false;
		}
	}	
	
	  /// <summary>
	  /// The first argument is the tint type (0 skin, 1 hair, 2 clothes, 3 lower clothes, 4 eyes,
	  /// as TintMesh maps them) and the second is the body part index, covering parts 0 to 9. Eyes
	  /// are hidden when facial mapping is on.
	  /// </summary>
	  public virtual void  DoTinting()
	  {
		this.TintMesh(1, 0, m_OutfitIndex);
		this.TintMesh(0, 1, m_OutfitIndex);
		this.TintMesh(0, 2, m_OutfitIndex);
		this.TintMesh(2, 3, m_OutfitIndex);
		this.TintMesh(0, 4, m_OutfitIndex);
		this.TintMesh(3, 5, m_OutfitIndex);
		this.TintMesh(0, 6, m_OutfitIndex);
		this.TintMesh(0, 7, m_OutfitIndex);
		this.TintMesh(1, 8, m_OutfitIndex);
		this.TintMesh(4, 9, m_OutfitIndex);
		
		this.TintFacialMappingMesh();
		this.ShowEyes(!GirlAttributes.GetFacialMapping());
		this.SetFacialMappingDirty();
	  }
	  
	  /// <summary>
	  /// Returns false when facial mapping is off or Head_SP is not found. Otherwise it gives the
	  /// head a new Alpha Tint material, with the texture chosen vampire first, then zombie, then
	  /// plain, and tinted with the skin colour; a missing texture is only logged.
	  /// </summary>
	  private bool TintFacialMappingMesh()
	  {
		bool retval=true;
		if (!(GirlAttributes.GetFacialMapping()))
		{
			retval = false;
		} else
		{
			// If the object exists
			String objectName = "Head_SP";
			var headGameObject = GameObject.Find( objectName );
			if ( !headGameObject )
			{
				Debug.Log( "Not found " + objectName );
				retval = false;
			}
			else
			{
				// Set the head material
				String reference = "specific/textures/character_textures/";
				String texturename = reference + ( GirlAttributes.GetVampireEnabled() ? "head_spv" : ( GirlAttributes.GetUseZVirus() ? "head_spz" : "head_sp") );
				Texture headTexture = Resources.Load( texturename ) as Texture;
				if ( headTexture == null )
					Debug.Log( "Error loading texture " + texturename );
				var headShader = Shader.Find( "Alpha Tint" );
				headGameObject.renderer.material = new Material( headShader );
				headGameObject.renderer.material.mainTexture = headTexture;
				headGameObject.renderer.material.color = GirlAttributes.GetSkinColour();
				SetFacialMappingDirty();
				retval = true;
			}
		}
		return retval;
	  }
	  
	  /// <summary>
	  /// The order of the colour checks means that once outfitIndex is not -1, any tint type other
	  /// than 0, 1 or 4 gets the clothes colour. For example, TintMesh(3, 5, 2) uses the clothes
	  /// colour, and type 3 gets the lower-clothes colour only when outfitIndex is -1.
	  /// </summary>
	  private bool TintMesh( int TintType, int BodyPartIndex, int outfitIndex )
	  {
		// If tinting types are specified, use the ones from the GirlAttributes
		Color rgba = new Color();
		if (TintType == 0)
		{
		  rgba = GirlAttributes.GetSkinColour();
		} else if (TintType == 1)
		{
		  rgba = GirlAttributes.GetHairColour();
		} else if (TintType == 4)
		{
		  rgba = GirlAttributes.GetEyesColour();
		} else if (TintType == 2 || outfitIndex != -1)
		{
		  rgba = GirlAttributes.GetClothesColour();
		} else if (TintType == 3)
		{
		  rgba = GirlAttributes.GetLowerClothesColour();
		}
		
		if (Game.IsMelnotra() && TintType==6)
			rgba = GirlAttributes.GetLowerClothesColour();
		
		// Alpha is forced to 1 whatever the attribute colour holds.
		rgba.a = 1;
		
		String meshName = GetMeshName(BodyPartIndex,outfitIndex);
		var mesh = GameObject.Find( meshName );
		// A missing mesh returns false without any log.
		if ( !mesh )
			return false;
		var texture = mesh.renderer.material.mainTexture;
		if (texture == null) {
		  Debug.LogError(RuntimeServices.op_Addition("mainTexture is null. Material is ", mesh.renderer.material.name));
		} else
		{
		  // An optional shader for the part comes from config key BodyPartShader_<index>, trimmed;
		  // an empty value or a shader that cannot be found falls back to Alpha Tint.
		  String overrideShader = Config.GetString(RuntimeServices.op_Addition("BodyPartShader_", BodyPartIndex));
		  Shader shader = null;
		  if ((overrideShader != null && UnityScript.Lang.Extensions.get_length(overrideShader) > 0))
		  {
			overrideShader = overrideShader.Trim();
			shader = UnityEngine.Shader.Find(overrideShader);
		  }

		  // Shader not found? Use the normal tint.
		  if (shader == null)
		  {
			shader = UnityEngine.Shader.Find("Alpha Tint");
		  }
			
  		String reference = "specific/textures/character_textures/";

		   // Main_L0, Main_T0 and Main_T1 each have V and Z variants, and the texture is swapped
		   // to the variant for the current mode, vampire taking priority over zombie. For
		   // example, with vampire on, Main_T0Z becomes Main_T0V. Other texture names pass through
		   // unchanged.
		   if (GirlAttributes.GetVampireEnabled())
		   {
		      if ((texture.name == "Main_L0" || texture.name == "Main_L0Z")) {
			            texture = Content.LoadTexture(RuntimeServices.op_Addition(reference, "Main_L0V"));
		      }
		  
			  if ((texture.name == "Main_T0" || texture.name == "Main_T0Z")) {
			            texture = Content.LoadTexture(RuntimeServices.op_Addition(reference, "Main_T0V"));
		      }
		  
			  if ((texture.name == "Main_T1" || texture.name == "Main_T1Z")) {
			            texture = Content.LoadTexture(RuntimeServices.op_Addition(reference, "Main_T1V"));
			  }
		   } else
		   if (GirlAttributes.GetUseZVirus())
		   {
		      if ((texture.name == "Main_L0" || texture.name == "Main_L0V")) {
			            texture = Content.LoadTexture(RuntimeServices.op_Addition(reference, "Main_L0Z"));
		      }
		  
			  if ((texture.name == "Main_T0" || texture.name == "Main_T0V")) {
			            texture = Content.LoadTexture(RuntimeServices.op_Addition(reference, "Main_T0Z"));
		      }
		  
			  if ((texture.name == "Main_T1" || texture.name == "Main_T1V")) {
			            texture = Content.LoadTexture(RuntimeServices.op_Addition(reference, "Main_T1Z"));
		        }
		   } else
		   {
		      if ((texture.name == "Main_L0Z" || texture.name == "Main_L0V")) {
			            texture = Content.LoadTexture(RuntimeServices.op_Addition(reference, "Main_L0"));
		      }
		  
			  if ((texture.name == "Main_T0Z" || texture.name == "Main_T0V")) {
			            texture = Content.LoadTexture(RuntimeServices.op_Addition(reference, "Main_T0"));
		      }
		  
			  if ((texture.name == "Main_T1Z" || texture.name == "Main_T1V")) {
			            texture = Content.LoadTexture(RuntimeServices.op_Addition(reference, "Main_T1"));
		      }
		  }
		  
		  if ((texture == null))
			Debug.Log("Error loading texture! ");
		  
		  // Each call builds a fresh Material rather than editing the existing one.
		  mesh.renderer.material = new Material(shader);
		  mesh.renderer.material.mainTexture = texture;
		  mesh.renderer.material.color = rgba;
		  
		  // In Melnotra mode the head part copies its material onto the dimples object with a
		  // transparency shader, so that object must exist.
		  if (Game.IsMelnotra() && BodyPartIndex == 1)
		  {
			var dimples = GameObject.Find("dimples");
			dimples.renderer.material = new Material(mesh.renderer.material);
			dimples.renderer.material.shader = UnityEngine.Shader.Find("Alpha Tint Transparency");
		  }

		  // The same texture is fed to _AlphaTex when the chosen shader declares it.
		  if (mesh.renderer.material.HasProperty("_AlphaTex"))
		  {
			mesh.renderer.material.SetTexture("_AlphaTex", texture);
		  }
	
		  // With facial mapping on, the head's tinted material is replaced by a FacialMapping
		  // material that receives no tint colour. That material is stored for the facial-mapping
		  // updates and starts the face image load.
		  if (GirlAttributes.GetFacialMapping() && BodyPartIndex == 1) // The head
			{
				if ( GirlAttributes.GetVampireEnabled() )
					texture = Resources.Load( "specific/textures/character_textures/head_spv" ) as Texture;
				else if ( GirlAttributes.GetUseZVirus() )
					texture = Resources.Load( "specific/textures/character_textures/head_spz" ) as Texture;
				else
					texture = Resources.Load( "specific/textures/character_textures/head_sp" ) as Texture;
				shader = Shader.Find( "FacialMapping" );
				mesh.renderer.material = new Material( shader );
				mesh.renderer.material.SetTexture( "_MainTex", texture );
				m_FacialMappingMat = mesh.renderer.material;
				LoadFacialMappingTexture();
				SetFacialMappingDirty();
			}
		  return true;
		}
		
		return false;
	  }
	  
	  public virtual void LoadFacialMappingTexture()
	  {
		String sparkey = "game_facialmappingtexture_path";
		if (PlayerPrefs.HasKey(sparkey))
		{
		  String path = RuntimeServices.op_Addition("file://", PlayerPrefs.GetString("game_facialmappingtexture_path"));
		  m_ImageLoader = new WWW(path);
		}
	  }

	  /// <summary>
	  /// Polls without blocking; once the load finishes it either logs the error or sets _FaceTex,
	  /// and it clears the loader in both cases so a result is handled once.
	  /// </summary>
	  public virtual void UpdateFacialMappingPicture()
	  {
		if (!(RuntimeServices.EqualityOperator(m_ImageLoader, null)) && m_ImageLoader.isDone)
		{
		  if (m_ImageLoader.error != null)
		  {
			Debug.Log(RuntimeServices.op_Addition("WWW Error loading image: ", m_ImageLoader.error));
		  } else
		  {
			Texture2D faceTexture = m_ImageLoader.texture;
			if (faceTexture != null)
			{
			  m_FacialMappingMat.shader = Shader.Find("FacialMapping");
			  m_FacialMappingMat.SetTexture("_FaceTex", faceTexture);
			}
		  }

		  m_ImageLoader = null;
		}
	  }

	/// <summary>
	/// Rotates about the UV centre by translating (0.5, 0.5), rotating about z and translating
	/// back. The scale-and-offset TRS is multiplied on the left, so it applies after the rotation.
	/// With angle 0, scale (2,2,1) and offset (0.1,0.2), the point (0.5,0.5) maps to (1.1,1.2);
	/// with scale one and offset zero the result is identity.
	/// </summary>
	public virtual Matrix4x4 FacialMappingMatrix()
	{
		var m = Matrix4x4.identity;

		var v = new Vector3();
		var q = new Quaternion();
		var t = new Vector3(0.5f,0.5f,0.0f);
		var tmpMat = new Matrix4x4();
		tmpMat.SetTRS(t, Quaternion.identity,Vector3.one);
		m *= tmpMat;

		q = Quaternion.AngleAxis(GirlAttributes.GetFacialMappingRotation(),new Vector3(0,0,1));
		tmpMat.SetTRS(Vector3.zero,q,Vector3.one);
		m *= tmpMat;

		t = new Vector3(-0.5f,-0.5f,0.0f);
		tmpMat.SetTRS(t, Quaternion.identity,Vector3.one);
		m *= tmpMat;
		
		// Scaling
		v = GirlAttributes.GetFacialMappingScale();
		q = Quaternion.identity;
		t = new Vector3(GirlAttributes.GetFacialMappingOffset().x,
						GirlAttributes.GetFacialMappingOffset().y,0.0f);
		tmpMat.SetTRS(t,q,v);
		m = tmpMat * m;
		
		return m;
	}
	
	/// <summary>
	/// Sends the matrix to the shader's _TextureMatrix only while facial mapping is on and the head
	/// material exists.
	/// </summary>
	public virtual void  UpdateFacialMappingMatrix()
	{
		if ((GirlAttributes.GetFacialMapping()) && m_FacialMappingMat != null)
		{
		  Matrix4x4 m = this.FacialMappingMatrix();
		  // Load the matrix and feed it to the material
		  m_FacialMappingMat.SetMatrix("_TextureMatrix", m);
		}
	}
	
	/// <summary>
	/// Also runs the UV fix-up, but only when a Face_SP object is found in the scene.
	/// </summary>
	public virtual void  UpdateFacialMapping()
	{
		if ((GirlAttributes.GetFacialMapping() && m_FacialMappingMat != null))
		{
			UpdateFacialMappingMatrix();
			
			var headGameObject = GameObject.Find( "Face_SP" );
			if ( headGameObject != null )
			{
			  var uvs=new FacialMappingUVFixUp();
			  uvs.Do(this);
			}
		}
	}
	/// <summary>
	/// Linear, case-sensitive exact match; entries that are not strings become null and never match
	/// a non-null name.
	/// </summary>
	private bool IsValidName( UnityScript.Lang.Array validNames, String name )
	{
		int i;
		int n=validNames.length;
		for ( i = 0; i < n; i++ )
		{
			var validName = validNames[ i ] as String;
			if ( name == validName )
				return true;
		}
		return false;
	}
	
	/// <summary>
	/// Hides the vamp_teeth skinned renderer when this instance exists and the object carries one.
	/// </summary>
	public virtual void  RemoveVampTeeth()
	{
		if ( m_GameObject != null )
		{
			var teeth = GameObject.Find( "vamp_teeth" );
			if ( teeth != null && teeth.GetComponent("SkinnedMeshRenderer") != null )
			{
				var teeth_rend = (teeth.GetComponent("SkinnedMeshRenderer") as SkinnedMeshRenderer);
				teeth_rend.enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Filters win first. Then come the facial-mapping head, then eye variants (zombie checked
	/// before vampire here), then per-part mesh indices when there is no outfit. With an outfit,
	/// parts outside 2 to 7 recurse with -1 to get the body mesh, and parts 2 to 7 get "L_" names
	/// using the outfit index. Example: part 6, outfit 3 gives "L_" plus ComputeMeshName(build, 6,
	/// 3, "SK_").
	/// </summary>
	public virtual String GetMeshName(int bodyPartIndex,int outfitIndex)
	{
		int i;
		for (i=0;i<m_MeshNameFilters.length;i++)
		{
		  String overrideName = (m_MeshNameFilters[i] as MeshNameFilter).GetMeshOverrideName(bodyPartIndex, outfitIndex);
		  if ((overrideName != null))
		  {
			return overrideName;
		  }
		}

		  if ((bodyPartIndex == 1 && GirlAttributes.GetFacialMapping()))
		  {
			return "Face_SP";
		  } else if ((bodyPartIndex == 9 && GirlAttributes.GetUseZVirus()))
		  {
			return "Eyes_01";
		  } else if ((bodyPartIndex == 9 && GirlAttributes.GetVampireEnabled()))
		  {
			return "Eyes_02";
		  } else if ((bodyPartIndex == 9 && Game.IsMelnotra() && GirlAttributes.GetEyesColour() != Color.white))
		  {
			return "Eyes_03";
		  } else if ((outfitIndex == -1))
		  {
			return GirlAttributes.ComputeMeshName(GirlAttributes.GetInt("BuildIndex"), bodyPartIndex, GirlAttributes.GetMeshIndex(bodyPartIndex), string.Empty);
		  } else if ((bodyPartIndex < 2 || bodyPartIndex > 7))
		  {
			return GetMeshName(bodyPartIndex, -1);
		  } else
		  {
			String skString = string.Empty;
			if ((outfitIndex != -1 && bodyPartIndex == 6))
			{
			  skString = "SK_";
			}

			return RuntimeServices.op_Addition("L_", GirlAttributes.ComputeMeshName(GirlAttributes.GetInt("BuildIndex"), bodyPartIndex, outfitIndex, skString));
		  }
		}

	  /// <summary>
	  /// Gathers names for parts 0 up to BodyPartCount minus one plus the extra meshes, runs them
	  /// through every filter, and enables only skinned renderers whose object name matches. Plain
	  /// MeshRenderer and MeshFilter components anywhere in the hierarchy are destroyed.
	  /// </summary>
	  public virtual void  UpdateSkins()
	  {
		UnityScript.Lang.Array validMeshNames = new UnityScript.Lang.Array();
		int i = 0;
		String meshName;
		for (; i < Config.GetInt("BodyPartCount"); i++)
		{
		  meshName = GetMeshName(i,m_OutfitIndex);
		  validMeshNames.Add(meshName);
		}

		if (GirlAttributes.GetFacialMapping())
		{
		  validMeshNames.Add("Head_SP");
		}
		
		if (Game.IsMelnotra())
		{
		  validMeshNames.Add("dimples");
		}

		i = 0;
		for (; i < m_MeshNameFilters.length; i++)
		{
		  validMeshNames = (m_MeshNameFilters[i] as MeshNameFilter).FilterValidMeshNames(validMeshNames);
		}

		Component[] renderers = m_GameObject.GetComponentsInChildren(typeof(SkinnedMeshRenderer));
		foreach (SkinnedMeshRenderer r in renderers)
		{
			if (!this.IsValidName(validMeshNames, r.gameObject.name))
				r.enabled = false;
			else
			{
				r.enabled = true;
				// Keeps bounds updating while animated meshes are outside the camera view.
				r.updateWhenOffscreen = true;
			}
		}
		
		renderers = m_GameObject.GetComponentsInChildren(typeof(MeshRenderer));
		foreach (var r in renderers)
		{
		  UnityEngine.Object.Destroy(r);
		}
		
		renderers = m_GameObject.GetComponentsInChildren(typeof(MeshFilter));
		foreach (var r in renderers)
		{
		  UnityEngine.Object.Destroy(r);
		}
		
		SetFacialMappingDirty();
	  }
	  
	  /// <summary>
	  /// Adds a capsule to the named bone; direction 0 is the X axis. When the bone is missing,
	  /// only an error is logged.
	  /// </summary>
	  private void AddCapsule(String boneName, float radius, float height, int direction, Vector3 center)
	  {
		var go = GameObject.Find(boneName);
		  if (go == null)
		  {
			Debug.LogError(RuntimeServices.op_Addition(RuntimeServices.op_Addition("AddCapsule cannot find bone named '", boneName), "'"));
		} else
		{
		  go.AddComponent("CapsuleCollider");
		  var c = (go.GetComponent(typeof(CapsuleCollider)) as CapsuleCollider);
		  c.radius = radius;
		  c.height = height;
		  c.direction = direction;
		  c.center = center;
		}
	  }

	  /// <summary>
	  /// Sizes and centres are in bone-local units; these five bones are the only ones the hit
	  /// tests query.
	  /// </summary>
	  private void CreateColliders()
	  {
		this.AddCapsule("B_Head", 0.014f, 0.0268f, 0, new Vector3(-0.013f, 0, 0));
		this.AddCapsule("B_Neck", 0.016f, 0.0268f, 0, new Vector3(-0.010f, 0, 0));
		this.AddCapsule("B_Chest", 0.02f, 0.05f, 0, new Vector3(-0.015f, 0, 0));
		this.AddCapsule("B_Abs", 0.02f, 0.05f, 0, new Vector3(0.01f, 0, 0));
		this.AddCapsule("B_Pelvis", 0.03f, 0.08f, 0, new Vector3(0.05f, 0, 0));
	  }
	  
	  /// <summary>
	  /// Returns 0 for head or neck, 1 pelvis, 2 abs, 3 chest and -1 for no hit. Bones are tested
	  /// in this fixed order, so the first match wins even if another collider is nearer the
	  /// camera.
	  /// </summary>
	  public virtual int DoRaycast(Vector3 screenPos)
	  {
		// Raycast here
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		if (this.CollideWithBone("B_Head", ray))
		{
		  return 0;
		} else
		if (this.CollideWithBone("B_Neck", ray))
		{
		  return 0;
		} else
		if (this.CollideWithBone("B_Pelvis", ray))
		{
		  return 1;
		} else
		if (this.CollideWithBone("B_Abs", ray))
		{
		  return 2;
		} else
		if (this.CollideWithBone("B_Chest", ray))
		{
		  return 3;
		}
		
		return -1;
	  }
	  
	  /// <summary>
	  /// Same region numbers and order as DoRaycast, but tests a segment between two screen points
	  /// projected onto each bone's depth.
	  /// </summary>
	  public virtual int DoCharacterAlignedLineCollision(Vector3 p0, Vector3 p1)
	  {
		if (this.CheckLineIntersect("B_Head", p0, p1)) return 0; else
		if (this.CheckLineIntersect("B_Neck", p0, p1)) return 0; else
		if (this.CheckLineIntersect("B_Pelvis", p0, p1)) return 1; else
		if (this.CheckLineIntersect("B_Abs", p0, p1)) return 2; else
		if (this.CheckLineIntersect("B_Chest", p0, p1)) return 3;
		
		return -1;
	  }
	  
	  private bool CollideWithBone(String boneName, Ray ray)
	  {
		var c = GetCollider(boneName);
		if (c != null)
		{
		  RaycastHit hit;
		  // Hits farther than 100 units along the ray are ignored.
		  if (c.Raycast(ray,out hit,100))
		  {
			return true;
		  }
		} else
		{
		  Debug.LogError(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Collider for bone ", boneName), " is null."));
		}
		
		return false;
	  }
	  
	  /// <summary>
	  /// Unity's Plane keeps points where dot(normal, p) + distance = 0, and this one has normal
	  /// +z. A ray parallel to the plane or pointing away from it gives the zero vector.
	  /// </summary>
	  private Vector3 ComputePositionOnPlane(Vector3 TouchPosition, float PlaneDistance)
	  {
		Ray ray = Camera.main.ScreenPointToRay(TouchPosition);
			
		Plane plane = new Plane();
		plane.normal = new Vector3(0, 0, 1);
		plane.distance = PlaneDistance;
		float planeHitDist = 0;

		if (plane.Raycast(ray, out planeHitDist))
		{
		  Vector3 scaledDir = ray.direction;
		  scaledDir.Normalize();
		  Vector3 ret = scaledDir * planeHitDist + ray.origin;
		  return ret;
		}
		
		return new Vector3(0, 0, 0);
	  }
	  
	  /// <summary>
	  /// Both screen points are projected at the bone's z, then a ray from the first point along
	  /// the segment is cast, limited to the segment length. Segments of 0.001 units or shorter
	  /// never hit.
	  /// </summary>
	  private bool CheckLineIntersect(String BoneName, Vector3 InitialPos, Vector3 FinalPosition)
	  {
		var bone = GameObject.Find(BoneName);
		if (bone != null)
		{
		  float zPos = bone.transform.position.z;
		  Vector3 point0 = this.ComputePositionOnPlane(InitialPos, zPos);
		  Vector3 point1 = this.ComputePositionOnPlane(FinalPosition, zPos);
		  
		  var c = (bone.GetComponent(typeof(CapsuleCollider)) as CapsuleCollider);
		  if (c != null)
		  {
			var d = (point1 - point0);
			var len = d.magnitude;
			if (!(len <= 0.001f))
			{
			  d.Normalize();
  
  			  var ray = new Ray(point0, d);
			  RaycastHit hit;
			  if (c.Raycast(ray,out hit,len))
			  {
				return true;
			  }
			}
		  } else
		  {
			Debug.LogError(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Bone ", BoneName), " doesn't have a collider."));
		  }
		} else
		{
		  Debug.LogError(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Bone ", BoneName), " couldn't be found."));
		}
		
		return false;
	  }
	  
	  /// <summary>
	  /// Logs which lookup failed and returns null when the bone or its capsule is missing.
	  /// </summary>
	  public virtual CapsuleCollider GetCollider(String boneName)
	  {
		var go = GameObject.Find(boneName);
		if (go != null)
		{
		  var c = (go.GetComponent(typeof(CapsuleCollider)) as CapsuleCollider);
		  if (c != null)
		  {
			return c;
		  }
		  
		  Debug.LogError(RuntimeServices.op_Addition(RuntimeServices.op_Addition("GetCollider cannot find collider in bone named '", boneName), "'"));
		} else
		{
		  Debug.LogError(RuntimeServices.op_Addition(RuntimeServices.op_Addition("GetCollider cannot find bone named '", boneName), "'"));
		}
		
		return null;
	  }
	  
	  /// <summary>
	  /// The first call on an instance always plays without blending; every clip played here is set
	  /// to loop.
	  /// </summary>
	  public virtual bool SetAnim(String animName, bool blend)
	  {
		if ((animName == null || UnityScript.Lang.Extensions.get_length(animName) == 0))
		{
		  Debug.LogError("Character.SetAnim(null or \"\")");
		  return false;
		}
		
		if (!m_WasAnimSet)
		{
		  m_WasAnimSet = true;
		  blend = false;
		}
		
		GameObject mesh = GetGameObject();
		if (mesh)
		{
		  if (blend)
		  {
			mesh.animation.CrossFade(animName);
		  } else
		  {
			mesh.animation.Play(animName);
		  }

		  mesh.animation[animName].wrapMode = WrapMode.Loop;
		  return true;
		}
		
		return false;
	  }

	  
	  /// <summary>
	  /// Only stores the index; meshes and tints change when UpdateSkins and DoTinting run again.
	  /// </summary>
	  public virtual void  SetOutfitIndex(int idx)
	  {
		m_OutfitIndex = idx;
	  }
	  
	  public virtual int GetOutfitIndex()
	  {
		return m_OutfitIndex;
	  }
	
	/// <summary>
	/// Walks the whole hierarchy depth-first, resetting each CharacterBoneMod found.
	/// </summary>
	private void ResetBoneModifications( GameObject mesh )
	{
		var boneMod = (mesh.GetComponent( typeof( CharacterBoneMod ) ) as CharacterBoneMod);
		if ( boneMod != null )
			boneMod.Reset();
		for ( var i = 0; i < mesh.transform.childCount; i++ )
		{
			ResetBoneModifications( mesh.transform.GetChild( i ).gameObject );
		}
	}
	  
	// [my bone name/gameobject],[Scale|Rotation|Offset],[axes],[range]
	private void ApplyBoneModToMesh( GameObject mesh, int selection, StringTokenizer tokens )
	{
		// All these - all four - must be present...
		if ( tokens.Count() == 4 )
		{
			var objectUnderTest = tokens.Token(0);
			// Matching is by substring, so one token affects every object whose name contains it.
			if ( mesh.name.Contains( objectUnderTest ) )
			{
				var boneMod = ( mesh.GetComponent( typeof( CharacterBoneMod ) ) as CharacterBoneMod );
				if ( boneMod == null )
					boneMod = ( mesh.AddComponent( typeof( CharacterBoneMod ) ) as CharacterBoneMod );
				// Maps selection linearly from -range (at 0) to +range (at 100); values outside
				// that extrapolate. With range 0.2 and selection 75, Scale gives a low end of 0.8
				// and a high end of 1.2, so the scale is 1.2*0.75 + 0.8*0.25 = 1.1. Selection 50
				// gives scale 1, no rotation and no offset.
				var f = selection / 100.0f;
				var type = tokens.Token(1);
				var traits = tokens.Token(2);
				var dimensions = UnityBuiltins.parseFloat( tokens.Token(3) );
				var minValue = -dimensions;
				var maxValue = dimensions;
				if ( type.Equals( "Scale" ) )
				{
					minValue++;
					maxValue++;
					var scale = maxValue * f + minValue * ( 1 - f );
					var v = new Vector3( 1, 1, 1 );
					if ( traits.Contains( "x" ) )
						v.x *= scale;
					if ( traits.Contains( "y" ) )
						v.y *= scale;
					if ( traits.Contains( "z" ) )
						v.z *= scale;
					boneMod.Scale( v );
				}
				else if ( type.Equals( "Rotation" ) )
				{
					// Example: range 30 and selection 25 give 30*0.25 - 30*0.75 = -15 degrees.
					// Each listed axis receives the same angle, composed in x, y, z order.
					var sa = maxValue * f + minValue * ( 1 - f );
					var q = new Quaternion( 0, 0, 0, 1 );
					if ( traits.Contains( "x" ) )
						q *= Quaternion.Euler( sa, 0, 0 );
					if ( traits.Contains( "y" ) )
						q *= Quaternion.Euler( 0, sa, 0 );
					if ( traits.Contains( "z" ) )
						q *= Quaternion.Euler( 0, 0, sa );
					boneMod.Rotate( q );
				}
				else if ( type.Equals( "Offset" ) )
				{
					var value = maxValue * f + minValue * ( 1 - f );
					var v = new Vector3( 0, 0, 0 );
					if ( traits.Contains( "x" ) )
						v.x += value;
					if ( traits.Contains( "y" ) )
						v.y += value;
					if ( traits.Contains( "z" ) )
						v.z += value;
					boneMod.Move( v );
				}
				else
					Debug.LogError( "Invalid bone configuration type: " + type );
			}
		}
	}
	
	/// <summary>
	/// On the first run every object is processed; afterwards only objects that already have a
	/// CharacterBoneMod. Setups are read from index 0 until the first missing _name key, and bones
	/// within a setup from 0 until the first missing key. Each bone entry is driven by the
	/// attribute value stored under the setup's name.
	/// </summary>
	private void ApplyBoneModifications(GameObject mesh)
	{
		if ( ( !m_BonesInitialised || mesh.GetComponent( typeof( CharacterBoneMod ) ) ) )
		{
			// Now we iterate through each of the bone modification configurations specified in the config
			// manner: custom_bones_setup_[index]_name, ie, custom_bones_setup_0_name
			// Each [setup] has a group of bone entries
			//	custom_bones_setup_0_name		=> name of the setup
			//	custom_bones_setup_0_bone_2		=> Bone[2] = [my bone name/gameobject],[type],[axes],[range]
			bool moreSetup = true;
			int idxSetup = 0;
			while( moreSetup )
			{
				var customBonesSetupPrefix = RuntimeServices.op_Addition("custom_bones_setup_", idxSetup);
				moreSetup = Config.HasKey( RuntimeServices.op_Addition( customBonesSetupPrefix, "_name" ) );
				
				if ( moreSetup )
				{
					var configName = Config.GetString( RuntimeServices.op_Addition( customBonesSetupPrefix, "_name" ) );
					var bonePrefix = RuntimeServices.op_Addition( customBonesSetupPrefix, "_bone_" );
					bool moreBones = true;
					int idx = 0;
					while( moreBones )
					{
						moreBones = Config.HasKey( RuntimeServices.op_Addition( bonePrefix, idx ) );
						if ( moreBones )
						{
							var bones = Config.GetString( RuntimeServices.op_Addition( bonePrefix, idx ) );
							StringTokenizer tokens = new StringTokenizer( bones, "," );
							var selectValue = GirlAttributes.GetBoneMod( configName );
							ApplyBoneModToMesh( mesh, selectValue, tokens );
						}
						idx++;
					}
				}
				idxSetup++;
			}
		}
		
		for ( var i = 0; i < mesh.transform.childCount; i++ )
		{
			// Recurses so that every descendant gets the same config pass.
			ApplyBoneModifications( mesh.transform.GetChild( i ).gameObject );
		}
	}
	
	  /// <summary>
	  /// GameObject.Find does not return inactive objects, so name-based tinting and hit tests find
	  /// nothing while the instance is hidden.
	  /// </summary>
	  public virtual void SetVisible(bool visible)
	  {
		m_GameObject.SetActive(visible);
	  }
}
