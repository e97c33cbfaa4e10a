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
		public float fieldOfView = 60;
		public float aspect = (float)Screen.width / Screen.height;
		public float nearClipPlane = 0.3f, farClipPlane = 1000;
		public float depth;
		public Color backgroundColor = Color.black;
		public int cullingMask = -1;

		// The enabled camera tagged "MainCamera", else the first enabled camera.
		public static Camera main {
			get {
				Camera first = null;
				foreach (Camera c in allCameras) {
					if (c.CompareTag("MainCamera")) return c;
					if (first == null) first = c;
				}
				return first;
			}
		}

		public static Camera[] allCameras {
			get {
				List<Camera> l = new List<Camera>();
				foreach (Camera c in FindObjectsOfType<Camera>()) if (c.enabled) l.Add(c);
				return l.ToArray();
			}
		}

		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }

		public Vector3 WorldToViewportPoint(Vector3 position) {
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3(p.x / (2 * orthographicSize * aspect) + 0.5f, p.y / (2 * orthographicSize) + 0.5f, p.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 position) {
			Vector3 p = new Vector3((position.x - 0.5f) * 2 * orthographicSize * aspect, (position.y - 0.5f) * 2 * orthographicSize, position.z);
			return transform.position + transform.rotation * p;
		}
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			return ViewportToWorldPoint(new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z));
		}
	}

	public class Sprite : Object
	{
		// A 100x100 pixel sprite at 100 pixels per unit unless set.
		public Bounds bounds = new Bounds(Vector3.zero, new Vector3(1, 1, 0.2f));
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;

		public override Bounds bounds {
			get {
				if (sprite == null) return base.bounds;
				Bounds b = sprite.bounds;
				return new Bounds(transform.TransformPoint(b.center), Abs(Vector3.Scale(transform.lossyScale, b.size)));
			}
		}
		static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
	}

	public class Collider : Component
	{
		public bool enabled = true;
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

	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum AnimationCullingType { AlwaysAnimate, BasedOnRenderers, BasedOnClipBounds, BasedOnUserBounds }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationClip : Object
	{
		// Seconds; a clip plays until its time passes the length.
		public float length = 1;
		public float frameRate = 60;
		public WrapMode wrapMode;
		public bool legacy = true;
	}

	public class AnimationState
	{
		internal Animation m_Animation;
		public AnimationClip clip;
		public string name;
		public float speed = 1;
		public float time;
		public float weight = 1;
		public int layer;
		public bool enabled;
		public WrapMode wrapMode;

		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }

		public float length { get { return clip != null ? clip.length : 0; } }
		public float normalizedTime {
			get { return length > 0 ? time / length : 0; }
			set { time = value * length; }
		}
	}

	// Legacy animation: a playing state advances its time by deltaTime * speed after Update and stops when it
	// passes its clip's end (the start when playing backwards), unless it loops.
	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> m_States = new List<AnimationState>();
		public AnimationClip clip;
		public bool playAutomatically = true;
		public bool animatePhysics;
		public AnimationCullingType cullingType;
		public WrapMode wrapMode;

		public AnimationState this[string name] {
			get { foreach (AnimationState s in m_States) if (s.name == name) return s; return null; }
		}

		public bool isPlaying { get { foreach (AnimationState s in m_States) if (s.enabled) return true; return false; } }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }
		public int GetClipCount() { return m_States.Count; }
		public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s != null ? s.clip : null; }

		public void AddClip(AnimationClip clip, string newName) {
			RemoveClip(newName);
			m_States.Add(new AnimationState { m_Animation = this, clip = clip, name = newName, wrapMode = clip.wrapMode });
			if (this.clip == null) this.clip = clip;
		}
		public void RemoveClip(AnimationClip clip) { m_States.RemoveAll(s => s.clip == clip); }
		public void RemoveClip(string clipName) { m_States.RemoveAll(s => s.name == clipName); }

		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(PlayMode mode) { return Play(); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		public bool Play(string animation, PlayMode mode) {
			AnimationState state = this[animation];
			if (state == null) { Debug.Log("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
			foreach (AnimationState s in m_States) if (s != state && (mode == PlayMode.StopAll || s.layer == state.layer)) Halt(s);
			state.enabled = true;
			return true;
		}
		public void CrossFade(string animation) { Play(animation); }

		public void Stop() { foreach (AnimationState s in m_States) Halt(s); }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) Halt(s); }
		public void Rewind() { foreach (AnimationState s in m_States) s.time = 0; }
		public void Rewind(string name) { AnimationState s = this[name]; if (s != null) s.time = 0; }
		public void Sample() { }

		static void Halt(AnimationState s) { s.enabled = false; s.time = 0; }

		public IEnumerator GetEnumerator() { return m_States.ToArray().GetEnumerator(); }

		void Start() {
			if (playAutomatically && clip != null) Play();
		}

		void Update() {
			float dt = Time.deltaTime;
			foreach (AnimationState s in m_States) {
				if (!s.enabled) continue;
				s.time += dt * s.speed;
				WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
				if (mode == WrapMode.Loop || mode == WrapMode.PingPong) { if (s.length > 0) s.time = Mathf.Repeat(s.time, s.length); continue; }
				if (mode == WrapMode.ClampForever) { s.time = Mathf.Clamp(s.time, 0, s.length); continue; }
				if (s.speed >= 0 ? s.time >= s.length : s.time <= 0) Halt(s);
			}
		}

		internal override void OnCloned() {
			List<AnimationState> states = new List<AnimationState>();
			foreach (AnimationState s in m_States) {
				AnimationState c = s.Copy();
				c.m_Animation = this;
				states.Add(c);
			}
			m_States = states;
		}
	}

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0; }
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}

	// Cubic Hermite between keys (with their tangents), clamped outside the first and last key.
	[Serializable]
	public class AnimationCurve
	{
		Keyframe[] m_Keys;

		public AnimationCurve(params Keyframe[] keys) { m_Keys = keys ?? new Keyframe[0]; }
		public AnimationCurve() : this(new Keyframe[0]) { }

		public Keyframe[] keys {
			get { return (Keyframe[])m_Keys.Clone(); }
			set { m_Keys = value ?? new Keyframe[0]; Array.Sort(m_Keys, (a, b) => a.time.CompareTo(b.time)); }
		}
		public int length { get { return m_Keys.Length; } }
		public Keyframe this[int index] { get { return m_Keys[index]; } }

		public int AddKey(float time, float value) {
			List<Keyframe> l = new List<Keyframe>(m_Keys) { new Keyframe(time, value) };
			keys = l.ToArray();
			return Array.FindIndex(m_Keys, k => k.time == time);
		}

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
		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd) {
			return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
		}
	}

	public class ParticleSystem : Component
	{
		bool? m_Playing;
		public bool playOnAwake = true;
		public bool loop = true;
		public int particleCount;

		public bool isPlaying { get { return m_Playing ?? playOnAwake; } }
		public bool isStopped { get { return !isPlaying; } }
		public void Play() { m_Playing = true; }
		public void Stop() { m_Playing = false; }
		public void Clear() { particleCount = 0; }
		public void Emit(int count) { particleCount += count; }
	}

	public sealed class Shader : Object
	{
		public static void WarmupAllShaders() { }
	}
}
