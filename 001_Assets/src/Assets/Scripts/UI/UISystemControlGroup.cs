/*
 * One batch of UI controls that share a texture, drawn as a single mesh. On the first Update the
 * group creates a GameObject with MeshFilter and MeshRenderer and loads a HUD material for its
 * texture. After that, each Update calls Update on the visible controls and rebuilds the combined
 * mesh only when the contents flag is set. It also repositions the object just in front of the
 * main camera so it covers the view. Shutdown notifies and removes all controls and destroys the
 * object, mesh and material. A later Update would create them again.
 */
using UnityEngine;

[System.Serializable]
public class UISystemControlGroup {
	private string m_TextureName;
	private Material m_Material;
	private UnityScript.Lang.Array m_Controls;
	/// <summary>
	/// Dirty flag; it starts true so the first Update builds the mesh.
	/// </summary>
	private bool m_ContentsChanged;
	
	/// <summary>
	/// Created lazily in the first Update and destroyed in Shutdown, together with the mesh.
	/// </summary>
	private GameObject m_GameObject;
	private Mesh m_Mesh;
	
	public UISystemControlGroup(string TexName) {
		m_Controls = new UnityScript.Lang.Array();
		m_ContentsChanged = true;
		
		// Try and load the specified material
		if ((TexName == null) || (TexName == string.Empty)) {
			// The error is only logged; the name is still stored.
			Debug.LogError("Invalid material name.");
		}
		
		m_TextureName = TexName;
	}
	
	public virtual string GetTextureName() {
		return m_TextureName;
	}
	
	public virtual void AddControl(UIControl el) {
		// Null is rejected with a log message. There is no duplicate check, so the same control
		// can be listed twice.
		if (el != null) {
			m_Controls.Add(el);
			NotifyContentsChanged();
		}
		else {
			Debug.LogError("UISystemMesh.Add: Attempting to add a null element");
		}
	}
	
	public virtual bool RemoveControl(UIControl el) {
		int size = m_Controls.length;
		for (int i = 0; i < size; i++) {
			// Reference match; only the first occurrence is removed. OnRemove runs before the
			// entry leaves the array.
			if (m_Controls[i] == el) {
				NotifyContentsChanged();
				
				UIControl c = (UIControl)m_Controls[i];
				c.OnRemove();
				
				m_Controls.RemoveAt(i);
				return true;
			}
		}
		
		return false;
	}
	
	public virtual bool IsControlAdded(UIControl el) {
		int size = m_Controls.length;
		for (int i = 0; i < size; i++) {
			if (m_Controls[i] == el) {
				return true;
			}
		}
		
		return false;
	}
	
	public virtual void RemoveAllControls() {
		int size = m_Controls.length;
		for (int i = 0; i < size; i++) {
			UIControl c = (UIControl)m_Controls[i];
			// Each control gets OnRemove before the array is replaced with an empty one.
			c.OnRemove();
		}
		
		m_Controls = new UnityScript.Lang.Array();
		NotifyContentsChanged();
	}
	
	public virtual UIControl GetControlByName(string name) {
		for (int i = 0; i < m_Controls.length; i++) {
			UIControl c = (UIControl)m_Controls[i];
			if (c.GetName() == name) {
				return c;
			}
		}
		
		return null;
	}
	
	public virtual bool IsEmpty() {
		return m_Controls.length == 0;
	}
	
	public virtual void Update() {
		// The GameObject and material are created lazily, so the first control present at that
		// moment decides any "__custom" texture.
		if (m_GameObject == null) {
			InitGameObjects();
		}
		
		int size = m_Controls.length;
		for (int i = 0; i < size; i++) {
			UIControl c = (UIControl)m_Controls[i];
			if (c.IsVisible()) {
				// Only visible controls are updated; hidden ones keep their state.
				c.Update();
			}
		}
		
		
		// BuildMesh skips hidden controls, so a change in visibility shows in the mesh only after
		// NotifyContentsChanged.
		if (m_ContentsChanged) {
			BuildMesh();
		}
		
		// Runs every frame, so the overlay follows camera movement and screen size changes.
		UpdateTransform();
	}
	
	public virtual void Shutdown() {
		RemoveAllControls();
		if (m_GameObject != null) {
			Object.Destroy(m_GameObject);
			m_GameObject = null;
			Object.Destroy(m_Mesh);
			m_Mesh = null;
		}
		Object.Destroy(m_Material);
		m_Material = null;
	}
	
	public virtual int GetControlCount() {
		return m_Controls.length;
	}
	
	public virtual void NotifyContentsChanged() {
		m_ContentsChanged = true;
	}
	
	public virtual void Initialise() { }
	
	private string GameObjectName() {
		return "UISystem:" + GetTextureName();
	}
	
