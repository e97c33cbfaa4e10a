/// <summary>
/// Two sides: Attackers is 0 and the default, Defenders is 1.
/// </summary>
public enum UnitTeam
{
	Attackers,
	Defenders
}
