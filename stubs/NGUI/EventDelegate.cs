// Stand-in for NGUI's EventDelegate (NGUI UI library): a serializable call of a method on a
// MonoBehaviour (by name, with optional parameters read from objects), or of a plain callback.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	/// <summary>
	/// One argument of the called method: a field or property of obj read at call time, obj itself
	/// when no field is named, or a fixed value.
	/// </summary>
	[Serializable]
	public class Parameter
	{
		public Object obj;
		public string field;
		[NonSerialized]
		object mValue;

		public Parameter() { }

		public Parameter(Object obj, string field)
		{
			this.obj = obj;
			this.field = field;
		}

		public Parameter(object value)
		{
			mValue = value;
		}

		public object value
		{
			get
			{
				if (obj == null) return mValue;
				if (string.IsNullOrEmpty(@field)) return obj;
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
				for (Type t = obj.GetType(); t != null; t = t.BaseType)
				{
					FieldInfo f = t.GetField(@field, flags);
					if (f != null) return f.GetValue(obj);
					PropertyInfo p = t.GetProperty(@field, flags);
					if (p != null) return p.GetValue(obj, null);
				}
				return null;
			}
			set { mValue = value; }
		}
	}

	[SerializeField]
	MonoBehaviour mTarget;
	[SerializeField]
	string mMethodName;
	[SerializeField]
	Parameter[] mParameters;
	// A callback whose target is no MonoBehaviour (a lambda, a static method) cannot be kept by name.
	[NonSerialized]
	Callback mCachedCallback;

	public EventDelegate() { }

	public EventDelegate(Callback call)
	{
		Set(call);
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
	}

	public MonoBehaviour target { get { return mTarget; } set { mTarget = value; } }

	public string methodName { get { return mMethodName; } set { mMethodName = value; } }

	public Parameter[] parameters { get { return mParameters; } set { mParameters = value; } }

	void Set(Callback call)
	{
		if (call.Target is MonoBehaviour)
		{
			mTarget = (MonoBehaviour)call.Target;
			mMethodName = call.Method.Name;
		}
		else
		{
			mCachedCallback = call;
		}
	}

	/// <summary>
	/// Calls the method; returns false when there is nothing to call.
	/// </summary>
	public bool Execute()
	{
		if (mCachedCallback != null)
		{
			mCachedCallback();
			return true;
		}
		if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;

		MethodInfo method = null;
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		for (Type t = mTarget.GetType(); t != null && method == null; t = t.BaseType)
			method = t.GetMethod(mMethodName, flags | BindingFlags.DeclaredOnly);
		if (method == null) return false;

		ParameterInfo[] infos = method.GetParameters();
		object[] args = new object[infos.Length];
		for (int i = 0; i < infos.Length; i++)
		{
			object v = mParameters != null && i < mParameters.Length ? mParameters[i].value : null;
			Type pt = infos[i].ParameterType;
			if (v == null)
				args[i] = pt.IsValueType ? Activator.CreateInstance(pt) : null;
			else if (pt.IsInstanceOfType(v))
				args[i] = v;
			else
				args[i] = Convert.ChangeType(v, pt);
		}
		method.Invoke(mTarget, args);
		return true;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		// A copy, so a callback may change the list.
		foreach (EventDelegate del in list.ToArray())
		{
			if (del != null) del.Execute();
		}
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		EventDelegate del = new EventDelegate(callback);
		list.Add(del);
		return del;
	}

	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		list.Clear();
		return Add(list, callback);
	}
}
