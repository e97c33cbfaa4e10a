// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour, ScriptableObject,
// Instantiate/Destroy and the script attributes. The life cycle itself runs in StandIn (StandIn.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Serialization
{
}

namespace UnityEngine
{
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// Takes only one required type, while Unity's RequireComponent also has constructors for
		/// two and three types.
		/// </summary>
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public interface ISerializationCallbackReceiver
	{
		void OnBeforeSerialize();
		void OnAfterDeserialize();
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		static int s_LastID;
		int m_InstanceID = ++s_LastID;
		string m_Name = "";
		// m_Asset: made inside StandIn.Prefab (never gets messages); m_Dying: OnDisable/OnDestroy are being sent.
		internal bool m_Destroyed, m_Asset = StandIn.s_Building > 0, m_Dying;

		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		static bool IsNull(Object o) { return (object)o == null || o.m_Destroyed; }
		public static implicit operator bool(Object exists) { return !IsNull(exists); }
		public static bool operator ==(Object x, Object y) {
			if (IsNull(x) || IsNull(y)) return IsNull(x) && IsNull(y);
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && m_Destroyed); }
		public override int GetHashCode() { return m_InstanceID; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, true, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, false, Vector3.zero, Quaternion.identity); }

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { if ((object)obj != null) StandIn.s_Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
		public static void DestroyImmediate(Object obj) { StandIn.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			if (go) go.transform.root.gameObject.m_Keep = true;
		}

		// Live, active objects only; the array has the asked element type so `as Collider[]` works.
		public static Object[] FindObjectsOfType(Type type) {
			List<Object> found = new List<Object>();
			foreach (GameObject go in StandIn.s_Objects) {
				if (go.m_Destroyed || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.m_Components) if (type.IsInstanceOfType(c) && !c.m_Destroyed) found.Add(c);
			}
			Object[] arr = (Object[])Array.CreateInstance(type, found.Count);
			found.CopyTo(arr);
			return arr;
		}
		public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type) { Object[] a = FindObjectsOfType(type); return a.Length > 0 ? a[0] : null; }

		// Copies a GameObject hierarchy (a Component copies its GameObject and returns the matching component) or
		// an asset object. Every field of every component is copied; a reference into the copied hierarchy is
		// remapped to the copy; arrays, List<T> and dictionaries become new containers (elements copied shallowly).
		static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation) {
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject src = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (src == null) {
				Object copy = (Object)original.MemberwiseClone();
				copy.m_InstanceID = ++s_LastID;
				copy.m_Asset = StandIn.s_Building > 0;
				CopyFields(original, copy, typeof(Object), map);
				copy.name = original.name + "(Clone)";
				if (copy is ScriptableObject) { StandIn.Send(copy, "Awake"); StandIn.Send(copy, "OnEnable"); }
				return copy;
			}
			StandIn.s_Suppress++;
			GameObject root;
			try {
				root = CopyTree(src, null, map);
				foreach (KeyValuePair<object, object> p in new List<KeyValuePair<object, object>>(map)) {
					if (p.Key is Component && !(p.Key is Transform)) {
						Component from = (Component)p.Key, to = (Component)p.Value;
						// Every field is copied here, including private fields without
						// SerializeField, delegates and dictionaries; Unity's Instantiate copies
						// only serialized fields, so in Unity such fields come back at their
						// defaults.
						CopyFields(from, to, from is MonoBehaviour ? typeof(MonoBehaviour) : from is Behaviour ? typeof(Behaviour) : typeof(Component), map);
						if (from is Behaviour) ((Behaviour)to).m_Enabled = ((Behaviour)from).m_Enabled;
						to.OnCloned();
					}
				}
				root.name = src.name + "(Clone)";
				Transform t = root.transform;
				t.m_LocalPosition = place ? position : src.transform.position;
				t.m_LocalRotation = place ? rotation : src.transform.rotation;
			} finally {
				StandIn.s_Suppress--;
			}
			if (!root.m_Asset && StandIn.s_Suppress == 0) StandIn.WakeTree(root);
			return original is Component ? (Object)map[original] : root;
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map) {
			GameObject dst = new GameObject(src.name);
			dst.m_ActiveSelf = src.m_ActiveSelf;
			dst.m_Tag = src.m_Tag;
			dst.m_Layer = src.m_Layer;
			map[src] = dst;
			Transform st = src.transform, dt = dst.transform;
			map[st] = dt;
			dt.m_LocalPosition = st.m_LocalPosition;
			dt.m_LocalRotation = st.m_LocalRotation;
			dt.m_LocalScale = st.m_LocalScale;
			if (parent != null) { dt.m_Parent = parent; parent.m_Children.Add(dt); }
			foreach (Component c in src.m_Components) {
				if (c is Transform || c.m_Destroyed) continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				dst.Attach(nc);
				map[c] = nc;
			}
			foreach (Transform child in st.m_Children) CopyTree(child.gameObject, dt, map);
			return dst;
		}

		static void CopyFields(object from, object to, Type stop, Dictionary<object, object> map) {
			for (Type t = from.GetType(); t != stop && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static object CopyValue(object v, Dictionary<object, object> map) {
			object m;
			if (v == null) return null;
			if (v is Object) return map.TryGetValue(v, out m) ? m : v;
			if (v is Delegate) {
				Delegate result = null;
				foreach (Delegate part in ((Delegate)v).GetInvocationList()) {
					Delegate np = part;
					if (part.Target is Object && map.TryGetValue(part.Target, out m)) np = Delegate.CreateDelegate(part.GetType(), m, part.Method);
					result = Delegate.Combine(result, np);
				}
				return result;
			}
			if (v is Array && ((Array)v).Rank == 1) {
				Array a = (Array)v, na = Array.CreateInstance(v.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
				return na;
			}
			if (v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>)) {
				IList nl = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in (IList)v) nl.Add(CopyValue(e, map));
				return nl;
			}
			if (v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(Dictionary<,>)) {
				IDictionary nd = (IDictionary)Activator.CreateInstance(v.GetType());
				foreach (DictionaryEntry e in (IDictionary)v) nd[CopyValue(e.Key, map)] = CopyValue(e.Value, map);
				return nd;
			}
			// A [Serializable] plain class is part of the component's data: the copy gets its own.
			if (v.GetType().IsClass && Attribute.IsDefined(v.GetType(), typeof(SerializableAttribute)) && !(v is string)) {
				// Through map, a plain object shared by two fields stays shared in the copy; Unity
				// serializes such classes by value, so there each field gets its own copy.
				if (map.TryGetValue(v, out m)) return m;
				object nv = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(v.GetType());
				map[v] = nv;
				CopyFields(v, nv, typeof(object), map);
				return nv;
			}
			return v;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true, m_Keep;
		internal string m_Tag = "Untagged";
		internal int m_Layer;

		public GameObject(string name) {
			this.name = name;
			m_Transform = new Transform();
			Attach(m_Transform);
			StandIn.Register(this);
		}

		internal void Attach(Component c) {
			c.m_GameObject = this;
			c.m_Asset = m_Asset;
			m_Components.Add(c);
		}

		public Transform transform { get { return m_Transform; } }
		/// <summary>
		/// Any tag and any layer number are accepted here. Unity throws when a tag not defined in
		/// its tag list is set, logs an error for a layer outside 0 to 31, and logs an error when
		/// CompareTag gets an undefined tag.
		/// </summary>
		public string tag { get { return m_Tag; } set { m_Tag = value; } }
		public int layer { get { return m_Layer; } set { m_Layer = value; } }
		public bool CompareTag(string tag) { return m_Tag == tag; }

		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy {
			get { return m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy); }
		}
		public void SetActive(bool value) {
			if (m_ActiveSelf == value) return;
			StandIn.ChangeActive(this, () => m_ActiveSelf = value);
		}

		public Component AddComponent(Type componentType) {
			foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
			Component c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			StandIn.WakeComponent(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type) {
			foreach (Component c in m_Components) if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public T[] GetComponents<T>() {
			List<T> l = new List<T>();
			foreach (Component c in m_Components) if (c is T && !c.m_Destroyed) l.Add((T)(object)c);
			return l.ToArray();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			List<T> l = new List<T>();
			Collect(l, includeInactive, false);
			return l.ToArray();
		}
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) {
			List<T> l = new List<T>();
			Collect(l, includeInactive, true);
			return l.Count > 0 ? l[0] : default(T);
		}

		void Collect<T>(List<T> l, bool includeInactive, bool first) {
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in m_Components) {
				if (c is T && !c.m_Destroyed) { l.Add((T)(object)c); if (first) return; }
			}
			foreach (Transform child in m_Transform.m_Children) {
				child.gameObject.Collect(l, includeInactive, first);
				if (first && l.Count > 0) return;
			}
		}

		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			bool any = false;
			foreach (Component c in m_Components.ToArray())
				if (c is MonoBehaviour && !c.m_Destroyed) any |= StandIn.Send(c, methodName, value, true);
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject != null ? m_GameObject.m_Transform : null; } }
		public override string name {
			get { return m_GameObject != null ? m_GameObject.name : base.name; }
			set { if (m_GameObject != null) m_GameObject.name = value; else base.name = value; }
		}
		/// <summary>
		/// Read-only here, while Unity's Component.tag also has a setter that sets the GameObject's
		/// tag.
		/// </summary>
		public string tag { get { return m_GameObject.tag; } }
		public bool CompareTag(string tag) { return m_GameObject.CompareTag(tag); }

		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }

		public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { m_GameObject.SendMessage(methodName, value, options); }

		// Lets a stand-in component give a copy its own inner state after Instantiate.
		internal virtual void OnCloned() { }
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true, m_Awoken, m_Started, m_StartQueued, m_EnabledSent;

		public bool enabled {
			get { return m_Enabled; }
			set { if (m_Enabled != value) { m_Enabled = value; StandIn.EnabledChanged(this); } }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return StandIn.StartRoutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) {
			object result;
			if (!StandIn.Send(this, methodName, null, false, out result, false) || !(result is IEnumerator)) {
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return StandIn.StartRoutine(this, (IEnumerator)result, methodName);
		}
		public void StopCoroutine(string methodName) { StandIn.StopRoutines(this, r => r.m_Method == methodName); }
		public void StopCoroutine(Coroutine routine) { StandIn.StopRoutines(this, r => r == routine); }
		public void StopAllCoroutines() { StandIn.StopRoutines(this, r => true); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { StandIn.s_Invokes.Add(new StandIn.Invoked { owner = this, method = methodName, at = Time.time + time, rate = repeatRate }); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type) {
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
			StandIn.Send(so, "Awake");
			StandIn.Send(so, "OnEnable");
			return so;
		}
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
	}
}
