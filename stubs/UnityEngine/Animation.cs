// Stand-in for the Unity engine: legacy animation. Clips have only a name and a length (from the prefab file);
// the states play on the simulated clock so that animations end and the game moves on. No pose is computed.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, ClampForever = 8 }

	public enum AnimationBlendMode { Additive = 1 }

	public sealed class AnimationClip : Object
	{
		internal float m_Length;
		public float length { get { return m_Length; } }
		public WrapMode wrapMode;
	}

	public class TrackedReference
	{
		public static bool operator ==(TrackedReference x, TrackedReference y) { return ReferenceEquals(x, y); }
		public static bool operator !=(TrackedReference x, TrackedReference y) { return !ReferenceEquals(x, y); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
	}

	public sealed class AnimationState : TrackedReference
	{
		internal Animation m_Animation;
		internal AnimationClip m_Clip;
		internal string m_Name;

		public bool enabled;
		public float time;
		public float speed = 1;
		public float weight;
		public int layer;
		public WrapMode wrapMode;
		public AnimationBlendMode blendMode;

		public string name { get { return m_Name; } set { m_Name = value; } }
		public AnimationClip clip { get { return m_Clip; } }
		public float length { get { return m_Clip.length; } }

		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }

		internal WrapMode EffectiveWrapMode
		{
			get
			{
				if (wrapMode != WrapMode.Default) return wrapMode;
				if (m_Animation.wrapMode != WrapMode.Default) return m_Animation.wrapMode;
				return m_Clip.wrapMode;
			}
		}
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		private List<AnimationState> m_States = new List<AnimationState>();
		public WrapMode wrapMode;
		public AnimationClip clip;

		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState s in m_States)
					if (s.m_Name == name) return s;
				return null;
			}
		}

		public IEnumerator GetEnumerator() { return m_States.ToArray().GetEnumerator(); }

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState s = this[newName];
			if (s == null)
			{
				s = new AnimationState();
				s.m_Animation = this;
				s.m_Name = newName;
				m_States.Add(s);
			}
			s.m_Clip = clip;
			if (this.clip == null) this.clip = clip;
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in m_States)
					if (s.enabled) return true;
				return false;
			}
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.enabled;
		}

		// Plays the state at full weight and stops the others of its layer; a playing state is not rewound.
		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState other in m_States)
				if (other != s && other.layer == s.layer && other.enabled) { other.enabled = false; other.time = 0; }
			if (!s.enabled) s.time = 0;
			s.enabled = true;
			s.weight = 1;
			return true;
		}

		// No blending is computed: a cross-fade switches at once.
		public void CrossFade(string animation) { Play(animation); }

		public void Stop(string name)
		{
			AnimationState s = this[name];
			if (s != null) { s.enabled = false; s.time = 0; }
		}

		public void Sample() { }

		internal override void OnCloned(Component original)
		{
			List<AnimationState> states = new List<AnimationState>();
			foreach (AnimationState s in m_States)
			{
				AnimationState copy = s.Copy();
				copy.m_Animation = this;
				states.Add(copy);
			}
			m_States = states;
		}

		// Once: a state that has reached its end is seen at the end for one frame, then stops and rewinds
		// (the game waits for `time >= length`). Loop and ClampForever run on.
		private void Advance(float dt)
		{
			foreach (AnimationState s in m_States)
			{
				if (!s.enabled) continue;
				WrapMode mode = s.EffectiveWrapMode;
				if ((mode == WrapMode.Default || mode == WrapMode.Once) && s.time >= s.length)
				{
					s.enabled = false;
					s.time = 0;
					continue;
				}
				s.time += dt * s.speed;
			}
		}

		internal static void Advance(float dt, List<GameObject> objects)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				Animation a = go.GetComponent<Animation>();
				if (a != null && a.enabled) a.Advance(dt);
			}
		}
	}
}
