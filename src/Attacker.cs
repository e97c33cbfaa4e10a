using UnityEngine;

/// <summary>
/// A fighting unit. It carries loot (amount of resourceType) paid when it falls, and keeps within
/// searchRadius of what it defends (defendObject), or of where it stands when that is null.
/// </summary>
public class Attacker : DamageDealer {
	public ResourceType resourceType;
	public int amount;
	public Transform defendObject;
	public float searchRadius;
}