	private void InitGameObjects() {
		m_GameObject = new GameObject(GameObjectName());
		// The material has to be loaded before it is assigned. If loading fails, m_Material stays
		// null.
		m_GameObject.AddComponent("MeshFilter");
		m_GameObject.AddComponent("MeshRenderer");
		MeshFilter mf = (MeshFilter)m_GameObject.GetComponent(typeof(MeshFilter));
		MeshRenderer mr = (MeshRenderer)m_GameObject.GetComponent(typeof(MeshRenderer));
		
		LoadMaterial();
		
		mr.renderer.material = m_Material;
		// MeshFilter.mesh gives this filter its own mesh instance; Shutdown destroys it.
		m_Mesh = mf.mesh;
	}
	
	private void BuildMesh() {
		UnityScript.Lang.Array vertices = new UnityScript.Lang.Array();
		UnityScript.Lang.Array UVs = new UnityScript.Lang.Array();
		UnityScript.Lang.Array Triangles = new UnityScript.Lang.Array();
		UnityScript.Lang.Array Colors = new UnityScript.Lang.Array();
		
		int bakeCount = m_Controls.length;
		for (int i=0; i < bakeCount; i++) {
			UIControl c = (UIControl)m_Controls[i];
			if (!c.IsVisible()) {
				continue;
			}
			
			// Each visible control appends its vertices, UVs, triangle indices and colours to the
			// shared arrays.
			c.Bake(vertices, UVs, Triangles, Colors);
		}
		
		// Clearing first lets the new vertex count differ from the old one without Unity rejecting
		// triangles that point at missing vertices.
		m_Mesh.Clear();
		
		m_Mesh.vertices = (Vector3[])vertices.ToBuiltin(typeof(Vector3));
		m_Mesh.uv = (Vector2[])UVs.ToBuiltin(typeof(Vector2));
		m_Mesh.triangles = (int[])Triangles.ToBuiltin(typeof(int));
		m_Mesh.colors = (Color[])Colors.ToBuiltin(typeof(Color));
		
		m_Mesh.RecalculateBounds();
		
		m_ContentsChanged = false;
	}
	
	private float MeshHeight(float n) {
		// fieldOfView / 360 * PI is half the vertical field of view in radians. For example, 60
		// degrees gives PI/6.
		float a = Camera.main.fieldOfView / 360 * Mathf.PI;
		float w = n / Mathf.Cos(a);
		// The opposite side of the right triangle, which equals n * tan(a).
		float h = Mathf.Sqrt(w*w - n*n);
		// Full visible height at distance n. With a 60 degree view and n = 1 this is 2 * tan(30°)
		// ≈ 1.155.
		return h*2;
	}
	
	private void UpdateTransform() {
		if (m_GameObject != null) {
			Transform cameraTransform = Camera.main.transform;
			// Sits just beyond the near clip plane so the camera does not clip the overlay.
			float far = Camera.main.nearClipPlane + 0.00001f;
			m_GameObject.transform.position = cameraTransform.position + cameraTransform.rotation * new Vector3(0, 0, far);
			m_GameObject.transform.localRotation = cameraTransform.rotation;
			
			float h = MeshHeight(far);
			float ar = ((float) Screen.width) / ((float) Screen.height);
			// Width follows the screen aspect. A 640x960 screen with h = 1.155 gives w ≈ 0.77, so
			// one local unit spans the full visible width and height.
			float w = h*ar;
			
			Vector3 scale = new Vector3(w,h,1);
			m_GameObject.transform.localScale = scale;
		}
	}
	
	private void LoadMaterial()  {	
		Shader shader = (Shader) Resources.Load("shared/shaders/HUDShader");
		
		if (shader != null) {
			
			Texture tex = null;

			// Groups whose texture name starts with "__custom" take their texture from the first
			// control's custom texture. Without one, they fall back to Content.LoadTexture like
			// any other name.
			if (m_TextureName.StartsWith("__custom", System.StringComparison.Ordinal)) {
				if (m_Controls.length > 0) {
					UIControl c = (UIControl)m_Controls[0];
				
					if ((c != null) && (c.GetCustomTexture() != null)) {
						tex = c.GetCustomTexture();
					}
				}
			}
			
			if (tex == null) {
				tex = Content.LoadTexture(m_TextureName);
			}

			
			if (tex != null) {
				// Each group creates its own material from the shared HUD shader.
				m_Material = new Material(shader);
				m_Material.mainTexture = tex;
			}
			else {
				Debug.LogError("Error loading texture: " + m_TextureName);
			}
		}
		else {
			Debug.LogError("Error loading HUDShader");
		}
	}

	public virtual UnityScript.Lang.Array GetAllControls() {
		UnityScript.Lang.Array ar = new UnityScript.Lang.Array();
		
		for (int i = 0; i < m_Controls.length; i++) {
			UIControl c = (UIControl)m_Controls[i];
			// Null entries are left out of the copy.
			if (c != null) {
				ar.Add(c);
			}	
		}
		
		return ar;
	}
	
	public virtual bool Contains(UIControl c) {
		for (int i = 0; i < m_Controls.length; i++) {
			UIControl c2 = (UIControl)m_Controls[i];
			if (c2 == c) {
				return true;
			}
		}
		
		return false;
	}
	
	public virtual Material GetMaterial() {
		return m_Material;
	}
}
