using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of every scene's unit manager; registers itself with Static and collects what the scene's
/// battles brought in (or cost), by resource.
/// </summary>
public class UnitManager : MonoBehaviour {
	public Dictionary<ResourceType, int> resourcesLoot = new Dictionary<ResourceType, int>();

	protected virtual void Awake () {
		Static.instance.uManager = this;
	}
}
