// Stand-in for the Unity engine: the runtime behind the object model. It keeps the scene's objects, sends the
// messages (Awake, Start, Update, LateUpdate, OnGUI, OnDisable) by reflection, runs the
// coroutines on the simulated clock, destroys objects at the end of the frame and loads scenes from the table
// that the host registers. The host drives it through EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static List<GameObject> s_Objects = new List<GameObject>();
		internal static List<Object> s_DestroyQueue = new List<Object>();
		internal static List<MonoBehaviour> s_AwakeQueue = new List<MonoBehaviour>();
		internal static int s_Deferring;
		internal static Dictionary<int, Action> s_Scenes = new Dictionary<int, Action>();
		internal static Dictionary<string, int> s_SceneNames = new Dictionary<string, int>();
		internal static int s_LoadedLevel = -1;
		internal static int s_PendingLevel = -1;
		internal static float s_Step = 1f / 30f;
		internal static float s_Time;
		internal static int s_FrameCount;
		private static Dictionary<string, MethodInfo> s_Messages = new Dictionary<string, MethodInfo>();
		private static Dictionary<string, Type> s_ComponentTypes = new Dictionary<string, Type>();

		// ---------------------------------------------------------------- messages

		// The most-derived declaration of a message, whatever its access.
		internal static MethodInfo FindMessage(Type type, string name, int argCount)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (s_Messages.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == argCount) { found = m; break; }
				if (found != null) break;
			}
			s_Messages[key] = found;
			return found;
		}

		internal static object Send(MonoBehaviour b, string message, params object[] args)
		{
			MethodInfo m = FindMessage(b.GetType(), message, args.Length);
			if (m == null) return null;
			try
			{
				return m.Invoke(b, args);
			}
			catch (TargetInvocationException e)
			{
				Exception inner = e.InnerException ?? e;
				Debug.Report(LogType.Exception, inner.GetType().Name + ": " + inner.Message + "\n" + inner.StackTrace);
				return null;
			}
		}

		internal static void SendToTree(GameObject go, string message)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.m_Awoken && b.enabled && !b.m_Destroyed) Send(b, message);
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray()) SendToTree(child.m_GameObject, message);
		}

		// ---------------------------------------------------------------- components

		internal static Type FindComponentType(string name)
		{
			Type t;
			if (s_ComponentTypes.TryGetValue(name, out t)) return t;
			t = typeof(Object).Assembly.GetType("UnityEngine." + name);
			if (t == null)
			{
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					Type candidate = a.GetType(name);
					if (candidate != null && typeof(Component).IsAssignableFrom(candidate)) { t = candidate; break; }
				}
			}
			if (t != null && !typeof(Component).IsAssignableFrom(t)) t = null;
			if (t != null) s_ComponentTypes[name] = t;
			return t;
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = go;
			go.m_Components.Add(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && go.m_InScene)
			{
				if (s_Deferring > 0) s_AwakeQueue.Add(b);
				else Awake(b);
			}
			return c;
		}

		private static void Awake(MonoBehaviour b)
		{
			if (b.m_Awoken || b.m_Destroyed || !b.m_GameObject.activeInHierarchy) return;
			b.m_Awoken = true;
			Send(b, "Awake");
		}

		// Behaviours added while their object was inactive wake when it becomes active.
		internal static void WakeTree(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
				if (c is MonoBehaviour) Awake((MonoBehaviour)c);
			foreach (Transform child in go.m_Transform.m_Children.ToArray()) WakeTree(child.m_GameObject);
		}

		// Scene building and Instantiate add whole trees first, then wake them, as Unity does.
		internal static void BeginDefer() { s_Deferring++; }

		internal static void EndDefer()
		{
			if (--s_Deferring > 0) return;
			while (s_AwakeQueue.Count > 0)
			{
				MonoBehaviour b = s_AwakeQueue[0];
				s_AwakeQueue.RemoveAt(0);
				Awake(b);
			}
		}

		// ---------------------------------------------------------------- destruction

		internal static void Destroy(Object obj)
		{
			if ((object)obj != null && !s_DestroyQueue.Contains(obj)) s_DestroyQueue.Add(obj);
		}

		/// <summary>
		/// Destroying sends OnDisable but never OnDestroy in this stub, whereas Unity also sends
		/// OnDestroy to the behaviours of an object or component it destroys.
		/// </summary>
		internal static void DestroyImmediate(Object obj)
		{
			if ((object)obj == null || obj.m_Destroyed) return;
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (go != null)
			{
				if (go.activeInHierarchy) SendToTree(go, "OnDisable");
				go.m_Transform.SetParentRaw(null);
				MarkDestroyed(go);
			}
			else if (c is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			}
			else if (c != null)
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.m_Awoken && b.enabled && c.m_GameObject.activeInHierarchy) Send(b, "OnDisable");
				c.m_GameObject.m_Components.Remove(c);
				c.m_Destroyed = true;
			}
			else obj.m_Destroyed = true;
		}

		private static void MarkDestroyed(GameObject go)
		{
			foreach (Transform child in go.m_Transform.m_Children) MarkDestroyed(child.m_GameObject);
			foreach (Component c in go.m_Components) c.m_Destroyed = true;
			go.m_Destroyed = true;
			s_Objects.Remove(go);
		}

		internal static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component ? ((Component)target).m_GameObject : target as GameObject;
			if (go != null) go.m_Transform.root.m_GameObject.m_Persistent = true;
		}

		// ---------------------------------------------------------------- Instantiate

		internal static Object Instantiate(Object original)
		{
			if ((object)original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if (go == null && comp == null)
			{
				Object copy = original.Clone();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			BeginDefer();
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CloneTree(go ?? comp.m_GameObject, map);
			root.name = root.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Value is Component) RemapFields((Component)pair.Value, map);
			EndDefer();
			return go != null ? (Object)root : map[comp];
		}

		private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject clone = new GameObject(source.name);
			map[source] = clone;
			map[source.m_Transform] = clone.m_Transform;
			clone.layer = source.layer;
			clone.tag = source.tag;
			clone.m_ActiveSelf = source.m_ActiveSelf;
			clone.m_Transform.localPosition = source.m_Transform.localPosition;
			clone.m_Transform.localRotation = source.m_Transform.localRotation;
			clone.m_Transform.localScale = source.m_Transform.localScale;
			foreach (Component c in source.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component copy = (Component)c.Clone();
				copy.m_GameObject = clone;
				copy.OnCloned(c);
				clone.m_Components.Add(copy);
				map[c] = copy;
				if (copy is MonoBehaviour) s_AwakeQueue.Add((MonoBehaviour)copy);
			}
			foreach (Transform child in source.m_Transform.m_Children)
				CloneTree(child.m_GameObject, map).m_Transform.SetParentRaw(clone.m_Transform);
			return clone;
		}

		// References into the copied tree point at the copies, as Unity's Instantiate does.
		private static void RemapFields(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(c);
					Object o = value as Object;
					Object mapped;
					if ((object)o != null && map.TryGetValue(o, out mapped)) f.SetValue(c, mapped);
					else if (value is Object[])
					{
						Object[] array = (Object[])((Object[])value).Clone();
						for (int i = 0; i < array.Length; i++)
							if ((object)array[i] != null && map.TryGetValue(array[i], out mapped)) array[i] = mapped;
						f.SetValue(c, array);
					}
				}
			}
		}

		// ---------------------------------------------------------------- coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine();
			co.m_Owner = owner;
			co.m_Routine = routine;
			owner.m_Coroutines.Add(co);
			Step(co);
			return co;
		}

		private static void Step(Coroutine co)
		{
			bool more;
			try
			{
				more = co.m_Routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.Report(LogType.Exception, e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
				more = false;
			}
			if (!more)
			{
				co.m_Done = true;
				co.m_Owner.m_Coroutines.Remove(co);
				return;
			}
			co.m_Waiting = co.m_Routine.Current;
			co.m_Frame = s_FrameCount;
			WaitForSeconds wait = co.m_Waiting as WaitForSeconds;
			if (wait != null) co.m_WaitUntil = s_Time + wait.m_Seconds;
		}

		private static bool Ready(Coroutine co)
		{
			object w = co.m_Waiting;
			if (w is WaitForSeconds) return s_Time >= co.m_WaitUntil;
			if (w is WWW) return ((WWW)w).isDone;
			if (w is Coroutine) return ((Coroutine)w).m_Done;
			return true;
		}

		private static void RunCoroutines(List<MonoBehaviour> behaviours)
		{
			foreach (MonoBehaviour b in behaviours)
			{
				if (!Alive(b)) continue;
				foreach (Coroutine co in b.m_Coroutines.ToArray())
					if (!co.m_Done && co.m_Frame != s_FrameCount && Ready(co)) Step(co);
			}
		}

		// ---------------------------------------------------------------- the frame

		private static bool Alive(MonoBehaviour b)
		{
			return !b.m_Destroyed && b.m_Awoken && b.enabled && b.m_GameObject.activeInHierarchy;
		}

		internal static void Frame()
		{
			// Time here advances by the fixed s_Step of 1/30 s per frame, and stays at zero on the
			// first frame, whereas Unity advances its time by how long each frame really took.
			if (s_FrameCount > 0) s_Time += s_Step;
			s_FrameCount++;
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject go in s_Objects.ToArray())
				foreach (Component c in go.m_Components.ToArray())
					if (c is MonoBehaviour) behaviours.Add((MonoBehaviour)c);
			foreach (MonoBehaviour b in behaviours)
				if (Alive(b) && !b.m_Started) { b.m_Started = true; Send(b, "Start"); }
			foreach (MonoBehaviour b in behaviours)
				if (Alive(b) && b.m_Started) Send(b, "Update");
			RunCoroutines(behaviours);
			foreach (MonoBehaviour b in behaviours)
				if (Alive(b) && b.m_Started) Send(b, "LateUpdate");
			GUI.BeginFrame();
			// OnGUI is sent once per frame here, while Unity calls it several times per frame,
			// once for each GUI event such as layout, repaint and input.
			foreach (MonoBehaviour b in behaviours)
				if (Alive(b) && b.m_Started && FindMessage(b.GetType(), "OnGUI", 0) != null)
				{
					GUI.BeginOnGUI();
					Send(b, "OnGUI");
				}
			GUI.EndFrame();
			EndOfFrame();
		}

		private static void EndOfFrame()
		{
			while (s_DestroyQueue.Count > 0)
			{
				Object o = s_DestroyQueue[0];
				s_DestroyQueue.RemoveAt(0);
				DestroyImmediate(o);
			}
			WWW.WaitForPending();
			Animation.Advance(s_Step, s_Objects);
			if (s_PendingLevel >= 0)
			{
				int level = s_PendingLevel;
				s_PendingLevel = -1;
				LoadScene(level);
			}
		}

		// Ends the scene (all but DontDestroyOnLoad objects) and builds scene `level` from the table.
		internal static void LoadScene(int level)
		{
			Action build;
			if (!s_Scenes.TryGetValue(level, out build))
			{
				Debug.LogError("Level '" + level + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in s_Objects.ToArray())
				if (!go.m_Destroyed && go.m_Transform.m_Parent == null && !go.m_Persistent) DestroyImmediate(go);
			s_LoadedLevel = level;
			BeginDefer();
			try
			{
				build();
			}
			finally
			{
				EndDefer();
			}
			if (EngineHost.SceneLoaded != null) EngineHost.SceneLoaded(level);
		}
	}
}
