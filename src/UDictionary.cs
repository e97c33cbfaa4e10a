using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A dictionary the engine can store: the live entries are in dictionary, and a subclass turns
/// them into serialized lists in OnBeforeSerialize and back in OnAfterDeserialize.
/// </summary>
[Serializable]
public class UDictionary<TKey, TValue> : ISerializationCallbackReceiver, IEnumerable<KeyValuePair<TKey, TValue>>
{
	protected Dictionary<TKey, TValue> dictionary = new Dictionary<TKey, TValue>();

	[SerializeField]
	protected List<TValue> values = new List<TValue>();

	public TValue this[TKey key]
	{
		get { return dictionary[key]; }
		set { dictionary[key] = value; }
	}

	public int Count
	{
		get { return dictionary.Count; }
	}

	public bool ContainsKey(TKey key)
	{
		return dictionary.ContainsKey(key);
	}

	public bool TryGetValue(TKey key, out TValue value)
	{
		return dictionary.TryGetValue(key, out value);
	}

	public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
	{
		return dictionary.GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	public virtual void OnBeforeSerialize()
	{
	}

	public virtual void OnAfterDeserialize()
	{
	}
}
