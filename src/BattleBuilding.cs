/// <summary>
/// A building that takes part in battles on the side of its team.
/// </summary>
public class BattleBuilding : DamageDealer {
}
