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
	
	public void Damage (int value) {
		HP -= value;
		FloatingGUI.instance.RetriveHealthbar(this).Refresh();
	}
}
