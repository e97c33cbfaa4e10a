using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The defence battle's waves of attackers. preGenerate picks the next wave from the hireable unit
/// definitions, generateMap spawns it for the battle's unit manager. Each attacker carries loot that
/// getReward pays once it has fallen; winRate and looseRate are the TD rating a battle wins or loses.
/// </summary>
public class WaveGenerator : MonoBehaviour {
	// The attacker body every unit of a wave is made from (its kind is set on spawn).
	public GameObject attackerPrefab;
	// Where the waves come in, and what they go for.
	public Transform spawnPoint;
	public Transform defendObject;

	public int wavesCount = 3;
	public int waveSize = 3;
	// Loot each attacker carries.
	public ResourceType lootType = ResourceType.Gold;
	public int lootPerUnit = 10;

	public int winRate = 20, looseRate = 10;

	/// <summary>
	/// Waves still to hold, the current one included; nothing is left to cover once it is 0.
	/// </summary>
	[System.NonSerialized]
	public int spaceToCover;

	int wave = -1;
	List<UnitData> nextWave = new List<UnitData>();
	List<Attacker> spawned = new List<Attacker>();

	public bool initialWave {
		get { return wave <= 0; }
	}

	/// <summary>
	/// The last wave is on, or nothing is left to cover (a retreat sets spaceToCover to 0).
	/// </summary>
	public bool finalWave {
		get { return spaceToCover <= 1; }
	}

	/// <summary>
	/// Picks the next wave: waveSize units of random hireable kinds.
	/// </summary>
	public void preGenerate () {
		++wave;
		spaceToCover = wavesCount - wave;
		List<CityMeleeData> kinds = Item.GetAll<CityMeleeData>();
		for(int i = 0; i < waveSize; ++i) nextWave.Add(kinds[Random.Range(0, kinds.Count)].data);
	}

	/// <summary>
	/// Spawns the picked wave in a row at the spawn point, under the unit manager.
	/// </summary>
	public void generateMap () {
		for(int i = 0; i < nextWave.Count; ++i) {
			GameObject go = (GameObject) Instantiate(attackerPrefab, spawnPoint.position + Vector3.right * i, Quaternion.identity);
			go.transform.parent = Static.instance.uManager.transform;

			Attacker attacker = go.GetComponent<Attacker>();
			attacker.dataID = nextWave[i].ID;
			attacker.team = UnitTeam.Attackers;
			attacker.defendObject = defendObject;
			attacker.resourceType = lootType;
			attacker.amount = lootPerUnit;
			attacker.Deserialize();
			spawned.Add(attacker);
		}
		nextWave.Clear();
	}

	/// <summary>
	/// Pays the loot of every fallen attacker into the profile (once) and adds it to the battle's loot.
	/// </summary>
	public void getReward () {
		Dictionary<ResourceType, int> loot = Static.instance.uManager.resourcesLoot;
		foreach(Attacker attacker in spawned) {
			if(attacker.HP > 0) continue;
			Production.AddToPlayer(attacker.resourceType, attacker.amount);
			loot[attacker.resourceType] = (loot.ContainsKey(attacker.resourceType) ? loot[attacker.resourceType] : 0) + attacker.amount;
		}
		spawned.RemoveAll(attacker => attacker.HP <= 0);
	}
}
