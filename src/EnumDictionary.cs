/*
 * Lets a dictionary keyed by enums survive Unity serialization by storing each key as an int plus
 * one assembly-qualified enum type name. OnBeforeSerialize flattens the entries into the parallel
 * intKeys and values lists, and OnAfterDeserialize rebuilds the dictionary by converting each int
 * back to that type.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Serialization; 

[Serializable] 
public class EnumDictionary : UDictionary<System.Enum, int> {

	[SerializeField]
	private string TKeyType;

	[SerializeField] 
	private List<int> intKeys = new List<int>();

	public override void OnAfterDeserialize() {

		System.Type enumType = System.Type.GetType(TKeyType);

		dictionary.Clear();
		for (int i = 0; i < intKeys.Count; i++) {
			dictionary.Add( System.Enum.ToObject(enumType, intKeys[i]) as Enum , values[i]); 
		}//next
	}
	public override void OnBeforeSerialize() {

		intKeys.Clear();
		values.Clear(); 

		foreach (var pair in dictionary) {

			intKeys.Add( System.Convert.ToInt32(pair.Key )) ;
			values.Add(pair.Value);

			// Rewritten for every entry, so the last key's type is the one all keys are restored
			// as.
			TKeyType = pair.Key.GetType().AssemblyQualifiedName; 
		}
	}
}//end class
