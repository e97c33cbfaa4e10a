// Stand-in for NGUI's EventDelegate (NGUI UI library): a serializable call of a method on a
// MonoBehaviour by name, with parameters read from objects.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class EventDelegate
{
	/// <summary>
	/// One argument of the called method: a field or property of obj read at call time.
	/// </summary>
	[Serializable]
	public class Parameter
	{
		public Object obj;
		public string field;

		public Parameter(Object obj, string field)
		{
			this.obj = obj;
			this.field = field;
		}

		public object value
		{
			get
			{
				if (obj == null) return null;
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
				for (Type t = obj.GetType(); t != null; t = t.BaseType)
				{
					FieldInfo f = t.GetField(this.field, flags);
					if (f != null) return f.GetValue(obj);
					PropertyInfo p = t.GetProperty(this.field, flags);
					if (p != null) return p.GetValue(obj, null);
				}
				return null;
			}
		}
	}

	[SerializeField]
	MonoBehaviour mTarget;
	[SerializeField]
	string mMethodName;
	[SerializeField]
	Parameter[] mParameters;

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
	}

	public Parameter[] parameters { get { return mParameters; } set { mParameters = value; } }

	/// <summary>
	/// Calls the method on its target, when both are there.
	/// </summary>
	void Execute()
	{
		if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return;

		MethodInfo method = null;
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		for (Type t = mTarget.GetType(); t != null && method == null; t = t.BaseType)
			method = t.GetMethod(mMethodName, flags | BindingFlags.DeclaredOnly);
		if (method == null) return;

		ParameterInfo[] infos = method.GetParameters();
		object[] args = new object[infos.Length];
		for (int i = 0; i < infos.Length; i++)
		{
			object v = mParameters != null && i < mParameters.Length ? mParameters[i].value : null;
			Type pt = infos[i].ParameterType;
			args[i] = v != null ? v : pt.IsValueType ? Activator.CreateInstance(pt) : null;
		}
		method.Invoke(mTarget, args);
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
}
