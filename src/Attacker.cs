using UnityEngine;

/// <summary>
/// A fighting unit. It carries loot (amount of resourceType) paid when it falls; the battle setup
/// (UnitRoll, WaveGenerator) gives it the object it guards (defendObject, null for none) and how
/// far it looks for enemies (searchRadius).
/// </summary>
public class Attacker : DamageDealer {
	public ResourceType resourceType;
	public int amount;
	public Transform defendObject;
	public float searchRadius;
}
