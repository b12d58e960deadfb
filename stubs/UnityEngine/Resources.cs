// Stand-in for the Unity engine: Resources. Text assets (.txt, .xml, .json, .bytes) and prefabs (.prefab, the
// text format below) are read from every folder named "Resources" under the roots the host sets
// (EngineHost.ResourceRoots). Missing art comes back as a blank placeholder of the asked type; a missing text
// asset or prefab is null.
//
// Prefab format (no art: nodes, components and animation clips with their lengths):
//     # comment
//     node Meshes_Prefab
//       component Animation
//       clip idle_01 2.5
//       node B_Root 0 1.2 0
//         node B_Chest
//       node Body_Mesh
//         component SkinnedMeshRenderer
//         texture Main_T0
// Two spaces of indentation per level give the tree; the first node is the root. `node NAME [X Y Z]` starts a
// node (optional local position); `component X` adds an engine component or a game MonoBehaviour found by type
// name; `clip NAME SECONDS` adds a clip to the node's Animation (added if missing); `texture NAME` names the
// placeholder texture of the node's renderer material (default: the node's name). Renderers get a blank
// material with a placeholder texture, SkinnedMeshRenderer a blank shared mesh.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public sealed class Resources
	{
		private static readonly string[] s_TextExtensions = { ".txt", ".xml", ".json", ".bytes" };
		private static Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
		private static List<string> s_Folders;

		internal static void Reset()
		{
			s_Cache.Clear();
			s_Folders = null;
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = systemTypeInstance.Name + ":" + path;
			Object found;
			if (s_Cache.TryGetValue(key, out found)) return found;
			found = LoadUncached(path, systemTypeInstance);
			if ((object)found != null) s_Cache[key] = found;
			return found;
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

		private static List<string> Folders
		{
			get
			{
				if (s_Folders == null)
				{
					s_Folders = new List<string>();
					foreach (string root in EngineHost.ResourceRoots)
						if (Directory.Exists(root))
							foreach (string dir in Directory.GetDirectories(root, "Resources", SearchOption.AllDirectories))
								s_Folders.Add(dir);
					s_Folders.Sort(StringComparer.Ordinal);
				}
				return s_Folders;
			}
		}

		private static string FindFile(string path, string[] extensions)
		{
			foreach (string folder in Folders)
				foreach (string ext in extensions)
				{
					string file = Path.Combine(folder, path + ext);
					if (File.Exists(file)) return file;
				}
			return null;
		}

		private static Object LoadUncached(string path, Type type)
		{
			if (type.IsAssignableFrom(typeof(TextAsset)))
			{
				string file = FindFile(path, s_TextExtensions);
				if (file != null)
				{
					TextAsset asset = new TextAsset();
					asset.m_Text = File.ReadAllText(file);
					asset.name = Path.GetFileName(path);
					return asset;
				}
			}
			if (type.IsAssignableFrom(typeof(GameObject)))
			{
				string file = FindFile(path, new string[] { ".prefab" });
				if (file != null) return LoadPrefab(file);
			}
			if (type == typeof(Object)) type = PlaceholderTypeFor(path);
			if (type == null || type == typeof(TextAsset) || type == typeof(GameObject)) return null;
			return Placeholder(type, Path.GetFileName(path));
		}

		// Untyped loads of missing art: the kind of asset is told by the folder, as the game's paths name them.
		private static Type PlaceholderTypeFor(string path)
		{
			string p = "/" + path.ToLowerInvariant();
			if (p.Contains("/textures/")) return typeof(Texture2D);
			if (p.Contains("/shaders/")) return typeof(Shader);
			if (p.Contains("/fonts/")) return typeof(Font);
			if (p.StartsWith("/_gc/") || p.Contains("/materials/")) return typeof(Material);
			return null;
		}

		internal static Object Placeholder(Type type, string name)
		{
			Object o;
			if (type == typeof(Texture) || type == typeof(Texture2D)) o = new Texture2D();
			else if (type == typeof(Shader)) return Shader.Find(name);
			else if (type == typeof(Material)) o = new Material(Shader.Find("Diffuse"));
			else if (type == typeof(Font)) o = (Object)Activator.CreateInstance(type, true);
			else return null;
			o.name = name;
			return o;
		}

		// ---------------------------------------------------------------- prefabs

		private static GameObject LoadPrefab(string file)
		{
			GameObject root = null;
			List<GameObject> stack = new List<GameObject>();
			int number = 0;
			foreach (string raw in File.ReadAllLines(file))
			{
				number++;
				string line = raw.TrimEnd();
				string trimmed = line.TrimStart();
				if (trimmed.Length == 0 || trimmed.StartsWith("#")) continue;
				int depth = (line.Length - trimmed.Length) / 2;
				string[] words = trimmed.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if (words[0] == "node" && words.Length >= 2)
				{
					if (depth > stack.Count || (depth == 0 && root != null))
					{
						Debug.LogError(file + ":" + number + ": misplaced node");
						continue;
					}
					GameObject go = new GameObject(words[1], false);
					if (words.Length >= 5) go.transform.localPosition = new Vector3(ParseFloat(words[2]), ParseFloat(words[3]), ParseFloat(words[4]));
					if (depth > 0) go.transform.SetParentRaw(stack[depth - 1].transform);
					else root = go;
					stack.RemoveRange(depth, stack.Count - depth);
					stack.Add(go);
					continue;
				}
				if (stack.Count == 0 || depth != stack.Count)
				{
					Debug.LogError(file + ":" + number + ": line outside a node");
					continue;
				}
				GameObject node = stack[stack.Count - 1];
				if (words[0] == "component" && words.Length >= 2)
				{
					Type t = Engine.FindComponentType(words[1]);
					if (t == null) Debug.LogError(file + ":" + number + ": unknown component " + words[1]);
					else SetUp(Engine.AddComponent(node, t), node.name);
				}
				else if (words[0] == "clip" && words.Length >= 3)
				{
					Animation anim = node.GetComponent<Animation>() ?? (Animation)Engine.AddComponent(node, typeof(Animation));
					AnimationClip clip = new AnimationClip();
					clip.name = words[1];
					clip.m_Length = ParseFloat(words[2]);
					anim.AddClip(clip, words[1]);
				}
				else if (words[0] == "texture" && words.Length >= 2 && node.renderer != null)
				{
					node.renderer.sharedMaterial.mainTexture.name = words[1];
				}
				else Debug.LogError(file + ":" + number + ": cannot read '" + trimmed + "'");
			}
			return root;
		}

		private static void SetUp(Component c, string name)
		{
			Renderer r = c as Renderer;
			if (r != null)
			{
				Material m = new Material(Shader.Find("Diffuse"));
				m.name = name;
				m.mainTexture = Placeholder(typeof(Texture2D), name) as Texture;
				r.sharedMaterial = m;
			}
			if (c is SkinnedMeshRenderer) ((SkinnedMeshRenderer)c).sharedMesh = new Mesh();
		}

		private static float ParseFloat(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
	}
}
