/// <summary>
/// Three unit kinds, numbered from 0: Swordman, Crossbowman, Ironclad.
/// </summary>
public enum UnitType
{
	Swordman,
	Crossbowman,
	Ironclad
}
