/*
 * Sets up a group of Attacker units below it. Start removes only this component once play begins,
 * so these methods have to run before that. checkFloating puts units that sit above the ground
 * back on it. randomiseUnits shuffles the attackers among their own positions with a slight
 * jitter, then sets loot, team and defence. groundUnits sets the same values without moving
 * anyone.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnitRoll : MonoBehaviour {
	public int patrolDistance = 5;
	public int scentDistance = 8;
	
	public UnitTeam joinSide = UnitTeam.Defenders;
	
	void Start () {
		Destroy (this);
	}
	
	public static bool checkFloating (Attacker [] list) {
		bool result = false;
		foreach(Attacker un in list) {
			// Strips an earlier "Floating " prefix so the tag can't pile up over repeated runs.
			if(un.name.IndexOf("Floating ") >= 0) 
				un.name = un.name.Replace("Floating ",string.Empty);
			
			if(un.transform.localPosition.y != 0) {
				Debug.LogError("Alert! Detected a floating "+un.name+"!");
				un.name = "Floating " + un.name;
				// Slides the unit by 0.6365 times its height along x and z and drops it to y 0. At
				// y 1 a unit at x 3, z 3 lands near 2.36, 2.36.
				float mint = un.transform.localPosition.y*0.6365f;
				un.transform.localPosition = new Vector3(un.transform.localPosition.x-mint, 0, un.transform.localPosition.z-mint);
				result = true;
			}
		}
		return result;
	}
	
	public void randomiseUnits () {
		BattleBuilding myBuilding = transform.GetComponentInChildren<BattleBuilding>();
		if(myBuilding != null) {
			myBuilding.transform.localPosition = Vector3.zero;
			// Snaps the group to the half-unit grid: x 1.3 becomes 0.5 * Round(2.6) = 1.5.
			transform.position = new Vector3(.5f*Mathf.Round(transform.position.x*2),0,.5f*Mathf.Round(transform.position.z*2));
			myBuilding.team = joinSide;
		}
		Attacker [] attackers = transform.GetComponentsInChildren<Attacker>();
		// When any unit was floating, this run only corrects positions and shuffles nothing.
		if(checkFloating(attackers)) return;
		
		List<Vector3> spawnPoints = new List<Vector3>();
		foreach(Attacker a in attackers) spawnPoints.Add(a.transform.localPosition);
		
		foreach(Attacker a in attackers) {
			//I. CALIBRATE
			if(a.data == null) a.Deserialize();
			
			//1. GOLDENEYE
			if(a.data.ID == (int)ID.GoblinMelee || a.data.ID == (int)ID.GoblinRanged || a.data.ID == (int)ID.Orc || a.data.ID == (int)ID.Shaman) {
				a.resourceType = ResourceType.Gold;
				if(a.data.ID == (int)ID.Orc || a.data.ID == (int)ID.Shaman)
					a.amount = 10;
				else a.amount = 5;
			//2. EXTERMINATE
			} else if(a.data.ID == (int)ID.Troll) {
				a.resourceType = ResourceType.Stone;
				a.amount = 5;
			}
			
			//II. POSITION
			//1. RANDOMISE
			int ourInd = Random.Range(0, spawnPoints.Count);
			
			//2. SHIFT
			a.team = joinSide;
			// The jitter is up to ±0.01 on x and z.
			a.transform.localPosition = spawnPoints[ourInd] + new Vector3(-.01f + .02f*Random.value, 0, -.01f + .02f*Random.value);
			
			//III. TOLL
			if(myBuilding != null) {
				// Units beside a building defend it within patrolDistance. Units without a
				// building get no target and search within scentDistance.
				a.defendObject = myBuilding.transform;
				a.searchRadius = patrolDistance;
			} else {
				a.defendObject = null;
				a.searchRadius = scentDistance;
			}
			
			//DE. RANCH
			spawnPoints.RemoveAt(ourInd);
		}
	}
	
	public void groundUnits () {
		BattleBuilding myBuilding = transform.GetComponentInChildren<BattleBuilding>();
		if(myBuilding != null) 
			myBuilding.team = joinSide;
		Attacker [] attackers = transform.GetComponentsInChildren<Attacker>();
		// Unlike randomiseUnits, this goes on after correcting floating units.
		checkFloating(attackers);
		
		foreach(Attacker a in attackers) {
			if(a.data == null) a.Deserialize();
			//1. GOLDENEYE
			if(a.data.ID == (int)ID.GoblinMelee || a.data.ID == (int)ID.GoblinRanged || a.data.ID == (int)ID.Orc || a.data.ID == (int)ID.Shaman) {
				a.resourceType = ResourceType.Gold;
				if(a.data.ID == (int)ID.Orc || a.data.ID == (int)ID.Shaman)
					a.amount = 10;
				else a.amount = 5;
			//2. EXTERMINATE
			} else if(a.data.ID == (int)ID.Troll) {
				a.resourceType = ResourceType.Stone;
				a.amount = 5;
			}
			
			a.team = joinSide;
			
			if(myBuilding != null) {
				a.defendObject = myBuilding.transform;
				a.searchRadius = patrolDistance;
			} else {
				a.defendObject = null;
				a.searchRadius = scentDistance;
			}
		}
	}
}
