using UnityEngine;

/// <summary>
/// A unit that fights for a team and can be hurt: HP counts down from data.maxHP[idx].
/// </summary>
public class DamageDealer : Unit {
	public UnitTeam team;
	public int HP;
	
	public new UnitData data { get { return base.data as UnitData; } }
	
	/// <summary>
	/// Index of the unit's level in the per-level arrays of its data.
	/// </summary>
	public int idx { get { return level - 1; } }
	
	/// <summary>
	/// Loads the definition and starts at full health.
	/// </summary>
	public override void Deserialize () {
		base.Deserialize();
		HP = data.maxHP[idx];
	}
	
	/// <summary>
	/// Lowers HP and shows it on the unit's healthbar; a unit brought to 0 leaves the battle.
	/// </summary>
	public void Damage (int value) {
		if(HP <= 0) return;
		HP -= value;
		FloatingGUI.instance.RetriveHealthbar(this).Refresh();
		if(HP <= 0) Destroy(gameObject);
	}
}
