/// <summary>
/// A building of the city, tied to its profile entry.
/// </summary>
public class CityBuilding : Unit {
	public new PBuilding pData {
		get { return base.pData as PBuilding; }
		set { base.pData = value; }
	}
}
