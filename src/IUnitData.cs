using UnityEngine;

/// <summary>
/// A definition that has an id and prefabs to show.
/// </summary>
public interface IUnitData
{
	int getID();
	GameObject[] visual { get; }
}
