/// <summary>
/// A building standing on an explore map.
/// </summary>
public class ExploreBuilding : Unit {
	public void initAs (ID id) {
		dataID = (int)id;
		Deserialize();
	}
}
