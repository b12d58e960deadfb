// Stand-in for the Unity engine: assets and scene components with no rendering behind them (meshes, materials,
// shaders, textures, fonts, text assets, renderers, camera, colliders, audio, GUIText). They keep the values the
// game sets and reads; the camera's projections and the capsule collider's ray test compute for real.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class ScriptableObject : Object { }

	public class TextAsset : Object
	{
		internal string m_Text;
		public string text { get { return m_Text; } }
	}

	public sealed class Font : Object { }

	public sealed class Shader : Object
	{
		private static Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

		// No shaders are built in: every name gives a placeholder shader of that name.
		public static Shader Find(string name)
		{
			Shader s;
			if (!s_Shaders.TryGetValue(name, out s))
			{
				s = new Shader();
				s.name = name;
				s_Shaders[name] = s;
			}
			return s;
		}
	}

	public class Texture : Object
	{
		internal int m_Width = 2;
		internal int m_Height = 2;
		public virtual int width { get { return m_Width; } set { m_Width = value; } }
		public virtual int height { get { return m_Height; } set { m_Height = value; } }
	}

	public sealed class Texture2D : Texture
	{
		internal Texture2D() { }

		public Texture2D(int width, int height)
		{
			m_Width = width;
			m_Height = height;
		}

		// Nothing is drawn, so pixels are not kept.
		public void SetPixel(int x, int y, Color color) { }
		public void Apply() { }
	}

	public class Material : Object
	{
		private Dictionary<string, object> m_Properties = new Dictionary<string, object>();
		private Shader m_Shader;

		public Material(Shader shader)
		{
			m_Shader = shader;
			color = Color.white;
		}

		public Material(Material source)
		{
			m_Shader = source.m_Shader;
			m_Properties = new Dictionary<string, object>(source.m_Properties);
			name = source.name;
		}

		public Shader shader { get { return m_Shader; } set { m_Shader = value; } }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		// The placeholder shaders declare no properties: a property exists once something set it.
		public bool HasProperty(string propertyName) { return m_Properties.ContainsKey(propertyName); }
		public void SetColor(string propertyName, Color color) { m_Properties[propertyName] = color; }
		public Color GetColor(string propertyName) { object v; return m_Properties.TryGetValue(propertyName, out v) && v is Color ? (Color)v : Color.clear; }
		public void SetTexture(string propertyName, Texture texture) { m_Properties[propertyName] = texture; }
		public Texture GetTexture(string propertyName) { object v; return m_Properties.TryGetValue(propertyName, out v) ? v as Texture : null; }
		public void SetMatrix(string propertyName, Matrix4x4 matrix) { m_Properties[propertyName] = matrix; }

		internal override Object Clone()
		{
			Material m = (Material)base.Clone();
			m.m_Properties = new Dictionary<string, object>(m_Properties);
			return m;
		}
	}

	public sealed class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
		public Color[] colors = new Color[0];
		public Matrix4x4[] bindposes = new Matrix4x4[0];
		public BoneWeight[] boneWeights = new BoneWeight[0];

		public int vertexCount { get { return vertices.Length; } }

		public void Clear()
		{
			vertices = new Vector3[0];
			uv = new Vector2[0];
			triangles = new int[0];
			colors = new Color[0];
		}

		public void RecalculateBounds() { }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		internal Material[] m_Materials = new Material[0];

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; }
		}

		// Unity makes the renderer's own copy of its material on first access; here a renderer with no
		// material gets a blank one.
		public Material material
		{
			get
			{
				if (sharedMaterial == null) sharedMaterial = new Material(Shader.Find("Diffuse"));
				return sharedMaterial;
			}
			set { sharedMaterial = value; }
		}

		internal override void OnCloned(Component original) { m_Materials = (Material[])m_Materials.Clone(); }
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public Transform[] bones = new Transform[0];
		public Transform rootBone;
		public Mesh sharedMesh;
		public bool updateWhenOffscreen;
	}

	public sealed class MeshFilter : Component
	{
		private Mesh m_Mesh;

		public Mesh mesh
		{
			get { if (m_Mesh == null) m_Mesh = new Mesh(); return m_Mesh; }
			set { m_Mesh = value; }
		}
	}

	public class Collider : Component
	{
		public virtual bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			return false;
		}
	}

	public sealed class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2;
		public int direction = 1;

		// The ray is taken into the collider's local space, met with the capsule (a segment along `direction`
		// swept by `radius`), and the hit is taken back to world space.
		public override bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			Matrix4x4 toLocal = transform.worldToLocalMatrix;
			Vector3 o = toLocal.MultiplyPoint3x4(ray.origin);
			Vector3 d = toLocal.MultiplyVector(ray.direction);
			Vector3 axis = direction == 0 ? Vector3.right : (direction == 1 ? Vector3.up : Vector3.forward);
			float half = Mathf.Max(height * 0.5f - radius, 0);
			Vector3 a = center - axis * half, b = center + axis * half;
			float best = float.MaxValue;
			// the side of the cylinder
			Vector3 ao = o - a;
			Vector3 dp = d - axis * Vector3.Dot(d, axis), op = ao - axis * Vector3.Dot(ao, axis);
			float qa = Vector3.Dot(dp, dp), qb = 2 * Vector3.Dot(dp, op), qc = Vector3.Dot(op, op) - radius * radius;
			if (qa > 1E-12f)
			{
				float disc = qb * qb - 4 * qa * qc;
				if (disc >= 0)
				{
					float t = (-qb - Mathf.Sqrt(disc)) / (2 * qa);
					float along = Vector3.Dot(ao + d * t, axis);
					if (t >= 0 && along >= 0 && along <= 2 * half) best = t;
				}
			}
			// the two end spheres
			foreach (Vector3 c in new Vector3[] { a, b })
			{
				Vector3 oc = o - c;
				float sb = Vector3.Dot(oc, d), sa = Vector3.Dot(d, d), sc = Vector3.Dot(oc, oc) - radius * radius;
				float disc = sb * sb - sa * sc;
				if (disc < 0) continue;
				float t = (-sb - Mathf.Sqrt(disc)) / sa;
				if (t < 0 && sc <= 0) t = 0;
				if (t >= 0 && t < best) best = t;
			}
			if (best == float.MaxValue) return false;
			Vector3 worldPoint = transform.localToWorldMatrix.MultiplyPoint3x4(o + d * best);
			float dist = (worldPoint - ray.origin).magnitude;
			if (dist > distance) return false;
			return true;
		}
	}

	public sealed class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5;
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f;

		public bool isOrthoGraphic { get { return orthographic; } set { orthographic = value; } }
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		// The camera tagged "MainCamera", or else the first camera in the scene.
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (GameObject go in Engine.s_Objects)
				{
					if (!go.activeInHierarchy) continue;
					Camera c = go.GetComponent<Camera>();
					if (c == null || !c.enabled) continue;
					if (go.tag == "MainCamera") return c;
					if (first == null) first = c;
				}
				return first;
			}
		}

		// Screen pixels (origin bottom-left) and depth to a point in camera space, and back.
		private Vector3 ScreenToCamera(Vector3 p)
		{
			float nx = p.x / Screen.width * 2 - 1, ny = p.y / Screen.height * 2 - 1;
			if (orthographic) return new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, p.z);
			float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector3(nx * h * aspect * p.z, ny * h * p.z, p.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) { return transform.TransformPoint(Unscaled(ScreenToCamera(position))); }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = transform.rotation == Quaternion.identity ? position - transform.position : Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float nx, ny;
			if (orthographic)
			{
				nx = c.x / (orthographicSize * aspect);
				ny = c.y / orthographicSize;
			}
			else
			{
				float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
				nx = c.x / (c.z * h * aspect);
				ny = c.y / (c.z * h);
			}
			return new Vector3((nx + 1) * 0.5f * Screen.width, (ny + 1) * 0.5f * Screen.height, c.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			if (orthographic) return new Ray(near, transform.forward);
			return new Ray(transform.position, near - transform.position);
		}

		// Camera space ignores the camera's scale, as in Unity.
		private Vector3 Unscaled(Vector3 p)
		{
			Vector3 s = transform.lossyScale;
			return new Vector3(s.x != 0 ? p.x / s.x : 0, s.y != 0 ? p.y / s.y : 0, s.z != 0 ? p.z / s.z : 0);
		}
	}

	// Sound is not played: the source only keeps its settings and whether it was told to play.
	public sealed class AudioSource : Behaviour
	{
		public bool loop;
		public float volume = 1;
		private bool m_Playing;

		public bool isPlaying { get { return m_Playing; } }
		public void Play() { m_Playing = true; }
		public void Stop() { m_Playing = false; }
	}

	public class GUIElement : Behaviour { }

	// Text of the old UI: the host lists these (EngineHost.GUITexts) to show what is on screen.
	public sealed class GUIText : GUIElement
	{
		public string text = "";
		public TextAnchor anchor;
		public Font font;
		public Vector2 pixelOffset;
		private Material m_Material;

		public Material material
		{
			get { if (m_Material == null) m_Material = new Material(Shader.Find("Font")); return m_Material; }
			set { m_Material = value; }
		}

		internal override void OnCloned(Component original) { m_Material = null; }
	}
}
