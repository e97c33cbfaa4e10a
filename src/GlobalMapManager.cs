using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The story map: its episodes, each a path of level nodes in the order they are played.
/// </summary>
public class GlobalMapManager : MonoBehaviour {
	[System.Serializable]
	public class Episode {
		public List<Transform> pathNodes = new List<Transform>();
	}

	public List<Episode> episodes = new List<Episode>();
}
