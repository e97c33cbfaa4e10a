using UnityEngine;

/// <summary>
/// An island on the episode map, with the islands PvP arrows may link it to.
/// </summary>
public class IslandIcon : MonoBehaviour {
	[System.Serializable]
	public class IslandConnection {
		// 1-based island slot, 0 for the player's own island.
		public int islandID;
	}
	
	public IslandConnection[] pvpConnections;
}
