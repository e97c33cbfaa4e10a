using UnityEngine;

/// <summary>
/// A group of enemies on an explore map. A tap takes the loot its attackers carry into the
/// profile, once; tapped is raised after the group is looted (with -1, as it is no altar).
/// </summary>
public class MapEnemy : MonoBehaviour {
	public bool isLooted;
	
	public event System.Action<int> tapped;
	
	void OnTap (Vector3 point) {
		if(isLooted) return;
		foreach(Attacker a in GetComponentsInChildren<Attacker>())
			if(a.resourceType != ResourceType.None) Production.AddToPlayer(a.resourceType, a.amount);
		isLooted = true;
		if(tapped != null) tapped(-1);
	}
}
