// Stand-in for the Unity engine: the frame driver (StandIn, not Unity API), the life-cycle messages, coroutines,
// invokes, deferred destroys and level loading, with the yield instructions Unity scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal string m_Method;
		// Nested IEnumerators yielded directly run on top of the one that yielded them.
		internal readonly List<IEnumerator> m_Routines = new List<IEnumerator>();
		internal readonly List<Coroutine> m_Waiters = new List<Coroutine>();
		internal object m_Wait;
		internal float m_ResumeAt;
		internal int m_Frame;
		internal bool m_Done;
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string m_Level;
		internal int m_Frames;
		internal bool m_Done;
		public bool isDone { get { return m_Done; } }
		/// <summary>
		/// Unity's progress follows the actual loading work, but here it rises by 0.1 per Step and
		/// reaches 1 on the tenth Step after LoadLevelAsync, the same Step in which the level
		/// loads.
		/// </summary>
		public float progress { get { return Math.Min(1f, m_Frames * 0.1f); } }
	}

	// The engine's own driver for the start and the tests.
	public static class StandIn
	{
		internal static int s_Building, s_Suppress, s_Frame;
		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		internal static List<GameObject> s_Capture;
		internal static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
		internal static readonly List<Invoked> s_Invokes = new List<Invoked>();
		internal static readonly List<Coroutine> s_Routines = new List<Coroutine>();
		internal static readonly List<AsyncOperation> s_Loads = new List<AsyncOperation>();
		internal static readonly Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>();
		internal static string s_PendingLevel;
		static readonly List<Behaviour> s_Starts = new List<Behaviour>();
		static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		static readonly List<string> s_SceneOrder = new List<string>();
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> s_Methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		internal class Invoked
		{
			public MonoBehaviour owner;
			public string method;
			public float at, rate;
		}

		// Folder of PlayerPrefs and other stand-in data: env GAME_DATA_PATH, default $HOME/.game-data.
		public static string DataPath {
			get {
				string p = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				if (!string.IsNullOrEmpty(p)) return p;
				string home = Environment.GetEnvironmentVariable("HOME");
				if (string.IsNullOrEmpty(home)) home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
				return Path.Combine(home, ".game-data");
			}
		}

		// Destroys every object (sending OnDisable/OnDestroy), forgets scenes, prefabs, coroutines and loaded
		// assets, sets the clock to 0, re-reads PlayerPrefs from DataPath and re-seeds Random.
		public static void Reset() {
			s_Building = 0;
			s_Suppress = 0;
			s_Capture = null;
			foreach (GameObject go in s_Objects.ToArray()) if (go.transform.m_Parent == null) DestroyNow(go);
			s_Objects.Clear();
			s_Destroys.Clear();
			s_Invokes.Clear();
			s_Routines.Clear();
			s_Loads.Clear();
			s_Starts.Clear();
			s_Prefabs.Clear();
			s_Scenes.Clear();
			s_SceneOrder.Clear();
			s_PendingLevel = null;
			s_Frame = 0;
			Time.Reset();
			Application.Reset();
			Resources.s_Cache.Clear();
			PlayerPrefs.Load();
			Random.Reseed();
		}

		// One frame: clock, Start, Update, coroutines and invokes, LateUpdate, WaitForEndOfFrame coroutines,
		// then the destroys and level loads that were asked for.
		public static void Step(float dt = 1f / 60f) {
			// No FixedUpdate, OnGUI or physics messages are sent here, unlike Unity's player loop,
			// so scripts that rely on FixedUpdate never run it under this driver.
			s_Frame++;
			Time.Advance(dt);
			RunStarts();
			Each("Update");
			ResumeRoutines(false);
			RunInvokes();
			Each("LateUpdate");
			ResumeRoutines(true);
			RunDestroys();
			foreach (AsyncOperation op in s_Loads.ToArray()) {
				if (++op.m_Frames < 10) continue;
				s_Loads.Remove(op);
				LoadNow(op.m_Level);
				op.m_Done = true;
			}
			if (s_PendingLevel != null) {
				string level = s_PendingLevel;
				s_PendingLevel = null;
				LoadNow(level);
			}
		}

		public static void Run(float seconds, float dt = 1f / 60f) {
			int frames = (int)Math.Ceiling(seconds / dt - 1e-4);
			for (int i = 0; i < frames; i++) Step(dt);
		}

		// Sends OnApplicationQuit to every live behaviour and writes PlayerPrefs.
		public static void Quit() {
			// On quit Unity also destroys every object and sends OnDisable and OnDestroy; here
			// only OnApplicationQuit goes out, and every object stays alive until Reset.
			foreach (Behaviour b in LiveBehaviours()) Send(b, "OnApplicationQuit");
			PlayerPrefs.Save();
		}

		public static void Pause(bool paused) {
			foreach (Behaviour b in LiveBehaviours()) Send(b, "OnApplicationPause", paused, true);
		}

		// Application.LoadLevel(name) builds the scene with this: objects made inside get their fields set before
		// Awake/OnEnable, which come once the whole build is done (as when Unity loads a scene).
		public static void RegisterScene(string name, Action build) {
			if (!s_SceneOrder.Contains(name)) s_SceneOrder.Add(name);
			s_Scenes[name] = build;
		}

		// A prefab asset: every object made inside build gets no messages and is not part of the world; only
		// Instantiate'd copies live. Resources.Load<GameObject>(name) also finds it.
		public static GameObject Prefab(string name, Action<GameObject> build) {
			s_Building++;
			try {
				GameObject root = new GameObject(name);
				if (build != null) build(root);
				s_Prefabs[name] = root;
				return root;
			} finally {
				s_Building--;
			}
		}

		// Sets a field (any visibility, base classes too) or a property, as a scene or prefab would.
		public static void SetField(object target, string field, object value) {
			for (Type t = target.GetType(); t != null; t = t.BaseType) {
				FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
				if (f != null) { f.SetValue(target, Convert(value, f.FieldType)); return; }
			}
			PropertyInfo p = target.GetType().GetProperty(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (p == null || !p.CanWrite) throw new MissingFieldException(target.GetType().Name, field);
			p.SetValue(target, Convert(value, p.PropertyType), null);
		}

		static object Convert(object value, Type type) {
			if (value == null || type.IsInstanceOfType(value)) return value;
			if (type.IsEnum) return value is string ? Enum.Parse(type, (string)value) : Enum.ToObject(type, value);
			if (value is IEnumerable && !(value is string)) {
				Type element = type.IsArray ? type.GetElementType() : type.IsGenericType ? type.GetGenericArguments()[0] : null;
				List<object> items = new List<object>();
				foreach (object o in (IEnumerable)value) items.Add(Convert(o, element));
				if (type.IsArray) {
					Array a = Array.CreateInstance(element, items.Count);
					for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
					return a;
				}
				IList l = (IList)Activator.CreateInstance(type);
				foreach (object o in items) l.Add(o);
				return l;
			}
			return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}

		// ---- objects and messages ----

		internal static void Register(GameObject go) {
			if (go.m_Asset) return;
			s_Objects.Add(go);
			if (s_Capture != null) s_Capture.Add(go);
		}

		static List<GameObject> Preorder(GameObject g, List<GameObject> into = null) {
			if (into == null) into = new List<GameObject>();
			into.Add(g);
			foreach (Transform c in g.transform.m_Children) Preorder(c.gameObject, into);
			return into;
		}

		static List<Behaviour> LiveBehaviours() {
			List<Behaviour> l = new List<Behaviour>();
			foreach (GameObject go in s_Objects.ToArray())
				if (!go.m_Destroyed && go.activeInHierarchy)
					foreach (Component c in go.m_Components) if (c is Behaviour && ((Behaviour)c).m_Awoken && !c.m_Destroyed) l.Add((Behaviour)c);
			return l;
		}

		internal static bool Send(object target, string name) { object r; return Send(target, name, null, false, out r, true); }
		internal static bool Send(object target, string name, object arg, bool withArg) { object r; return Send(target, name, arg, withArg, out r, true); }

		// Calls a message method by name (any visibility, declared in the script's classes) with 0 or 1 argument;
		// an exception is logged as Unity does. A returned IEnumerator runs as a coroutine.
		internal static bool Send(object target, string name, object arg, bool withArg, out object result, bool runRoutine) {
			result = null;
			MethodInfo m = FindMethod(target.GetType(), name);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1) {
				Type pt = ps[0].ParameterType;
				object a = withArg ? arg : null;
				if (a == null) a = pt.IsValueType ? Activator.CreateInstance(pt) : null;
				else if (!pt.IsInstanceOfType(a)) {
					try { a = System.Convert.ChangeType(a, pt, CultureInfo.InvariantCulture); }
					catch (Exception) { a = pt.IsValueType ? Activator.CreateInstance(pt) : null; }
				}
				args = new[] { a };
			}
			try {
				result = m.Invoke(target, args);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
				return true;
			}
			if (runRoutine && result is IEnumerator && target is MonoBehaviour) StartRoutine((MonoBehaviour)target, (IEnumerator)result, name);
			return true;
		}

		static MethodInfo FindMethod(Type type, string name) {
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
			MethodInfo found;
			if (s_Methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component)
				&& t != typeof(ScriptableObject) && t != typeof(Object) && t != typeof(object); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					int n = m.GetParameters().Length;
					if (n == 1 || (n == 0 && found == null)) found = m;
				}
			}
			s_Methods[key] = found;
			return found;
		}

		// Awake (once) and OnEnable for a component added to an active, live object.
		internal static void WakeComponent(Component c) {
			if (s_Suppress > 0 || c.m_Asset || !(c is Behaviour) || !c.gameObject.activeInHierarchy) return;
			WakeBehaviour((Behaviour)c);
		}

		static void WakeBehaviour(Behaviour b) {
			if (!b.m_Awoken) {
				b.m_Awoken = true;
				Send(b, "Awake");
				if (b.m_Destroyed || b.m_Dying || !b.gameObject.activeInHierarchy) return;
			}
			if (b.m_Enabled && !b.m_EnabledSent) {
				b.m_EnabledSent = true;
				Send(b, "OnEnable");
				QueueStart(b);
			}
		}

		static void QueueStart(Behaviour b) {
			if (b.m_Started || b.m_StartQueued) return;
			b.m_StartQueued = true;
			s_Starts.Add(b);
		}

		static void WakeObject(GameObject g) {
			foreach (Component c in g.m_Components.ToArray()) {
				if (g.m_Destroyed || g.m_Dying || !g.activeInHierarchy) return;
				if (c is Behaviour && !c.m_Destroyed) WakeBehaviour((Behaviour)c);
			}
		}

		internal static void WakeTree(GameObject root) {
			foreach (GameObject g in Preorder(root)) if (!g.m_Destroyed && g.activeInHierarchy) WakeObject(g);
		}

		static void Sleep(GameObject g) {
			foreach (Component c in g.m_Components.ToArray()) {
				Behaviour b = c as Behaviour;
				if (b == null || b.m_Destroyed) continue;
				if (b.m_EnabledSent) { b.m_EnabledSent = false; Send(b, "OnDisable"); }
				if (b is MonoBehaviour) StopRoutines((MonoBehaviour)b, r => true);
			}
		}

		// Runs change (SetActive, reparenting) and sends Awake/OnEnable or OnDisable where activeInHierarchy changed.
		internal static void ChangeActive(GameObject g, Action change) {
			if (g.m_Asset || s_Suppress > 0 || g.m_Destroyed) { change(); return; }
			List<GameObject> nodes = Preorder(g);
			bool[] was = new bool[nodes.Count];
			for (int i = 0; i < nodes.Count; i++) was[i] = nodes[i].activeInHierarchy;
			change();
			for (int i = 0; i < nodes.Count; i++) {
				GameObject n = nodes[i];
				if (n.m_Destroyed || n.activeInHierarchy == was[i]) continue;
				if (was[i]) Sleep(n);
				else WakeObject(n);
			}
		}

		internal static void EnabledChanged(Behaviour b) {
			if (b.m_Asset || s_Suppress > 0 || b.m_Destroyed || b.gameObject == null) return;
			if (b.m_Enabled) {
				if (b.m_Awoken && !b.m_EnabledSent && b.gameObject.activeInHierarchy) {
					b.m_EnabledSent = true;
					Send(b, "OnEnable");
					QueueStart(b);
				}
			} else if (b.m_EnabledSent) {
				b.m_EnabledSent = false;
				Send(b, "OnDisable");
			}
		}

		internal static void DestroyNow(Object obj) {
			if ((object)obj == null || obj.m_Destroyed || obj.m_Dying) return;
			if (obj is Transform) { Debug.LogError("Destroying the transform component is not allowed. Destroy its GameObject instead."); return; }
			Component comp = obj as Component;
			if (comp != null) {
				comp.m_Dying = true;
				Behaviour b = comp as Behaviour;
				if (b != null && b.m_EnabledSent) { b.m_EnabledSent = false; Send(b, "OnDisable"); }
				if (b != null && b.m_Awoken) Send(b, "OnDestroy");
				Kill(comp);
				if (comp.gameObject != null) comp.gameObject.m_Components.Remove(comp);
				return;
			}
			GameObject go = obj as GameObject;
			if (go == null) {
				obj.m_Dying = true;
				if (obj is ScriptableObject) { Send(obj, "OnDisable"); Send(obj, "OnDestroy"); }
				obj.m_Destroyed = true;
				return;
			}
			List<GameObject> all = Preorder(go);
			foreach (GameObject g in all) g.m_Dying = true;
			foreach (GameObject g in all)
				foreach (Component c in g.m_Components.ToArray())
					if (c is Behaviour && ((Behaviour)c).m_EnabledSent && !c.m_Destroyed) { ((Behaviour)c).m_EnabledSent = false; Send(c, "OnDisable"); }
			foreach (GameObject g in all)
				foreach (Component c in g.m_Components.ToArray())
					if (c is Behaviour && ((Behaviour)c).m_Awoken && !c.m_Destroyed) Send(c, "OnDestroy");
			Transform parent = go.transform.m_Parent;
			if (parent != null) parent.m_Children.Remove(go.transform);
			go.transform.m_Parent = null;
			foreach (GameObject g in all) {
				g.m_Destroyed = true;
				s_Objects.Remove(g);
				foreach (Component c in g.m_Components) Kill(c);
			}
		}

		static void Kill(Component c) {
			c.m_Destroyed = true;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			StopRoutines(mb, r => true);
			s_Invokes.RemoveAll(i => i.owner == (object)mb);
		}

		static void RunDestroys() {
			for (int guard = 0; guard < 100; guard++) {
				List<KeyValuePair<Object, float>> due = s_Destroys.FindAll(p => p.Value <= Time.time);
				if (due.Count == 0) return;
				s_Destroys.RemoveAll(p => p.Value <= Time.time);
				foreach (KeyValuePair<Object, float> p in due) DestroyNow(p.Key);
			}
		}

		static void RunStarts() {
			for (int guard = 0; guard < 100 && s_Starts.Count > 0; guard++) {
				Behaviour[] list = s_Starts.ToArray();
				s_Starts.Clear();
				foreach (Behaviour b in list) {
					b.m_StartQueued = false;
					if (b.m_Destroyed || b.m_Started || !b.m_Enabled || !b.gameObject.activeInHierarchy) continue;
					b.m_Started = true;
					Send(b, "Start");
				}
			}
		}

		static void Each(string message) {
			foreach (GameObject go in s_Objects.ToArray()) {
				if (go.m_Destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.m_Components.ToArray()) {
					Behaviour b = c as Behaviour;
					if (b == null || !b.m_Started || !b.m_Enabled || b.m_Destroyed || go.m_Destroyed || !go.activeInHierarchy) continue;
					if (FindMethod(b.GetType(), message) != null) Send(b, message);
				}
			}
		}

		// ---- levels ----

		internal static void LoadLevel(string name) { s_PendingLevel = name; }

		internal static AsyncOperation LoadLevelAsync(string name) {
			AsyncOperation op = new AsyncOperation { m_Level = name };
			s_Loads.Add(op);
			return op;
		}

		// Destroys the roots not kept by DontDestroyOnLoad, builds the registered scene (an unknown name loads empty)
		// and sends OnLevelWasLoaded to every live object. (Unity skips it for the startup scene, which the start
		// builds directly rather than through LoadLevel.)
		static void LoadNow(string name) {
			foreach (GameObject go in s_Objects.ToArray())
				if (!go.m_Destroyed && go.transform.m_Parent == null && !go.m_Keep) DestroyNow(go);
			// The level index passed to OnLevelWasLoaded is the scene's position in RegisterScene
			// order, not a build-settings index; an unregistered name gives 0.
			int level = Math.Max(0, s_SceneOrder.IndexOf(name));
			Application.s_LoadedLevelName = name;
			Action build;
			if (s_Scenes.TryGetValue(name, out build)) {
				List<GameObject> outer = s_Capture;
				s_Capture = new List<GameObject>();
				s_Suppress++;
				List<GameObject> made;
				try {
					build();
				} finally {
					s_Suppress--;
					made = s_Capture;
					s_Capture = outer;
				}
				foreach (GameObject g in made) if (!g.m_Destroyed && g.activeInHierarchy) WakeObject(g);
			}
			foreach (Behaviour b in LiveBehaviours()) if (b is MonoBehaviour && !b.m_Destroyed) Send(b, "OnLevelWasLoaded", level, true);
		}

		// ---- coroutines and invokes ----

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string method) {
			if (routine == null) return null;
			if (owner.m_Destroyed || owner.m_Asset || !owner.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { m_Owner = owner, m_Method = method };
			co.m_Routines.Add(routine);
			s_Routines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co) {
			while (!co.m_Done) {
				IEnumerator e = co.m_Routines[co.m_Routines.Count - 1];
				bool more;
				try {
					more = e.MoveNext();
				} catch (Exception ex) {
					Debug.LogException(ex);
					co.m_Routines.Clear();
					more = false;
				}
				if (co.m_Done) return;
				if (!more) {
					if (co.m_Routines.Count > 0) co.m_Routines.RemoveAt(co.m_Routines.Count - 1);
					if (co.m_Routines.Count > 0) continue;
					co.m_Done = true;
					s_Routines.Remove(co);
					foreach (Coroutine w in co.m_Waiters.ToArray()) if (!w.m_Done && w.m_Wait == co) Advance(w);
					return;
				}
				object y = e.Current;
				if (y is IEnumerator) { co.m_Routines.Add((IEnumerator)y); continue; }
				co.m_Wait = y;
				co.m_Frame = s_Frame;
				if (y is WaitForSeconds) co.m_ResumeAt = Time.time + ((WaitForSeconds)y).m_Seconds;
				if (y is Coroutine && !((Coroutine)y).m_Done) ((Coroutine)y).m_Waiters.Add(co);
				return;
			}
		}

		static void ResumeRoutines(bool endOfFrame) {
			foreach (Coroutine co in s_Routines.ToArray()) {
				if (co.m_Done) continue;
				object w = co.m_Wait;
				if ((w is WaitForEndOfFrame) != endOfFrame) continue;
				if (!endOfFrame) {
					if (co.m_Frame >= s_Frame) continue;
					if (w is Coroutine && !((Coroutine)w).m_Done) continue;
					if (w is WaitForSeconds && Time.time < co.m_ResumeAt) continue;
					if (w is AsyncOperation && !((AsyncOperation)w).isDone) continue;
				}
				Advance(co);
			}
		}

		internal static void StopRoutines(MonoBehaviour owner, Predicate<Coroutine> which) {
			foreach (Coroutine co in s_Routines.ToArray()) {
				if (co.m_Owner != (object)owner || !which(co)) continue;
				co.m_Done = true;
				s_Routines.Remove(co);
			}
		}

		static void RunInvokes() {
			foreach (Invoked inv in s_Invokes.ToArray()) {
				if (!s_Invokes.Contains(inv) || Time.time < inv.at) continue;
				inv.at += inv.rate;
				if (inv.owner.gameObject.activeInHierarchy) Send(inv.owner, inv.method);
			}
		}
	}
}
