using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Unit manager of a battle scene: tells which units of each side are still fighting.
/// </summary>
public class BattleUManager : UnitManager {
	/// <summary>
	/// The live (active, not beaten) damage dealers of the team.
	/// </summary>
	public List<DamageDealer> GetEnemies (UnitTeam team) {
		List<DamageDealer> result = new List<DamageDealer>();
		foreach(DamageDealer unit in FindObjectsOfType(typeof(DamageDealer))) {
			if(unit.HP > 0 && unit.team == team) result.Add(unit);
		}
		return result;
	}
}
