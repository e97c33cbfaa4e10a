// Stand-in for the Unity engine: Camera, Renderer, SpriteRenderer, Sprite, Collider, BoxCollider, Animation and
// its clips, states and curves, ParticleSystem and Shader.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	// Orthographic mapping: the view is orthographicSize high (half) and aspect times as wide, looking along the
	// camera's forward axis.
	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5;
		// A 1280x720 screen.
		public float aspect = 16f / 9;

		// The enabled camera tagged "MainCamera", else the first enabled camera.
		public static Camera main {
			get {
				Camera first = null;
				foreach (Camera c in FindObjectsOfType<Camera>()) {
					if (!c.enabled) continue;
					if (c.CompareTag("MainCamera")) return c;
					if (first == null) first = c;
				}
				return first;
			}
		}

		public Vector3 WorldToViewportPoint(Vector3 position) {
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3(p.x / (2 * orthographicSize * aspect) + 0.5f, p.y / (2 * orthographicSize) + 0.5f, p.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 position) {
			Vector3 p = new Vector3((position.x - 0.5f) * 2 * orthographicSize * aspect, (position.y - 0.5f) * 2 * orthographicSize, position.z);
			return transform.position + transform.rotation * p;
		}
	}

	public class Sprite : Object
	{
		// A 100x100 pixel sprite at 100 pixels per unit unless set.
		public Bounds bounds = new Bounds(Vector3.zero, new Vector3(1, 1, 0.2f));
	}

	public class Renderer : Component
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		// World-space box around the eight transformed corners.
		public override Bounds bounds {
			get {
				Vector3 h = size * 0.5f;
				Bounds b = new Bounds(transform.TransformPoint(center), Vector3.zero);
				for (int i = 0; i < 8; i++)
					b.Encapsulate(transform.TransformPoint(center + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z)));
				return b;
			}
		}
	}

	public enum AnimationCullingType { AlwaysAnimate }

	public class AnimationClip : Object
	{
		// Seconds; a clip plays until its time passes the length.
		public float length = 1;
	}

	public class AnimationState
	{
		public AnimationClip clip;
		public string name;
		public float speed = 1;
		public float time;
		public bool enabled;

		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }

		public float length { get { return clip != null ? clip.length : 0; } }
		public float normalizedTime {
			get { return length > 0 ? time / length : 0; }
			set { time = value * length; }
		}
	}

	// Legacy animation: a playing state advances its time by deltaTime * speed after Update and stops when it
	// passes its clip's end (the start when playing backwards).
	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> m_States = new List<AnimationState>();
		public AnimationClip clip;
		public bool playAutomatically = true;
		public bool animatePhysics;
		public AnimationCullingType cullingType;

		public AnimationState this[string name] {
			get { foreach (AnimationState s in m_States) if (s.name == name) return s; return null; }
		}

		public bool isPlaying { get { foreach (AnimationState s in m_States) if (s.enabled) return true; return false; } }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

		public void AddClip(AnimationClip clip, string newName) {
			m_States.RemoveAll(s => s.name == newName);
			m_States.Add(new AnimationState { clip = clip, name = newName });
			if (this.clip == null) this.clip = clip;
		}
		public void RemoveClip(AnimationClip clip) { m_States.RemoveAll(s => s.clip == clip); }

		public bool Play() { return clip != null && Play(clip.name); }
		// Every state is on layer 0, so playing one stops the others.
		public bool Play(string animation) {
			AnimationState state = this[animation];
			if (state == null) { Debug.Log("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
			foreach (AnimationState s in m_States) if (s != state) Halt(s);
			state.enabled = true;
			return true;
		}

		static void Halt(AnimationState s) { s.enabled = false; s.time = 0; }

		// Walks the live states by index, as the engine does.
		public IEnumerator GetEnumerator() { for (int i = 0; i < m_States.Count; i++) yield return m_States[i]; }

		void Start() {
			if (playAutomatically && clip != null) Play();
		}

		void Update() {
			float dt = Time.deltaTime;
			foreach (AnimationState s in m_States) {
				if (!s.enabled) continue;
				s.time += dt * s.speed;
				if (s.speed >= 0 ? s.time >= s.length : s.time <= 0) Halt(s);
			}
		}

		internal override void OnCloned() {
			List<AnimationState> states = new List<AnimationState>();
			foreach (AnimationState s in m_States) states.Add(s.Copy());
			m_States = states;
		}
	}

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}

	// Cubic Hermite between keys (with their tangents), clamped outside the first and last key.
	[Serializable]
	public class AnimationCurve
	{
		Keyframe[] m_Keys;

		public AnimationCurve(params Keyframe[] keys) { m_Keys = keys; }

		public float Evaluate(float time) {
			if (m_Keys.Length == 0) return 0;
			if (time <= m_Keys[0].time) return m_Keys[0].value;
			Keyframe last = m_Keys[m_Keys.Length - 1];
			if (time >= last.time) return last.value;
			int i = 1;
			while (m_Keys[i].time < time) i++;
			Keyframe a = m_Keys[i - 1], b = m_Keys[i];
			float dt = b.time - a.time;
			if (dt <= 0) return b.value;
			float t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
			return (2 * t3 - 3 * t2 + 1) * a.value + (t3 - 2 * t2 + t) * dt * a.outTangent + (-2 * t3 + 3 * t2) * b.value + (t3 - t2) * dt * b.inTangent;
		}

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) {
			float s = timeEnd != timeStart ? (valueEnd - valueStart) / (timeEnd - timeStart) : 0;
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0, s), new Keyframe(timeEnd, valueEnd, s, 0));
		}
	}

	public class ParticleSystem : Component
	{
		bool m_Stopped;

		// Plays from the start until stopped.
		public bool isPlaying { get { return !m_Stopped; } }
		public void Stop() { m_Stopped = true; }
	}

	public sealed class Shader : Object
	{
		public static void WarmupAllShaders() { }
	}
}
