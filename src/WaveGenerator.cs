using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The defence battle's waves of attackers. preGenerate picks the next wave from the hireable unit
/// definitions, generateMap spawns it for the battle's unit manager. Each attacker carries loot that
/// getReward pays once it has fallen; winRate and looseRate are the TD rating a battle wins or loses.
/// </summary>
public class WaveGenerator : MonoBehaviour {
	// The attacker body every unit of a wave is made from (its kind and level are set on spawn).
	public GameObject attackerPrefab;
	// Where the waves come in, and what they go for.
	public Transform spawnPoint;
	public Transform defendObject;
	public float spacing = 1.5f;

	public int wavesCount = 3;
	public int firstWaveSize = 3;
	public int waveGrowth = 2;
	// Loot of one attacker of the first wave; each later wave carries one share more.
	public int lootPerUnit = 10;
	// Rating at stake: a win brings rateBase less one point per rateStep of rating (at least 1), a
	// loss costs one point plus one per rateStep (at most rateBase).
	public int rateBase = 20;
	public int rateStep = 100;

	/// <summary>
	/// Waves still to hold, the current one included; nothing is left to cover once it is 0.
	/// </summary>
	[System.NonSerialized]
	public int spaceToCover;

	int wave = -1;
	List<UnitData> nextWave = new List<UnitData>();
	List<Attacker> spawned = new List<Attacker>();

	static readonly ResourceType [] lootTypes = { ResourceType.Wood, ResourceType.Stone, ResourceType.Iron, ResourceType.Gold };

	void Awake () {
		spaceToCover = wavesCount;
	}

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
	/// Rating a win brings and a loss costs, fixed from the rating when the wave is picked.
	/// </summary>
	[System.NonSerialized]
	public int winRate, looseRate;

	/// <summary>
	/// Picks the next wave: firstWaveSize units of random hireable kinds, waveGrowth more per wave.
	/// </summary>
	public void preGenerate () {
		++wave;
		spaceToCover = wavesCount - wave;

		int rating = PPlayer.resources[ResourceType.RatingTD];
		winRate = Mathf.Max(1, rateBase - rating / rateStep);
		looseRate = Mathf.Min(rateBase, 1 + rating / rateStep);

		List<CityMeleeData> kinds = Item.GetAll<CityMeleeData>();
		nextWave.Clear();
		int size = firstWaveSize + wave * waveGrowth;
		for(int i = 0; i < size; ++i) nextWave.Add(kinds[Random.Range(0, kinds.Count)].data);
	}

	/// <summary>
	/// Spawns the picked wave in rows of five at the spawn point, under the unit manager. Later waves
	/// come at higher levels (up to each kind's last) and carry more loot.
	/// </summary>
	public void generateMap () {
		Transform units = Static.instance.uManager.transform;
		for(int i = 0; i < nextWave.Count; ++i) {
			Vector3 pos = spawnPoint.position + new Vector3(i % 5, 0, i / 5) * spacing;
			GameObject go = (GameObject) Instantiate(attackerPrefab, pos, Quaternion.identity);
			go.transform.parent = units;

			Attacker attacker = go.GetComponent<Attacker>();
			attacker.dataID = nextWave[i].ID;
			attacker.level = Mathf.Min(wave + 1, nextWave[i].getMaxLevel());
			attacker.team = UnitTeam.Attackers;
			attacker.defendObject = defendObject;
			attacker.resourceType = lootTypes[Random.Range(0, lootTypes.Length)];
			attacker.amount = lootPerUnit * (wave + 1);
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
